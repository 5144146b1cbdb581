using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace LORDETRA
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class frm_PlannerPartsList : System.Windows.Forms.Form
	{

		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try {
				if (disposing && components != null) {
					components.Dispose();
				}
			} finally {
				base.Dispose(disposing);
			}
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_PlannerPartsList));
			this.PictureBoxPartsList = new System.Windows.Forms.PictureBox();
			this.VScrollBarPartsList = new System.Windows.Forms.VScrollBar();
			this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
			this.ToolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonClose = new System.Windows.Forms.ToolStripButton();
			((System.ComponentModel.ISupportInitialize)this.PictureBoxPartsList).BeginInit();
			this.ToolStrip1.SuspendLayout();
			this.SuspendLayout();
			//
			//PictureBoxPartsList
			//
			this.PictureBoxPartsList.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom));
			this.PictureBoxPartsList.BackColor = System.Drawing.Color.White;
			this.PictureBoxPartsList.Location = new System.Drawing.Point(117, 25);
			this.PictureBoxPartsList.Name = "PictureBoxPartsList";
			this.PictureBoxPartsList.Size = new System.Drawing.Size(723, 525);
			this.PictureBoxPartsList.TabIndex = 2;
			this.PictureBoxPartsList.TabStop = false;
			//
			//VScrollBarPartsList
			//
			this.VScrollBarPartsList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
			this.VScrollBarPartsList.Location = new System.Drawing.Point(947, 28);
			this.VScrollBarPartsList.Maximum = 300;
			this.VScrollBarPartsList.Name = "VScrollBarPartsList";
			this.VScrollBarPartsList.Size = new System.Drawing.Size(21, 522);
			this.VScrollBarPartsList.TabIndex = 3;
			//
			//ToolStrip1
			//
			this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripButtonPrint,
				this.ToolStripButtonClose
			});
			this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
			this.ToolStrip1.Name = "ToolStrip1";
			this.ToolStrip1.Size = new System.Drawing.Size(968, 25);
			this.ToolStrip1.TabIndex = 4;
			this.ToolStrip1.Text = "ToolStrip1";
			//
			//ToolStripButtonPrint
			//
			this.ToolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.ToolStripButtonPrint.Image = (System.Drawing.Image)resources.GetObject("ToolStripButtonPrint.Image");
			this.ToolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripButtonPrint.Name = "ToolStripButtonPrint";
			this.ToolStripButtonPrint.Size = new System.Drawing.Size(36, 22);
			this.ToolStripButtonPrint.Text = "Print";
			//
			//ToolStripButtonClose
			//
			this.ToolStripButtonClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.ToolStripButtonClose.Image = (System.Drawing.Image)resources.GetObject("ToolStripButtonClose.Image");
			this.ToolStripButtonClose.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripButtonClose.Name = "ToolStripButtonClose";
			this.ToolStripButtonClose.Size = new System.Drawing.Size(40, 22);
			this.ToolStripButtonClose.Text = "Close";
			//
			//frm_PlannerPartsList
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.DarkGray;
			this.ClientSize = new System.Drawing.Size(968, 550);
			this.Controls.Add(this.ToolStrip1);
			this.Controls.Add(this.VScrollBarPartsList);
			this.Controls.Add(this.PictureBoxPartsList);
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.Name = "frm_PlannerPartsList";
			this.Text = "Parts List";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			((System.ComponentModel.ISupportInitialize)this.PictureBoxPartsList).EndInit();
			this.ToolStrip1.ResumeLayout(false);
			this.ToolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.PictureBox _PictureBoxPartsList;
		internal virtual System.Windows.Forms.PictureBox PictureBoxPartsList {
			get { return _PictureBoxPartsList; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_PictureBoxPartsList != null) {
					_PictureBoxPartsList.Resize -= PictureBoxPartsList_Resize;
					_PictureBoxPartsList.Paint -= PictureBoxPartsList_Paint;
				}
				_PictureBoxPartsList = value;
				if (_PictureBoxPartsList != null) {
					_PictureBoxPartsList.Resize += PictureBoxPartsList_Resize;
					_PictureBoxPartsList.Paint += PictureBoxPartsList_Paint;
				}
			}
		}
		private System.Windows.Forms.VScrollBar _VScrollBarPartsList;
		internal virtual System.Windows.Forms.VScrollBar VScrollBarPartsList {
			get { return _VScrollBarPartsList; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_VScrollBarPartsList != null) {
					_VScrollBarPartsList.Scroll -= VScrollBarPartsList_Scroll;
				}
				_VScrollBarPartsList = value;
				if (_VScrollBarPartsList != null) {
					_VScrollBarPartsList.Scroll += VScrollBarPartsList_Scroll;
				}
			}
		}
		private System.Windows.Forms.ToolStrip _ToolStrip1;
		internal virtual System.Windows.Forms.ToolStrip ToolStrip1 {
			get { return _ToolStrip1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _ToolStrip1 = value; }
		}
		private System.Windows.Forms.ToolStripButton _ToolStripButtonPrint;
		internal virtual System.Windows.Forms.ToolStripButton ToolStripButtonPrint {
			get { return _ToolStripButtonPrint; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_ToolStripButtonPrint != null) {
					_ToolStripButtonPrint.Click -= ToolStripButtonPrint_Click;
				}
				_ToolStripButtonPrint = value;
				if (_ToolStripButtonPrint != null) {
					_ToolStripButtonPrint.Click += ToolStripButtonPrint_Click;
				}
			}
		}
		private System.Windows.Forms.ToolStripButton _ToolStripButtonClose;
		internal virtual System.Windows.Forms.ToolStripButton ToolStripButtonClose {
			get { return _ToolStripButtonClose; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_ToolStripButtonClose != null) {
					_ToolStripButtonClose.Click -= ToolStripButtonClose_Click;
				}
				_ToolStripButtonClose = value;
				if (_ToolStripButtonClose != null) {
					_ToolStripButtonClose.Click += ToolStripButtonClose_Click;
				}
			}
		}
	}
}
