/*
 * Shows a modal dialog for editing a worktop's thickness and finish, or for choosing to follow the
 * room defaults instead. The CWorkTop constructor copies the worktop's values into public fields,
 * and Load pushes them into the controls. The checkbox, the edit button and the OK button then
 * update those fields, and the caller reads OK, Thickness, UseDefaults and Finish once the dialog
 * has closed. Cancel changes nothing, so OK stays false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace LORDETRA
{
    [DesignerGenerated()]
	public class frmWorktop : System.Windows.Forms.Form
	{
		// Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		// Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		
		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.chkDefaults = new System.Windows.Forms.CheckBox();
			this.txtThickness = new System.Windows.Forms.TextBox();
			this.picFinish = new System.Windows.Forms.PictureBox();
			this.cmdEdit = new System.Windows.Forms.Button();
			this.lblThickness = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize) this.picFinish).BeginInit();
			this.SuspendLayout();
			//
			//cmdOK
			//
			this.cmdOK.Location = new System.Drawing.Point(117, 183);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(73, 25);
			this.cmdOK.TabIndex = 0;
			this.cmdOK.Text = "OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			//
			//cmdCancel
			//
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(196, 183);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(73, 25);
			this.cmdCancel.TabIndex = 1;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			//
			//chkDefaults
			//
			this.chkDefaults.AutoSize = true;
			this.chkDefaults.Location = new System.Drawing.Point(12, 12);
			this.chkDefaults.Name = "chkDefaults";
			this.chkDefaults.Size = new System.Drawing.Size(118, 17);
			this.chkDefaults.TabIndex = 2;
			this.chkDefaults.Text = "Use Room Defaults";
			this.chkDefaults.UseVisualStyleBackColor = true;
			//
			//txtThickness
			//
			this.txtThickness.Location = new System.Drawing.Point(37, 51);
			this.txtThickness.Name = "txtThickness";
			this.txtThickness.Size = new System.Drawing.Size(64, 20);
			this.txtThickness.TabIndex = 3;
			//
			//picFinish
			//
			this.picFinish.Location = new System.Drawing.Point(196, 90);
			this.picFinish.Name = "picFinish";
			this.picFinish.Size = new System.Drawing.Size(64, 64);
			this.picFinish.TabIndex = 4;
			this.picFinish.TabStop = false;
			//
			//cmdEdit
			//
			this.cmdEdit.Location = new System.Drawing.Point(37, 90);
			this.cmdEdit.Name = "cmdEdit";
			this.cmdEdit.Size = new System.Drawing.Size(118, 25);
			this.cmdEdit.TabIndex = 5;
			this.cmdEdit.Text = "&Change Finish...";
			this.cmdEdit.UseVisualStyleBackColor = true;
			//
			//lblThickness
			//
			this.lblThickness.AutoSize = true;
			this.lblThickness.Location = new System.Drawing.Point(107, 54);
			this.lblThickness.Name = "lblThickness";
			this.lblThickness.Size = new System.Drawing.Size(56, 13);
			this.lblThickness.TabIndex = 6;
			this.lblThickness.Text = "Thickness";
			//
			//frmWorktop
			//
			this.AcceptButton = this.cmdOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(281, 222);
			this.Controls.Add(this.picFinish);
			this.Controls.Add(this.cmdEdit);
			this.Controls.Add(this.lblThickness);
			this.Controls.Add(this.txtThickness);
			this.Controls.Add(this.chkDefaults);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmWorktop";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Worktop Properties";
			((System.ComponentModel.ISupportInitialize) this.picFinish).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private Button _cmdOK;
		
		/// <summary>
		/// The setter moves the Click handler from the old button to the new one, so the assignment
		/// in InitializeComponent is what connects cmdOK_Click.
		/// </summary>
		internal virtual Button cmdOK
		{
			get
			{
				return _cmdOK;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdOK != null)
				{
					_cmdOK.Click -= cmdOK_Click;
				}
				
				_cmdOK = value;
				if (_cmdOK != null)
				{
					_cmdOK.Click += cmdOK_Click;
				}
			}
		}
		private Button _cmdCancel;
		
		/// <summary>
		/// Cancel has no handler; it closes through DialogResult.Cancel and CancelButton, leaving
		/// OK false.
		/// </summary>
		internal virtual Button cmdCancel
		{
			get
			{
				return _cmdCancel;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cmdCancel = value;
			}
		}
		private CheckBox _chkDefaults;
		
		internal virtual CheckBox chkDefaults
		{
			get
			{
				return _chkDefaults;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_chkDefaults != null)
				{
					_chkDefaults.CheckedChanged -= chkDefaults_CheckedChanged;
				}
				
				_chkDefaults = value;
				if (_chkDefaults != null)
				{
					_chkDefaults.CheckedChanged += chkDefaults_CheckedChanged;
				}
			}
		}
		private TextBox _txtThickness;
		
		internal virtual TextBox txtThickness
		{
			get
			{
				return _txtThickness;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_txtThickness != null)
				{
					_txtThickness.KeyPress -= txtThickness_KeyPress;
				}
				
				_txtThickness = value;
				if (_txtThickness != null)
				{
					_txtThickness.KeyPress += txtThickness_KeyPress;
				}
			}
		}
		private PictureBox _picFinish;
		
		internal virtual PictureBox picFinish
		{
			get
			{
				return _picFinish;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_picFinish = value;
			}
		}
		private Button _cmdEdit;
		
		internal virtual Button cmdEdit
		{
			get
			{
				return _cmdEdit;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdEdit != null)
				{
					_cmdEdit.Click -= cmdEdit_Click;
				}
				
				_cmdEdit = value;
				if (_cmdEdit != null)
				{
					_cmdEdit.Click += cmdEdit_Click;
				}
			}
		}
		private Label _lblThickness;
		
		internal virtual Label lblThickness
		{
			get
			{
				return _lblThickness;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblThickness = value;
			}
		}
		
		/// <summary>
		/// Set only after cmdOK_Click passes validation; check it before trusting Thickness,
		/// UseDefaults or Finish.
		/// </summary>
		public bool OK;
		
		public short Thickness;
		public bool UseDefaults;
		internal TFinish mFinish;
		
        /// <summary>
        /// Set at the start of Load, so the checkbox handler ignores changes before then but still
        /// runs when Load itself checks the box.
        /// </summary>
        private bool mInitialized;

        public frmWorktop()
        {
            this.Load += new System.EventHandler(frmWorktop_Load);
            mInitialized = false;
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        internal frmWorktop(CWorkTop wt)
        {
            this.Load += new System.EventHandler(frmWorktop_Load);
            mInitialized = false;
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            Thickness = wt.Thickness;
            UseDefaults = wt.UseDefaults;
            // A worktop that follows the defaults gets the room's current worktop finish from cMan
            // instead of its own stored Finish.
            if (UseDefaults)
            {
                // use room default
                mFinish = modMain.cMan.get_Finish(colType.colWORKTOP);
            }
            else
            {
                mFinish = wt.Finish;
            }
        }

        internal TFinish Finish
        {
            get
            {
                TFinish Finish = default(TFinish);
                Finish = mFinish;
                return Finish;
            }
        }

        private void frmWorktop_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            mInitialized = true;
            // When UseDefaults is true this raises CheckedChanged, whose handler disables the
            // inputs, loads the room thickness and draws the picture. That is why the picture is
            // applied below only for worktops that do not use the defaults.
            chkDefaults.Checked = UseDefaults;
            txtThickness.Text = StringType.FromShort(Thickness);
            if (!UseDefaults)
            {
                modMain.cMan.ApplyPicture(mFinish.Colour, mFinish.Texture, picFinish);
            }
        }

        private void chkDefaults_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (!mInitialized)
                return;

            cmdEdit.Enabled = ((chkDefaults.Checked == false));
            txtThickness.Enabled = ((chkDefaults.Checked == false));
            lblThickness.Enabled = ((chkDefaults.Checked == false));
            // Unchecking keeps the current mFinish and Thickness rather than restoring the
            // worktop's own values.
            if (chkDefaults.Checked)
            {
                // use room default
                mFinish = modMain.cMan.get_Finish(colType.colWORKTOP);
                // Convert.ToInt16 throws OverflowException if surfHeight falls outside the short
                // range.
                Thickness = System.Convert.ToInt16(modMain.Room.surfHeight);
            }
            txtThickness.Text = StringType.FromShort(Thickness);
            modMain.cMan.ApplyPicture(mFinish.Colour, mFinish.Texture, picFinish);
        }

        private void cmdOK_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int Thick = 0;

            // A true result from CheckDim returns early and leaves the dialog open; on success the
            // parsed value arrives in Thick.
            if (modInput.CheckDim(txtThickness, 6, 3000, 0.25f, 120f, "Worktop thickness", ref Thick))
                return;

            // The thickness comes from the text box even when the defaults are checked, so it is
            // the value the handler wrote there.
            Thickness = System.Convert.ToInt16(Thick);
            UseDefaults = chkDefaults.Checked;
            OK = true;
            Close();
        }

        private void cmdEdit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The colour dialog starts from the current finish, and mFinish changes only if that
            // dialog reports OK; using disposes it afterwards.
            using (var fColour = new frm_Colour(colType.colWORKTOP, Finish, -1, false))
            {
                fColour.ShowDialog();
                if (fColour.OK)
                {
                    mFinish = fColour.Finish;
                    modMain.cMan.ApplyPicture(mFinish.Colour, mFinish.Texture, picFinish);
                }
            }
        }

        private void txtThickness_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            // Setting Handled to true discards the key, so CheckDimKey decides which characters
            // reach the thickness box.
            eventArgs.Handled = modInput.CheckDimKey(eventArgs.KeyChar);
        }
    }
}
