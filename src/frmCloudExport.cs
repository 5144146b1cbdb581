/*
 * Runs the mobile export from the Shown handler, so the progress window is already on screen
 * before the save dialog and the rendering start. The plan is written to a temporary file. The
 * form, the chosen file name and the plan file are then handed to frm_Display3D.CreateCubemaps.
 * After that the temporary file is deleted and the form closes.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace LORDETRA
{
	/// <summary>
	/// The mobile export. Once shown it asks where to save, renders the plan and the cube faces
	/// of the design's mobile marker into one zip file, shows the progress, and closes.
	/// </summary>
	[DesignerGenerated]
	internal class frmCloudExport : Form
	{
		private IContainer components;

		[AccessedThroughProperty("lblStatus")]
		private Label _lblStatus;

		[AccessedThroughProperty("lblDetailedStatus")]
		private Label _lblDetailedStatus;

		[AccessedThroughProperty("prgExport")]
		private ProgressBar _prgExport;

		[DebuggerNonUserCode]
		public frmCloudExport()
		{
			Shown += new EventHandler(frmCloudExport_Shown);
			InitializeComponent();
		}

		[DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
				components.Dispose();
			base.Dispose(Disposing);
		}

		public virtual Label lblStatus
		{
			get
			{
				return _lblStatus;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblStatus = value;
			}
		}

		/// <summary>
		/// The renderer writes its own steps here while each cube face is drawn.
		/// </summary>
		public virtual Label lblDetailedStatus
		{
			get
			{
				return _lblDetailedStatus;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblDetailedStatus = value;
			}
		}

		public virtual ProgressBar prgExport
		{
			get
			{
				return _prgExport;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_prgExport = value;
			}
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			lblStatus = new Label();
			lblDetailedStatus = new Label();
			prgExport = new ProgressBar();
			SuspendLayout();
			lblStatus.Location = new Point(12, 12);
			lblStatus.Name = "lblStatus";
			lblStatus.Size = new Size(336, 13);
			lblStatus.TabIndex = 0;
			lblStatus.Text = "Exporting";
			lblDetailedStatus.Location = new Point(12, 32);
			lblDetailedStatus.Name = "lblDetailedStatus";
			lblDetailedStatus.Size = new Size(336, 13);
			lblDetailedStatus.TabIndex = 1;
			prgExport.Location = new Point(12, 56);
			prgExport.Name = "prgExport";
			prgExport.Size = new Size(336, 20);
			prgExport.TabIndex = 2;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(360, 92);
			ControlBox = false;
			Controls.Add(lblStatus);
			Controls.Add(lblDetailedStatus);
			Controls.Add(prgExport);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmCloudExport";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Mobile Export";
			ResumeLayout(false);
			PerformLayout();
		}

		public void SetStatus(string status)
		{
			lblStatus.Text = status;
			// The export runs on the UI thread inside Shown, so the form is repainted now rather
			// than when the message loop next runs.
			Refresh();
		}

		public void SetProgress(int value, int maximum)
		{
			// Maximum is set first because a Value above the old maximum is rejected: going from a
			// maximum of 6 to value 12 of 24 works only in this order.
			prgExport.Maximum = maximum;
			prgExport.Value = value;
			Refresh();
		}

		private void frmCloudExport_Shown(object sender, EventArgs e)
		{
			string fileName;
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = "Mobile render (*.zip)|*.zip";
				if (dlg.ShowDialog(this) != DialogResult.OK)
				{
					Close();
					return;
				}
				fileName = dlg.FileName;
			}
			// Repaints the area the save dialog covered, before the long render starts.
			Refresh();

			string planFile = modFunctions.GetTempFile();
			using (FileStream stream = new FileStream(planFile, FileMode.Create))
			{
				// The using block closes the plan file before the renderer gets its name.
				modMain.Draw2D.ExportPlan(stream);
			}
			// CreateCubemaps takes the form by ref, which needs a variable.
			frmCloudExport form = this;
			using (frm_Display3D display3D = new frm_Display3D())
			{
				display3D.CreateCubemaps(ref form, fileName, planFile);
			}
			File.Delete(planFile);
			Close();
		}
	}
}
