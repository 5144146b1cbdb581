/*
 * Modal dialog that downloads one file from an address to a temp file while showing progress. The
 * address comes from the constructor. Shown builds the temp name and starts an asynchronous
 * WebClient download; the client's progress events move the bar, and its completion event sets
 * Success and closes the form. The dialog has no control box and closes itself on completion,
 * after which the caller reads Success and tempFileName.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA
{
	[DesignerGenerated]
	internal class frmProgress : Form
	{
		private IContainer components;

		[AccessedThroughProperty("Label1")]
		private Label _Label1;

		[AccessedThroughProperty("ProgressBar1")]
		private ProgressBar _ProgressBar1;

		[AccessedThroughProperty("Client")]
		private WebClient _Client;

		private string mUrl;

		public bool Success;

		/// <summary>
		/// The downloaded file; it keeps the extension of the address, so an archive stays a .dzk.
		/// </summary>
		public string tempFileName;

		[DebuggerNonUserCode]
		public frmProgress()
		{
			Shown += new EventHandler(frmProgress_Shown);
			InitializeComponent();
		}

		public frmProgress(string url) : this()
		{
			// Set after this() has hooked Shown and built the controls; Shown passes it to new
			// Uri, which needs an absolute address.
			mUrl = url;
		}

		[DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
				components.Dispose();
			base.Dispose(Disposing);
		}

		public virtual Label Label1
		{
			get
			{
				return _Label1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label1 = value;
			}
		}

		public virtual ProgressBar ProgressBar1
		{
			get
			{
				return _ProgressBar1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ProgressBar1 = value;
			}
		}

		public virtual WebClient Client
		{
			get
			{
				return _Client;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Assigning a client moves both handlers to it, so the assignment in Shown wires
				// progress and completion before the download starts.
				if (_Client != null)
				{
					_Client.DownloadProgressChanged -= new DownloadProgressChangedEventHandler(Client_DownloadProgressChanged);
					_Client.DownloadFileCompleted -= new AsyncCompletedEventHandler(Client_DownloadFileCompleted);
				}
				_Client = value;
				if (_Client != null)
				{
					_Client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(Client_DownloadProgressChanged);
					_Client.DownloadFileCompleted += new AsyncCompletedEventHandler(Client_DownloadFileCompleted);
				}
			}
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
            Label1 = new Label();
            ProgressBar1 = new ProgressBar();
            SuspendLayout();
            Label1.BackColor = Color.Transparent;
            Label1.Cursor = Cursors.Default;
            Label1.ForeColor = SystemColors.ControlText;
            var location = new Point(12, 9);
            Label1.Location = location;
            Label1.Name = "Label1";
            Label1.RightToLeft = RightToLeft.No;
            var size = new Size(260, 13);
            Label1.Size = size;
            Label1.TabIndex = 0;
            Label1.Text = "Downloading design, please wait...";
            location = new Point(12, 31);
            ProgressBar1.Location = location;
            ProgressBar1.Name = "ProgressBar1";
            size = new Size(260, 20);
            ProgressBar1.Size = size;
            ProgressBar1.TabIndex = 1;
            var sizef = new SizeF(6f, 13f);
            AutoScaleDimensions = sizef;
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            size = new Size(284, 63);
            ClientSize = size;
            ControlBox = false;
            Controls.Add(Label1);
            Controls.Add(ProgressBar1);
            Cursor = Cursors.WaitCursor;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmProgress";
            RightToLeft = RightToLeft.No;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Download";
            ResumeLayout(false);
        }

		private void frmProgress_Shown(object sender, EventArgs e)
		{
			// A fresh name in the temp folder with the extension of the address, e.g. ".dzk",
			// which LoadFile tests to open the file as an archive.
			tempFileName = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), Path.GetExtension(mUrl));
			Client = new WebClient();
			// Returns at once; WebClient raises its events on the thread that started the
			// download, here the UI thread, so the handlers can update the controls directly.
			Client.DownloadFileAsync(new Uri(mUrl), tempFileName);
		}

		private void Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			// ProgressPercentage runs from 0 to 100, matching the bar's default Minimum and
			// Maximum.
			ProgressBar1.Value = e.ProgressPercentage;
		}

		/// <summary>
		/// A failed download (no connection, or a code the server does not hold) leaves Success
		/// false; either way the dialog closes itself.
		/// </summary>
		private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			Success = e.Error == null && !e.Cancelled;
			Close();
		}
	}
}
