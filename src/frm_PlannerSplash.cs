/*
 * Runs the whole planner load inside its own Shown handler, so init must hand over the view before
 * the form is shown. The load holds the UI thread until the view's init returns. So progress set
 * through setProgressBarMaximum and updateLoadStatus has to be repainted by hand rather than by
 * the message loop.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace LORDETRA
{
	/// <summary>
	/// Shows the planner's loading progress. Once shown it loads the room into the planner view
	/// given to init, which reports each step back here, and then closes.
	/// </summary>
	[DesignerGenerated]
	public class frm_PlannerSplash : Form
	{
		private IContainer components;

		[AccessedThroughProperty("lblStatus")]
		private Label _lblStatus;

		[AccessedThroughProperty("prgLoad")]
		private ProgressBar _prgLoad;

		private frm_PlannerView mView;

		[DebuggerNonUserCode]
		public frm_PlannerSplash()
		{
			Shown += new EventHandler(frm_PlannerSplash_Shown);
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

		public virtual ProgressBar prgLoad
		{
			get
			{
				return _prgLoad;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_prgLoad = value;
			}
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			lblStatus = new Label();
			prgLoad = new ProgressBar();
			SuspendLayout();
			lblStatus.Location = new Point(12, 16);
			lblStatus.Name = "lblStatus";
			lblStatus.Size = new Size(336, 13);
			lblStatus.TabIndex = 0;
			lblStatus.Text = "Loading Planner";
			prgLoad.Location = new Point(12, 40);
			prgLoad.Name = "prgLoad";
			prgLoad.Size = new Size(336, 20);
			prgLoad.TabIndex = 1;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(360, 76);
			ControlBox = false;
			Controls.Add(lblStatus);
			Controls.Add(prgLoad);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frm_PlannerSplash";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Planner";
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Stores the view for the Shown handler; call it before Show or ShowDialog.
		/// </summary>
		public void init(ref frm_PlannerView view)
		{
			mView = view;
		}

		public void updateLoadStatus(string status, int progress)
		{
			lblStatus.Text = status;
			// The planner's last step can count one past the maximum it set.
			prgLoad.Value = Math.Min(progress, prgLoad.Maximum);
			// The load holds the UI thread, so without this the label and bar would not repaint
			// until loading ended.
			Refresh();
		}

		public void setProgressBarMaximum(int maximum)
		{
			prgLoad.Maximum = maximum;
		}

		private void frm_PlannerSplash_Shown(object sender, EventArgs e)
		{
			// Painted first, so the splash is seen while the planner loads.
			Refresh();
			// A local is needed because the view's init takes the splash by ref, and this cannot
			// be passed by ref.
			frm_PlannerSplash splash = this;
			mView.init(modMain.Room, ref splash);
			// Runs once the view's init returns, so the splash stays up exactly as long as the
			// load.
			Close();
		}
	}
}
