/*
 * Fills three radio groups and a track bar from the Def 3D settings when the form loads. It writes
 * them back only on OK, so Cancel, Escape or the title-bar close leave Def unchanged. The caller
 * reads OK after the form closes to learn whether settings were saved. The OK and Cancel buttons
 * are wired through their property setters, so assigning a button moves its Click handler with it.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace LORDETRA
{
    /// <summary>
    /// Asks for the 3D window's size, detail level and starting view before the 3D view opens.
    /// OK saves the choices through the CDefaults setters and sets OK for the caller.
    /// </summary>
    [DesignerGenerated()]
    internal class frm_option3D : Form
    {
        /// <summary>
        /// Set only by cmdOK_Click; it stays false after Cancel, Escape or closing from the title
        /// bar.
        /// </summary>
        public bool OK = false;

        [System.Diagnostics.DebuggerNonUserCode()]
        public frm_option3D()
        {
            // Load fires before the form is first shown, so the controls hold the Def values
            // before the user sees them.
            this.Load += new EventHandler(frm_option3D_Load);
            this.InitializeComponent();
        }

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components is object)
                {
                    components.Dispose();
                }
            }

            base.Dispose(Disposing);
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        private void cmdCancel_Click(object Sender, EventArgs e)
        {
            // cmdCancel's DialogResult already closes a form shown with ShowDialog; this Close
            // also ends one shown with Show.
            this.Close();
        }

        private void cmdOK_Click(object Sender, EventArgs e)
        {
            if (this.optSmall.Checked)
            {
                modMain.Def.Size3D = CDefaults.winsize.wsSmall;
            }
            else if (this.optMedium.Checked)
            {
                modMain.Def.Size3D = CDefaults.winsize.wsMedium;
            }
            else
            {
                // Full Screen is written whenever neither Small nor Medium is checked.
                modMain.Def.Size3D = CDefaults.winsize.wsFullScreen;
            }

            // The track bar limits this to 1 through 5, from Low to High.
            modMain.Def.Detail3D = this.trkDetail.Value;
            if (this.optBirdsEye.Checked)
            {
                modMain.Def.InitialView = CDefaults.InitialViewType.BirdsEye;
            }
            else if (this.optStored.Checked)
            {
                modMain.Def.InitialView = CDefaults.InitialViewType.Stored;
            }
            else
            {
                // Eye Level is written whenever neither Bird's Eye nor Stored is checked.
                modMain.Def.InitialView = CDefaults.InitialViewType.EyeLevel;
            }

            // Set before closing so the caller sees it once ShowDialog returns.
            this.OK = true;
            this.Close();
        }

        private void frm_option3D_Load(object Sender, EventArgs e)
        {
            // The controls open showing the current settings.
            switch (modMain.Def.Size3D)
            {
                case CDefaults.winsize.wsSmall:
                    this.optSmall.Checked = true;
                    break;
                case CDefaults.winsize.wsFullScreen:
                    this.optFullScreen.Checked = true;
                    break;
                // Any other stored size shows as Medium, so an unexpected value is saved as Medium
                // if the user then presses OK.
                default:
                    this.optMedium.Checked = true;
                    break;
            }

            // TrackBar throws ArgumentOutOfRangeException for a value outside its 1 to 5 range, so
            // Detail3D must stay within it.
            this.trkDetail.Value = modMain.Def.Detail3D;
            switch (modMain.Def.InitialView)
            {
                case CDefaults.InitialViewType.BirdsEye:
                    this.optBirdsEye.Checked = true;
                    break;
                case CDefaults.InitialViewType.Stored:
                    this.optStored.Checked = true;
                    break;
                // Any other stored view shows as Eye Level, the same fallback cmdOK_Click uses
                // when saving.
                default:
                    this.optEyeLevel.Checked = true;
                    break;
            }
        }

        private Button _cmdOK;

        public virtual Button cmdOK
        {
            get
            {
                return _cmdOK;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The old button is unhooked first, so a replaced button no longer runs
                // cmdOK_Click and the handler is never attached twice.
                if (_cmdOK is object)
                {
                    _cmdOK.Click -= cmdOK_Click;
                }

                _cmdOK = value;
                if (_cmdOK is object)
                {
                    _cmdOK.Click += cmdOK_Click;
                }
            }
        }

        private Button _cmdCancel;

        public virtual Button cmdCancel
        {
            get
            {
                return _cmdCancel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same swap as cmdOK: the handler leaves the old button before it is attached to
                // the new one.
                if (_cmdCancel is object)
                {
                    _cmdCancel.Click -= cmdCancel_Click;
                }

                _cmdCancel = value;
                if (_cmdCancel is object)
                {
                    _cmdCancel.Click += cmdCancel_Click;
                }
            }
        }

        public virtual GroupBox fraSize { get; set; }
        public virtual RadioButton optSmall { get; set; }
        public virtual RadioButton optMedium { get; set; }
        public virtual RadioButton optFullScreen { get; set; }
        public virtual GroupBox fraDetail { get; set; }
        public virtual TrackBar trkDetail { get; set; }
        public virtual Label lblLow { get; set; }
        public virtual Label lblHigh { get; set; }
        public virtual GroupBox fraView { get; set; }
        public virtual RadioButton optEyeLevel { get; set; }
        public virtual RadioButton optBirdsEye { get; set; }
        public virtual RadioButton optStored { get; set; }

        /// <summary>
        /// Assigning cmdOK and cmdCancel here runs their setters, and that is what attaches their
        /// Click handlers; this method adds no handler itself.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.fraSize = new GroupBox();
            this.optSmall = new RadioButton();
            this.optMedium = new RadioButton();
            this.optFullScreen = new RadioButton();
            this.fraDetail = new GroupBox();
            this.trkDetail = new TrackBar();
            this.lblLow = new Label();
            this.lblHigh = new Label();
            this.fraView = new GroupBox();
            this.optEyeLevel = new RadioButton();
            this.optBirdsEye = new RadioButton();
            this.optStored = new RadioButton();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.fraSize.SuspendLayout();
            this.fraDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.trkDetail).BeginInit();
            this.fraView.SuspendLayout();
            this.SuspendLayout();
            // 
            // fraSize
            // 
            this.fraSize.Controls.Add(this.optSmall);
            this.fraSize.Controls.Add(this.optMedium);
            this.fraSize.Controls.Add(this.optFullScreen);
            this.fraSize.Location = new Point(12, 8);
            this.fraSize.Name = "fraSize";
            this.fraSize.Size = new Size(116, 92);
            this.fraSize.TabIndex = 0;
            this.fraSize.TabStop = false;
            this.fraSize.Text = "Window Size";
            // 
            // optSmall
            // 
            this.optSmall.Location = new Point(12, 18);
            this.optSmall.Name = "optSmall";
            this.optSmall.Size = new Size(96, 20);
            this.optSmall.TabIndex = 0;
            this.optSmall.Text = "Small";
            // 
            // optMedium
            // 
            this.optMedium.Location = new Point(12, 40);
            this.optMedium.Name = "optMedium";
            this.optMedium.Size = new Size(96, 20);
            this.optMedium.TabIndex = 1;
            this.optMedium.Text = "Medium";
            // 
            // optFullScreen
            // 
            this.optFullScreen.Location = new Point(12, 62);
            this.optFullScreen.Name = "optFullScreen";
            this.optFullScreen.Size = new Size(96, 20);
            this.optFullScreen.TabIndex = 2;
            this.optFullScreen.Text = "Full Screen";
            // 
            // fraDetail
            // 
            this.fraDetail.Controls.Add(this.trkDetail);
            this.fraDetail.Controls.Add(this.lblLow);
            this.fraDetail.Controls.Add(this.lblHigh);
            this.fraDetail.Location = new Point(136, 8);
            this.fraDetail.Name = "fraDetail";
            this.fraDetail.Size = new Size(140, 92);
            this.fraDetail.TabIndex = 1;
            this.fraDetail.TabStop = false;
            this.fraDetail.Text = "Detail";
            // 
            // trkDetail
            // 
            this.trkDetail.LargeChange = 1;
            this.trkDetail.Location = new Point(8, 20);
            this.trkDetail.Maximum = 5;
            this.trkDetail.Minimum = 1;
            this.trkDetail.Name = "trkDetail";
            this.trkDetail.Size = new Size(124, 45);
            this.trkDetail.TabIndex = 0;
            this.trkDetail.Value = 5;
            // 
            // lblLow
            // 
            this.lblLow.Location = new Point(8, 66);
            this.lblLow.Name = "lblLow";
            this.lblLow.Size = new Size(40, 16);
            this.lblLow.TabIndex = 1;
            this.lblLow.Text = "Low";
            // 
            // lblHigh
            // 
            this.lblHigh.Location = new Point(92, 66);
            this.lblHigh.Name = "lblHigh";
            this.lblHigh.Size = new Size(40, 16);
            this.lblHigh.TabIndex = 2;
            this.lblHigh.Text = "High";
            this.lblHigh.TextAlign = ContentAlignment.TopRight;
            // 
            // fraView
            // 
            this.fraView.Controls.Add(this.optEyeLevel);
            this.fraView.Controls.Add(this.optBirdsEye);
            this.fraView.Controls.Add(this.optStored);
            this.fraView.Location = new Point(284, 8);
            this.fraView.Name = "fraView";
            this.fraView.Size = new Size(116, 92);
            this.fraView.TabIndex = 2;
            this.fraView.TabStop = false;
            this.fraView.Text = "Initial View";
            // 
            // optEyeLevel
            // 
            this.optEyeLevel.Location = new Point(12, 18);
            this.optEyeLevel.Name = "optEyeLevel";
            this.optEyeLevel.Size = new Size(96, 20);
            this.optEyeLevel.TabIndex = 0;
            this.optEyeLevel.Text = "Eye Level";
            // 
            // optBirdsEye
            // 
            this.optBirdsEye.Location = new Point(12, 40);
            this.optBirdsEye.Name = "optBirdsEye";
            this.optBirdsEye.Size = new Size(96, 20);
            this.optBirdsEye.TabIndex = 1;
            this.optBirdsEye.Text = "Bird's Eye";
            // 
            // optStored
            // 
            this.optStored.Location = new Point(12, 62);
            this.optStored.Name = "optStored";
            this.optStored.Size = new Size(96, 20);
            this.optStored.TabIndex = 2;
            this.optStored.Text = "Stored";
            // 
            // cmdOK
            // 
            this.cmdOK.BackColor = SystemColors.Control;
            this.cmdOK.Cursor = Cursors.Default;
            this.cmdOK.ForeColor = SystemColors.ControlText;
            this.cmdOK.Location = new Point(248, 112);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.RightToLeft = RightToLeft.No;
            this.cmdOK.Size = new Size(73, 25);
            this.cmdOK.TabIndex = 3;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            // 
            // cmdCancel
            // 
            this.cmdCancel.BackColor = SystemColors.Control;
            this.cmdCancel.Cursor = Cursors.Default;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.ForeColor = SystemColors.ControlText;
            this.cmdCancel.Location = new Point(327, 112);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = RightToLeft.No;
            this.cmdCancel.Size = new Size(73, 25);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frm_option3D
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(412, 149);
            this.Controls.Add(this.fraSize);
            this.Controls.Add(this.fraDetail);
            this.Controls.Add(this.fraView);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Cursor = Cursors.Default;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_option3D";
            this.RightToLeft = RightToLeft.No;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "3D View Options";
            this.fraSize.ResumeLayout(false);
            this.fraDetail.ResumeLayout(false);
            this.fraDetail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.trkDetail).EndInit();
            this.fraView.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
