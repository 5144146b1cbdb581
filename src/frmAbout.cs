/*
 * Displays the application title, version and logo, read at construction. OK is both the accept
 * and the cancel button, so Enter or Escape closes the box.
 */
using System;
using System.Windows.Forms;

namespace LORDETRA
{
	/// <summary>
	/// Shows the application title, its version and the logo.
	/// </summary>
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	internal partial class frmAbout : System.Windows.Forms.Form
	{
		public frmAbout()
		{
			InitializeComponent();
		}

		internal System.Windows.Forms.PictureBox picLogo;
		internal System.Windows.Forms.Label lblTitle;
		internal System.Windows.Forms.Label lblVersion;
		internal System.Windows.Forms.Button cmdOK;

		private void InitializeComponent()
		{
			this.picLogo = new System.Windows.Forms.PictureBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.cmdOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// picLogo
			//
			this.picLogo.Image = modMain.LogoImage();
			this.picLogo.Location = new System.Drawing.Point(12, 12);
			this.picLogo.Name = "picLogo";
			this.picLogo.Size = new System.Drawing.Size(160, 48);
			//
			// lblTitle
			//
			this.lblTitle.Location = new System.Drawing.Point(12, 72);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(296, 20);
			this.lblTitle.Text = My.MyProject.Application.Info.Title;
			//
			// lblVersion
			//
			this.lblVersion.Location = new System.Drawing.Point(12, 96);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(296, 20);
			this.lblVersion.Text = "Version " + modMain.VersionName();
			//
			// cmdOK
			//
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOK.Location = new System.Drawing.Point(228, 128);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(80, 28);
			this.cmdOK.Text = "OK";
			//
			// frmAbout
			//
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdOK;
			this.ClientSize = new System.Drawing.Size(320, 168);
			this.Controls.Add(this.picLogo);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.cmdOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About " + My.MyProject.Application.Info.Title;
			this.ResumeLayout(false);
		}
	}
}
