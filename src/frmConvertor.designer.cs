using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace LORDETRA
{
	[DesignerGenerated()]
	public class frmConvertor : Form
	{

		// Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		// Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Label1 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.tmrConvert = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			//
			//Label1
			//
			this.Label1.AutoSize = true;
			this.Label1.Location = new System.Drawing.Point(12, 13);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(275, 13);
			this.Label1.TabIndex = 0;
			this.Label1.Text = "The following file is being converted to the latest format...";
			//
			//Label2
			//
			this.Label2.AutoSize = true;
			this.Label2.Location = new System.Drawing.Point(12, 37);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(16, 13);
			this.Label2.TabIndex = 1;
			this.Label2.Text = "...";
			//
			//tmrConvert
			//
			this.tmrConvert.Enabled = true;
			//
			//frmConvertor
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(347, 65);
			this.ControlBox = false;
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.Label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmConvertor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Converting...";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		internal virtual Label Label1 {
			get { return _Label1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label1 = value; }
		}
		private Label _Label1;
		internal virtual Label Label2 {
			get { return _Label2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label2 = value; }
		}
		private Label _Label2;
		internal virtual Timer tmrConvert {
			get { return _tmrConvert; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_tmrConvert != null) {
					_tmrConvert.Tick -= tmrConvert_Tick;
				}
				_tmrConvert = value;
				if (_tmrConvert != null) {
					_tmrConvert.Tick += tmrConvert_Tick;
				}
			}
		}
		private Timer _tmrConvert;

		public string filename;
		public string convertorPath;
		public int exitCode;

		public frmConvertor()
		{
			Load += frmConvertor_Load;
			InitializeComponent();
		}

		private void tmrConvert_Tick(object sender, EventArgs e)
		{
			tmrConvert.Enabled = false;
			Process convertor = new Process();
			convertor.StartInfo.FileName = convertorPath;
			convertor.StartInfo.Arguments = "\"" + filename + "\"";
			convertor.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			convertor.StartInfo.CreateNoWindow = true;
			convertor.Start();
			convertor.WaitForExit();
			exitCode = convertor.ExitCode;
			Close();
		}

		private void frmConvertor_Load(object sender, EventArgs e)
		{
			Label2.Text = filename;
		}
	}
}
