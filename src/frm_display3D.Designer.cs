using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using LORDETRA.My;
using LORDETRA.My.Resources;

namespace LORDETRA
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    internal partial class frm_Display3D
        : System.Windows.Forms.Form
    {

        [System.Diagnostics.DebuggerNonUserCode()]
        public frm_Display3D()
        {
            // Form events are hooked before InitializeComponent. They belong to the form, so later
            // control reassignment does not touch them.
            Load += frm_Display3D_Load;
            this.Resize += frm_Display3D_Resize;
            FormClosed += frm_Display3D_FormClosed;
            Shown += frm_Display3D_Shown;
            // Wheel events the form itself receives go to the same zoom handler as pic3d's.
            this.MouseWheel += pic3d_MouseWheel;
            InitializeComponent();
        }

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            // components owns the timers and tooltip, so they are disposed with the form.
            if (Disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Each field is only assigned through its property, so event handlers follow the control
        /// instance.
        /// </summary>
        [AccessedThroughProperty("tmrAnimate")]
        private Timer _tmrAnimate;
        [AccessedThroughProperty("tmrRefresh")]
        private Timer _tmrRefresh;
        [AccessedThroughProperty("cmdPrint")]
        private Button _cmdPrint;
        [AccessedThroughProperty("cmdCopy")]
        private Button _cmdCopy;
        [AccessedThroughProperty("cmdSave")]
        private Button _cmdSave;
        [AccessedThroughProperty("lblInfo")]
        private Label _lblInfo;
        [AccessedThroughProperty("cmdEnhance")]
        private Button _cmdEnhance;
        [AccessedThroughProperty("cmdClose")]
        private Button _cmdClose;
        [AccessedThroughProperty("pic3d")]
        private PictureBox _pic3d;
        [AccessedThroughProperty("picRendering")]
        private PictureBox _picRendering;
        [AccessedThroughProperty("imgPan")]
        private PictureBox _imgPan;
        [AccessedThroughProperty("imgWalk")]
        private PictureBox _imgWalk;
        [AccessedThroughProperty("imgTrackBall")]
        private PictureBox _imgTrackBall;
        [AccessedThroughProperty("trkAmbient")]
        private TrackBar _trkAmbient;
        [AccessedThroughProperty("lblStatus")]
        private Label _lblStatus;
        [AccessedThroughProperty("ToolTip1")]
        private ToolTip _ToolTip1;
        [AccessedThroughProperty("chkHideFascias")]
        private CheckBox _chkHideFascias;
        [AccessedThroughProperty("chkFreeCamera")]
        private CheckBox _chkFreeCamera;
        [AccessedThroughProperty("cmdResetCamera")]
        private Button _cmdResetCamera;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_Display3D));
            this.imgPan = new System.Windows.Forms.PictureBox();
            this.imgWalk = new System.Windows.Forms.PictureBox();
            this.imgTrackBall = new System.Windows.Forms.PictureBox();
            this.tmrAnimate = new System.Windows.Forms.Timer(this.components);
            this.tmrRefresh = new System.Windows.Forms.Timer(this.components);
            this.cmdPrint = new System.Windows.Forms.Button();
            this.cmdCopy = new System.Windows.Forms.Button();
            this.cmdSave = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.cmdEnhance = new System.Windows.Forms.Button();
            this.cmdClose = new System.Windows.Forms.Button();
            this.pic3d = new System.Windows.Forms.PictureBox();
            this.picRendering = new System.Windows.Forms.PictureBox();
            this.trkAmbient = new System.Windows.Forms.TrackBar();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.chkHideFascias = new System.Windows.Forms.CheckBox();
            this.chkFreeCamera = new System.Windows.Forms.CheckBox();
            this.cmdResetCamera = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)this.imgPan).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.imgWalk).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.imgTrackBall).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.pic3d).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.picRendering).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.trkAmbient).BeginInit();
            this.SuspendLayout();
            // 
            // imgPan
            // 
            this.imgPan.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.imgPan.Cursor = System.Windows.Forms.Cursors.Default;
            this.imgPan.Image = (System.Drawing.Image)resources.GetObject("imgPan.Image");
            this.imgPan.Location = new System.Drawing.Point(139, 368);
            this.imgPan.Name = "imgPan";
            this.imgPan.Size = new System.Drawing.Size(41, 41);
            this.imgPan.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgPan.TabIndex = 7;
            this.imgPan.TabStop = false;
            this.ToolTip1.SetToolTip(this.imgPan, "Pan");
            this.imgPan.Visible = false;
            // 
            // imgWalk
            // 
            this.imgWalk.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.imgWalk.Cursor = System.Windows.Forms.Cursors.Default;
            this.imgWalk.Image = (System.Drawing.Image)resources.GetObject("imgWalk.Image");
            this.imgWalk.Location = new System.Drawing.Point(187, 368);
            this.imgWalk.Name = "imgWalk";
            this.imgWalk.Size = new System.Drawing.Size(41, 41);
            this.imgWalk.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgWalk.TabIndex = 8;
            this.imgWalk.TabStop = false;
            this.ToolTip1.SetToolTip(this.imgWalk, "Zoom");
            this.imgWalk.Visible = false;
            // 
            // imgTrackBall
            // 
            this.imgTrackBall.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.imgTrackBall.Cursor = System.Windows.Forms.Cursors.Default;
            this.imgTrackBall.Image = (System.Drawing.Image)resources.GetObject("imgTrackBall.Image");
            this.imgTrackBall.Location = new System.Drawing.Point(235, 368);
            this.imgTrackBall.Name = "imgTrackBall";
            this.imgTrackBall.Size = new System.Drawing.Size(41, 41);
            this.imgTrackBall.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgTrackBall.TabIndex = 9;
            this.imgTrackBall.TabStop = false;
            this.ToolTip1.SetToolTip(this.imgTrackBall, "Tilt / Rotate");
            this.imgTrackBall.Visible = false;
            // 
            // tmrAnimate
            // 
            this.tmrAnimate.Interval = 1;
            // 
            // cmdPrint
            // 
            this.cmdPrint.BackColor = System.Drawing.SystemColors.Control;
            this.cmdPrint.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdPrint.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdPrint.Location = new System.Drawing.Point(472, 384);
            this.cmdPrint.Name = "cmdPrint";
            this.cmdPrint.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdPrint.Size = new System.Drawing.Size(73, 25);
            this.cmdPrint.TabIndex = 4;
            this.cmdPrint.Text = "Print";
            this.cmdPrint.UseVisualStyleBackColor = true;
            this.cmdPrint.Visible = false;
            // 
            // cmdCopy
            // 
            this.cmdCopy.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCopy.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCopy.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCopy.Location = new System.Drawing.Point(392, 384);
            this.cmdCopy.Name = "cmdCopy";
            this.cmdCopy.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdCopy.Size = new System.Drawing.Size(73, 25);
            this.cmdCopy.TabIndex = 2;
            this.cmdCopy.Text = "Copy";
            this.cmdCopy.UseVisualStyleBackColor = true;
            this.cmdCopy.Visible = false;
            // 
            // cmdSave
            // 
            this.cmdSave.BackColor = System.Drawing.SystemColors.Control;
            this.cmdSave.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdSave.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdSave.Location = new System.Drawing.Point(500, 384);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdSave.Size = new System.Drawing.Size(73, 25);
            this.cmdSave.TabIndex = 11;
            this.cmdSave.Text = "Save";
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Visible = false;
            // 
            // lblInfo
            // 
            this.lblInfo.TabStop = false;
            this.lblInfo.Height = 30;
            this.lblInfo.Text = "To navigate using mouse: Click/hold the left mouse button and move mouse on the controls at bottom of screen.\r\nAlternatively, click and drag the image using the left mouse button to rotate or right mouse button to pan. The scroll wheel can be used to zoom.\r\nTo navigate using keyboard: Spin/Walk - Arrow keys, Walk/Tilt - 'Shift' + Arrow keys, Drag Image - 'Ctrl' + Arrow keys, Start/stop animation -  Use the Space bar";
            this.lblInfo.BackColor = System.Drawing.Color.Black;
            this.lblInfo.ForeColor = System.Drawing.Color.White;
            this.lblInfo.Location = new System.Drawing.Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(100, 30);
            this.lblInfo.TabIndex = 11;
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.Black;
            this.lblStatus.ForeColor = System.Drawing.Color.White;
            this.lblStatus.Location = new System.Drawing.Point(0, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(100, 30);
            this.lblStatus.TabIndex = 11;
            this.lblStatus.Text = "Initialising...";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmdEnhance
            // 
            this.cmdEnhance.BackColor = System.Drawing.SystemColors.Control;
            this.cmdEnhance.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdEnhance.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdEnhance.Location = new System.Drawing.Point(313, 384);
            this.cmdEnhance.Name = "cmdEnhance";
            this.cmdEnhance.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdEnhance.Size = new System.Drawing.Size(73, 25);
            this.cmdEnhance.TabIndex = 1;
            this.cmdEnhance.Text = "Enhance";
            this.cmdEnhance.UseVisualStyleBackColor = true;
            this.cmdEnhance.Visible = false;
            // 
            // cmdClose
            // 
            this.cmdClose.BackColor = System.Drawing.SystemColors.Control;
            this.cmdClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdClose.Location = new System.Drawing.Point(551, 384);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdClose.Size = new System.Drawing.Size(73, 25);
            this.cmdClose.TabIndex = 0;
            this.cmdClose.Text = "Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Visible = false;
            // 
            // pic3d
            // 
            this.pic3d.BackColor = System.Drawing.Color.Black;
            this.pic3d.Cursor = System.Windows.Forms.Cursors.Default;
            this.pic3d.Font = new System.Drawing.Font("Arial", 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pic3d.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pic3d.Location = new System.Drawing.Point(12, 7);
            this.pic3d.Name = "pic3d";
            this.pic3d.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.pic3d.Size = new System.Drawing.Size(565, 276);
            this.pic3d.TabIndex = 0;
            this.pic3d.TabStop = false;
            this.pic3d.Visible = false;
            // 
            // picRendering
            // 
            this.picRendering.BackColor = System.Drawing.Color.Black;
            this.picRendering.BackgroundImage = global::LORDETRA.My.Resources.Resources.Rendering;
            this.picRendering.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picRendering.Cursor = System.Windows.Forms.Cursors.Default;
            this.picRendering.Font = new System.Drawing.Font("Arial", 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.picRendering.ForeColor = System.Drawing.SystemColors.ControlText;
            this.picRendering.Location = new System.Drawing.Point(12, 7);
            this.picRendering.Name = "picRendering";
            this.picRendering.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.picRendering.Size = new System.Drawing.Size(565, 276);
            this.picRendering.TabIndex = 0;
            this.picRendering.TabStop = false;
            this.picRendering.Visible = false;
            // 
            // trkAmbient
            // 
            this.trkAmbient.LargeChange = 2;
            this.trkAmbient.Location = new System.Drawing.Point(0, 0);
            this.trkAmbient.Name = "trkAmbient";
            this.trkAmbient.Size = new System.Drawing.Size(104, 45);
            this.trkAmbient.TabIndex = 3;
            // 
            // ToolTip1
            // 
            this.ToolTip1.AutoPopDelay = 5000;
            this.ToolTip1.InitialDelay = 500;
            this.ToolTip1.ReshowDelay = 500;
            // 
            // chkHideFascias
            // 
            this.chkHideFascias.AutoSize = true;
            this.chkHideFascias.Location = new System.Drawing.Point(526, 361);
            this.chkHideFascias.Name = "chkHideFascias";
            this.chkHideFascias.Size = new System.Drawing.Size(87, 17);
            this.chkHideFascias.TabIndex = 10;
            this.chkHideFascias.Text = "Hide Fascias";
            this.chkHideFascias.UseVisualStyleBackColor = true;
            // 
            // chkFreeCamera
            // 
            this.chkFreeCamera.AutoSize = true;
            this.chkFreeCamera.Location = new System.Drawing.Point(433, 361);
            this.chkFreeCamera.Name = "chkFreeCamera";
            this.chkFreeCamera.Size = new System.Drawing.Size(86, 17);
            this.chkFreeCamera.TabIndex = 12;
            this.chkFreeCamera.Text = "Free Camera";
            this.chkFreeCamera.UseVisualStyleBackColor = true;
            // 
            // cmdResetCamera
            // 
            this.cmdResetCamera.BackColor = System.Drawing.SystemColors.Control;
            this.cmdResetCamera.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdResetCamera.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdResetCamera.Location = new System.Drawing.Point(313, 353);
            this.cmdResetCamera.Name = "cmdResetCamera";
            this.cmdResetCamera.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdResetCamera.Size = new System.Drawing.Size(99, 25);
            this.cmdResetCamera.TabIndex = 13;
            this.cmdResetCamera.Text = "Reset Camera";
            this.cmdResetCamera.UseVisualStyleBackColor = true;
            this.cmdResetCamera.Visible = false;
            // 
            // frm_Display3D
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(643, 447);
            this.Controls.Add(this.cmdResetCamera);
            this.Controls.Add(this.chkFreeCamera);
            this.Controls.Add(this.chkHideFascias);
            this.Controls.Add(this.cmdPrint);
            this.Controls.Add(this.cmdCopy);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.cmdEnhance);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.pic3d);
            this.Controls.Add(this.picRendering);
            this.Controls.Add(this.imgPan);
            this.Controls.Add(this.imgWalk);
            this.Controls.Add(this.imgTrackBall);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(43, 127);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_Display3D";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "3-D View";
            ((System.ComponentModel.ISupportInitialize)this.imgPan).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.imgWalk).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.imgTrackBall).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pic3d).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.picRendering).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.trkAmbient).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        internal virtual ToolTip ToolTip1
        {
            get
            {
                return _ToolTip1;
            }

            // Synchronized locks on the form instance for each assignment.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolTip1 = value;
            }
        }

        internal virtual CheckBox chkHideFascias
        {
            get
            {
                return _chkHideFascias;
            }

            // The old instance is unhooked before replacement. CreateCubemaps runs
            // InitializeComponent a second time, and without this the old controls would keep
            // firing handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_chkHideFascias != null)
                {
                    _chkHideFascias.CheckedChanged -= chkHideFascias_CheckedChanged;
                }

                // Setting null leaves the field without handlers.
                _chkHideFascias = value;
                if (_chkHideFascias != null)
                {
                    _chkHideFascias.CheckedChanged += chkHideFascias_CheckedChanged;
                }
            }
        }

        internal virtual CheckBox chkFreeCamera
        {
            get
            {
                return _chkFreeCamera;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_chkFreeCamera != null)
                {
                    _chkFreeCamera.CheckedChanged -= chkFreeCamera_CheckedChanged;
                }

                _chkFreeCamera = value;
                if (_chkFreeCamera != null)
                {
                    _chkFreeCamera.CheckedChanged += chkFreeCamera_CheckedChanged;
                }
            }
        }

        public virtual Button cmdResetCamera
        {
            get
            {
                return _cmdResetCamera;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmdResetCamera != null)
                {
                    _cmdResetCamera.Click -= cmdResetCamera_Click;
                }

                _cmdResetCamera = value;
                if (_cmdResetCamera != null)
                {
                    _cmdResetCamera.Click += cmdResetCamera_Click;
                }
            }
        }

        /// <summary>
        /// tmrAnimate is created with a 1 ms interval. Its tick handler skips frames closer than 10
        /// ms apart.
        /// </summary>
        public virtual Timer tmrAnimate
        {
            get
            {
                return _tmrAnimate;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_tmrAnimate != null)
                {
                    _tmrAnimate.Tick -= tmrAnimate_Tick;
                }

                _tmrAnimate = value;
                if (_tmrAnimate != null)
                {
                    _tmrAnimate.Tick += tmrAnimate_Tick;
                }
            }
        }

        /// <summary>
        /// Ticks once after each DoneLoading, then disables itself.
        /// </summary>
        public virtual Timer tmrRefresh
        {
            get
            {
                return _tmrRefresh;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_tmrRefresh != null)
                {
                    _tmrRefresh.Tick -= tmrRefresh_Tick;
                }

                _tmrRefresh = value;
                if (_tmrRefresh != null)
                {
                    _tmrRefresh.Tick += tmrRefresh_Tick;
                }
            }
        }

        public virtual Button cmdPrint
        {
            get
            {
                return _cmdPrint;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmdPrint != null)
                {
                    _cmdPrint.Click -= cmdPrint_Click;
                }

                _cmdPrint = value;
                if (_cmdPrint != null)
                {
                    _cmdPrint.Click += cmdPrint_Click;
                }
            }
        }

        public virtual Button cmdCopy
        {
            get
            {
                return _cmdCopy;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmdCopy != null)
                {
                    _cmdCopy.Click -= cmdCopy_Click;
                }

                _cmdCopy = value;
                if (_cmdCopy != null)
                {
                    _cmdCopy.Click += cmdCopy_Click;
                }
            }
        }

        public virtual Button cmdSave
        {
            get
            {
                return _cmdSave;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmdSave != null)
                {
                    _cmdSave.Click -= cmdSave_Click;
                }

                _cmdSave = value;
                if (_cmdSave != null)
                {
                    _cmdSave.Click += cmdSave_Click;
                }
            }
        }

        /// <summary>
        /// lblInfo is shown only in viewer mode, as set on Load.
        /// </summary>
        public virtual Label lblInfo
        {
            get
            {
                return _lblInfo;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblInfo = value;
            }
        }

        public virtual Button cmdEnhance
        {
            get
            {
                return _cmdEnhance;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmdEnhance != null)
                {
                    _cmdEnhance.Click -= cmdEnhance_Click;
                }

                _cmdEnhance = value;
                if (_cmdEnhance != null)
                {
                    _cmdEnhance.Click += cmdEnhance_Click;
                }
            }
        }

        /// <summary>
        /// This is the form's CancelButton, so Escape, passed through ProcessCmdKey, closes the
        /// form.
        /// </summary>
        public virtual Button cmdClose
        {
            get
            {
                return _cmdClose;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmdClose != null)
                {
                    _cmdClose.Click -= cmdClose_Click;
                }

                _cmdClose = value;
                if (_cmdClose != null)
                {
                    _cmdClose.Click += cmdClose_Click;
                }
            }
        }

        /// <summary>
        /// pic3d and picRendering share location and size. Loading toggles which one is visible.
        /// </summary>
        public virtual PictureBox pic3d
        {
            get
            {
                return _pic3d;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // All six handlers are removed together, so reassigning pic3d never doubles the
                // mouse or paint handling.
                if (_pic3d != null)
                {
                    _pic3d.MouseWheel -= pic3d_MouseWheel;
                    _pic3d.MouseUp -= pic3d_MouseUp;
                    _pic3d.MouseMove -= pic3d_MouseMove;
                    _pic3d.MouseDown -= pic3d_MouseDown;
                    _pic3d.Paint -= pic3d_Paint;
                    _pic3d.Click -= pic3d_Click;
                }

                _pic3d = value;
                if (_pic3d != null)
                {
                    _pic3d.MouseWheel += pic3d_MouseWheel;
                    _pic3d.MouseUp += pic3d_MouseUp;
                    _pic3d.MouseMove += pic3d_MouseMove;
                    _pic3d.MouseDown += pic3d_MouseDown;
                    _pic3d.Paint += pic3d_Paint;
                    _pic3d.Click += pic3d_Click;
                }
            }
        }

        public virtual PictureBox picRendering
        {
            get
            {
                return _picRendering;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _picRendering = value;
            }
        }

        /// <summary>
        /// Like imgWalk and imgTrackBall, imgPan is created hidden, and the Load handler makes it
        /// visible.
        /// </summary>
        public virtual PictureBox imgPan
        {
            get
            {
                return _imgPan;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_imgPan != null)
                {
                    _imgPan.MouseUp -= imgPan_MouseUp;
                    _imgPan.MouseMove -= imgPan_MouseMove;
                    _imgPan.MouseDown -= imgPan_MouseDown;
                }

                _imgPan = value;
                if (_imgPan != null)
                {
                    _imgPan.MouseUp += imgPan_MouseUp;
                    _imgPan.MouseMove += imgPan_MouseMove;
                    _imgPan.MouseDown += imgPan_MouseDown;
                }
            }
        }

        /// <summary>
        /// The "Zoom" tooltip belongs here: its drag walks forward and back.
        /// </summary>
        public virtual PictureBox imgWalk
        {
            get
            {
                return _imgWalk;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_imgWalk != null)
                {
                    _imgWalk.MouseUp -= imgWalk_MouseUp;
                    _imgWalk.MouseMove -= imgWalk_MouseMove;
                    _imgWalk.MouseDown -= imgWalk_MouseDown;
                    _imgWalk.Click -= imgWalk_Click;
                }

                _imgWalk = value;
                if (_imgWalk != null)
                {
                    _imgWalk.MouseUp += imgWalk_MouseUp;
                    _imgWalk.MouseMove += imgWalk_MouseMove;
                    _imgWalk.MouseDown += imgWalk_MouseDown;
                    _imgWalk.Click += imgWalk_Click;
                }
            }
        }

        public virtual PictureBox imgTrackBall
        {
            get
            {
                return _imgTrackBall;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_imgTrackBall != null)
                {
                    _imgTrackBall.MouseUp -= imgTrackBall_MouseUp;
                    _imgTrackBall.MouseMove -= imgTrackBall_MouseMove;
                    _imgTrackBall.MouseDown -= imgTrackBall_MouseDown;
                }

                _imgTrackBall = value;
                if (_imgTrackBall != null)
                {
                    _imgTrackBall.MouseUp += imgTrackBall_MouseUp;
                    _imgTrackBall.MouseMove += imgTrackBall_MouseMove;
                    _imgTrackBall.MouseDown += imgTrackBall_MouseDown;
                }
            }
        }

        /// <summary>
        /// Its value is set from modMain.Def.Ambient on Load. No handler is hooked.
        /// </summary>
        public virtual TrackBar trkAmbient
        {
            get
            {
                return _trkAmbient;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _trkAmbient = value;
            }
        }

        /// <summary>
        /// lblStatus is visible whenever ToggleControls disables the controls.
        /// </summary>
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
    }
}
