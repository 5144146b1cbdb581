/*
 * Closes with at most one of the three flags set by its buttons. Closing from the title bar leaves
 * all three false and LoadFile empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LORDETRA
{
	/// <summary>
	/// The viewer's start choice, shown over the splash image: exit, open a design from the
	/// designs folder, or open a downloaded design archive. The caller reads the flags after
	/// ShowDialog.
	/// </summary>
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	internal partial class frm_Splash : System.Windows.Forms.Form
	{
		public bool ExitProgram = false;
		public bool LoadExisting = false;
		public bool LoadDownloaded = false;
		/// <summary>
		/// Full path picked in the file dialog; it stays empty unless LoadDownloaded is set.
		/// </summary>
		public string LoadFile = "";

		public frm_Splash()
		{
			InitializeComponent();
		}

		internal System.Windows.Forms.PictureBox picSplash;
		internal System.Windows.Forms.Button cmdExisting;
		internal System.Windows.Forms.Button cmdDownloaded;
		internal System.Windows.Forms.Button cmdExit;
		internal System.Windows.Forms.OpenFileDialog OpenFileDialog;

		private void InitializeComponent()
		{
			this.picSplash = new System.Windows.Forms.PictureBox();
			this.cmdExisting = new System.Windows.Forms.Button();
			this.cmdDownloaded = new System.Windows.Forms.Button();
			this.cmdExit = new System.Windows.Forms.Button();
			this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			//
			// picSplash
			//
			this.picSplash.Image = modMain.SplashImage();
			this.picSplash.Location = new System.Drawing.Point(0, 0);
			this.picSplash.Name = "picSplash";
			this.picSplash.Size = new System.Drawing.Size(480, 320);
			this.picSplash.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			//
			// cmdExisting
			//
			this.cmdExisting.Location = new System.Drawing.Point(12, 332);
			this.cmdExisting.Name = "cmdExisting";
			this.cmdExisting.Size = new System.Drawing.Size(150, 28);
			this.cmdExisting.Text = "Load existing design";
			this.cmdExisting.Click += new System.EventHandler(this.cmdExisting_Click);
			//
			// cmdDownloaded
			//
			this.cmdDownloaded.Location = new System.Drawing.Point(168, 332);
			this.cmdDownloaded.Name = "cmdDownloaded";
			this.cmdDownloaded.Size = new System.Drawing.Size(150, 28);
			this.cmdDownloaded.Text = "Load downloaded design";
			this.cmdDownloaded.Click += new System.EventHandler(this.cmdDownloaded_Click);
			//
			// cmdExit
			//
			this.cmdExit.Location = new System.Drawing.Point(388, 332);
			this.cmdExit.Name = "cmdExit";
			this.cmdExit.Size = new System.Drawing.Size(80, 28);
			this.cmdExit.Text = "Exit";
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			//
			// OpenFileDialog
			//
			this.OpenFileDialog.Title = "Load downloaded design";
			//
			// frm_Splash
			//
			this.CancelButton = this.cmdExit;
			this.ClientSize = new System.Drawing.Size(480, 372);
			this.Controls.Add(this.picSplash);
			this.Controls.Add(this.cmdExisting);
			this.Controls.Add(this.cmdDownloaded);
			this.Controls.Add(this.cmdExit);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frm_Splash";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = My.MyProject.Application.Info.Title;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Also runs on Escape, since cmdExit is the form's CancelButton.
		/// </summary>
		private void cmdExit_Click(object sender, EventArgs e)
		{
			ExitProgram = true;
			Close();
		}

		private void cmdExisting_Click(object sender, EventArgs e)
		{
			LoadExisting = true;
			Close();
		}

		/// <summary>
		/// A downloaded design is a design archive; cancelling the file dialog leaves the splash
		/// open.
		/// </summary>
		private void cmdDownloaded_Click(object sender, EventArgs e)
		{
			// The filter is read from the defaults each time, before the dialog opens.
			OpenFileDialog.Filter = modMain.Def.ExportFilter;
			if (OpenFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				LoadFile = OpenFileDialog.FileName;
				LoadDownloaded = true;
				Close();
			}
		}
	}
}
