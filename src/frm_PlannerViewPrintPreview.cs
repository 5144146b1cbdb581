/*
 * Shows a page built from a PlannerView in a maximized window and lets the user arrange it before
 * printing. PictureBox1's Paint handler and printPage both call drawPreview, so the screen and the
 * printed page use one drawing path. The mouse handlers choose a preview component by hit test and
 * drag it on mouse move. While activeLinePoint is set, left clicks build a line point by point,
 * and context menu items add labels, images and lines. The text boxes and date picker push the
 * drawing details into the view. Printing sets modMain.Printing, which MouseMove checks so hover
 * highlighting stops during the print.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace LORDETRA
{
    /// <summary>
    /// Holds the view passed to init and two pieces of interaction state, activeComponent and
    /// activeLinePoint, which the mouse, print and closing handlers read and reset.
    /// </summary>
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class frm_PlannerViewPrintPreview : System.Windows.Forms.Form
    {
        /// <summary>
        /// Container that owns ImageListControls and ContextMenuLabel, because InitializeComponent
        /// creates both with it; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Load and FormClosing are hooked here by hand. The control handlers are hooked by each
        /// property setter when InitializeComponent assigns the control.
        /// </summary>
        public frm_PlannerViewPrintPreview()
        {

            FormClosing += frm_PlannerViewPrintPreview_FormClosing;
            Load += frm_PlannerViewPrintPreview_Load;
            // Both start null, meaning no drag and no line in progress.
            activeComponent = null;
            activeLinePoint = null;
            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally block makes base.Dispose run even if disposing the container throws.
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

        private Bitmap viewImage;
        private Bitmap crossSection;

        //Required by the Windows Form Designer
        private System.Windows.Forms.PictureBox _PictureBox1;

        /// <summary>
        /// The setter detaches all five handlers from the old control before attaching them to the
        /// new one, so a replaced picture box stops calling into this form and none is subscribed
        /// twice. Synchronized locks the instance for the duration of the set.
        /// </summary>
        internal virtual System.Windows.Forms.PictureBox PictureBox1
        {
            get
            {
                return _PictureBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_PictureBox1 != null)
                {
                    _PictureBox1.MouseMove -= PictureBox1_MouseMove;
                    _PictureBox1.MouseDown -= PictureBox1_MouseDown;
                    _PictureBox1.MouseUp -= PictureBox1_MouseUp;
                    _PictureBox1.Click -= PictureBox1_Click;
                    _PictureBox1.Paint -= PictureBox1_Paint;
                }
                _PictureBox1 = value;
                if (_PictureBox1 != null)
                {
                    _PictureBox1.MouseMove += PictureBox1_MouseMove;
                    _PictureBox1.MouseDown += PictureBox1_MouseDown;
                    _PictureBox1.MouseUp += PictureBox1_MouseUp;
                    _PictureBox1.Click += PictureBox1_Click;
                    _PictureBox1.Paint += PictureBox1_Paint;
                }
            }
        }
        private System.Windows.Forms.GroupBox _GroupBox1;

        internal virtual System.Windows.Forms.GroupBox GroupBox1
        {
            get
            {
                return _GroupBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox1 = value;
            }
        }
        private System.Windows.Forms.TextBox _TextBoxAuthor;

        /// <summary>
        /// Same swap pattern for TextChanged. All four text boxes and the date picker route to
        /// handlers that resend the full set of drawing details.
        /// </summary>
        internal virtual System.Windows.Forms.TextBox TextBoxAuthor
        {
            get
            {
                return _TextBoxAuthor;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_TextBoxAuthor != null)
                {
                    _TextBoxAuthor.TextChanged -= TextBoxAuthor_TextChanged;
                }
                _TextBoxAuthor = value;
                if (_TextBoxAuthor != null)
                {
                    _TextBoxAuthor.TextChanged += TextBoxAuthor_TextChanged;
                }
            }
        }
        private System.Windows.Forms.Label _Label1;

        internal virtual System.Windows.Forms.Label Label1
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
        private System.Windows.Forms.Label _Label2;

        internal virtual System.Windows.Forms.Label Label2
        {
            get
            {
                return _Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }
        private System.Windows.Forms.DateTimePicker _DateTimePicker1;

        /// <summary>
        /// ValueChanged is swapped the same way as the text boxes' TextChanged, so a date change
        /// also resends all details.
        /// </summary>
        internal virtual System.Windows.Forms.DateTimePicker DateTimePicker1
        {
            get
            {
                return _DateTimePicker1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_DateTimePicker1 != null)
                {
                    _DateTimePicker1.ValueChanged -= DateTimePicker1_ValueChanged;
                }
                _DateTimePicker1 = value;
                if (_DateTimePicker1 != null)
                {
                    _DateTimePicker1.ValueChanged += DateTimePicker1_ValueChanged;
                }
            }
        }
        private System.Windows.Forms.Label _Label3;

        internal virtual System.Windows.Forms.Label Label3
        {
            get
            {
                return _Label3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }
        private System.Windows.Forms.Label _Label4;

        internal virtual System.Windows.Forms.Label Label4
        {
            get
            {
                return _Label4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }
        private System.Windows.Forms.Label _Label5;

        internal virtual System.Windows.Forms.Label Label5
        {
            get
            {
                return _Label5;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label5 = value;
            }
        }
        private System.Windows.Forms.TextBox _TextBoxCompany;

        internal virtual System.Windows.Forms.TextBox TextBoxCompany
        {
            get
            {
                return _TextBoxCompany;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_TextBoxCompany != null)
                {
                    _TextBoxCompany.TextChanged -= TextBoxCompany_TextChanged;
                }
                _TextBoxCompany = value;
                if (_TextBoxCompany != null)
                {
                    _TextBoxCompany.TextChanged += TextBoxCompany_TextChanged;
                }
            }
        }
        private System.Windows.Forms.TextBox _TextBoxTitle;

        internal virtual System.Windows.Forms.TextBox TextBoxTitle
        {
            get
            {
                return _TextBoxTitle;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_TextBoxTitle != null)
                {
                    _TextBoxTitle.TextChanged -= TextBoxTitle_TextChanged;
                }
                _TextBoxTitle = value;
                if (_TextBoxTitle != null)
                {
                    _TextBoxTitle.TextChanged += TextBoxTitle_TextChanged;
                }
            }
        }
        private System.Windows.Forms.TextBox _TextBoxDescription;

        internal virtual System.Windows.Forms.TextBox TextBoxDescription
        {
            get
            {
                return _TextBoxDescription;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_TextBoxDescription != null)
                {
                    _TextBoxDescription.TextChanged -= TextBoxDescription_TextChanged;
                }
                _TextBoxDescription = value;
                if (_TextBoxDescription != null)
                {
                    _TextBoxDescription.TextChanged += TextBoxDescription_TextChanged;
                }
            }
        }
        private System.Windows.Forms.ImageList _ImageListControls;

        internal virtual System.Windows.Forms.ImageList ImageListControls
        {
            get
            {
                return _ImageListControls;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ImageListControls = value;
            }
        }
        private System.Windows.Forms.ContextMenuStrip _ContextMenuLabel;

        internal virtual System.Windows.Forms.ContextMenuStrip ContextMenuLabel
        {
            get
            {
                return _ContextMenuLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ContextMenuLabel = value;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem _AddLabelToolStripMenuItem;

        /// <summary>
        /// Click is detached from the old item and attached to the new one, like the picture box
        /// events.
        /// </summary>
        internal virtual System.Windows.Forms.ToolStripMenuItem AddLabelToolStripMenuItem
        {
            get
            {
                return _AddLabelToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_AddLabelToolStripMenuItem != null)
                {
                    _AddLabelToolStripMenuItem.Click -= AddLabelToolStripMenuItem_Click;
                }
                _AddLabelToolStripMenuItem = value;
                if (_AddLabelToolStripMenuItem != null)
                {
                    _AddLabelToolStripMenuItem.Click += AddLabelToolStripMenuItem_Click;
                }
            }
        }
        private System.Windows.Forms.OpenFileDialog _OpenFileDialogLogo;

        internal virtual System.Windows.Forms.OpenFileDialog OpenFileDialogLogo
        {
            get
            {
                return _OpenFileDialogLogo;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _OpenFileDialogLogo = value;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem _AddImageToolStripMenuItem;

        internal virtual System.Windows.Forms.ToolStripMenuItem AddImageToolStripMenuItem
        {
            get
            {
                return _AddImageToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_AddImageToolStripMenuItem != null)
                {
                    _AddImageToolStripMenuItem.Click -= AddImageToolStripMenuItem_Click;
                }
                _AddImageToolStripMenuItem = value;
                if (_AddImageToolStripMenuItem != null)
                {
                    _AddImageToolStripMenuItem.Click += AddImageToolStripMenuItem_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStrip _ToolStrip1;

        internal virtual System.Windows.Forms.ToolStrip ToolStrip1
        {
            get
            {
                return _ToolStrip1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStrip1 = value;
            }
        }
        private System.Windows.Forms.ToolStripButton _ToolStripButtonPrint;

        /// <summary>
        /// This button's Click handler runs the whole print sequence.
        /// </summary>
        internal virtual System.Windows.Forms.ToolStripButton ToolStripButtonPrint
        {
            get
            {
                return _ToolStripButtonPrint;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_ToolStripButtonPrint != null)
                {
                    _ToolStripButtonPrint.Click -= ToolStripButtonPrint_Click;
                }
                _ToolStripButtonPrint = value;
                if (_ToolStripButtonPrint != null)
                {
                    _ToolStripButtonPrint.Click += ToolStripButtonPrint_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripButton _ToolStripButtonClose;

        /// <summary>
        /// Clicking this closes the form, which raises FormClosing.
        /// </summary>
        internal virtual System.Windows.Forms.ToolStripButton ToolStripButtonClose
        {
            get
            {
                return _ToolStripButtonClose;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_ToolStripButtonClose != null)
                {
                    _ToolStripButtonClose.Click -= ToolStripButtonClose_Click;
                }
                _ToolStripButtonClose = value;
                if (_ToolStripButtonClose != null)
                {
                    _ToolStripButtonClose.Click += ToolStripButtonClose_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem _AddLineToolStripMenuItem;

        internal virtual System.Windows.Forms.ToolStripMenuItem AddLineToolStripMenuItem
        {
            get
            {
                return _AddLineToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_AddLineToolStripMenuItem != null)
                {
                    _AddLineToolStripMenuItem.Click -= AddLineToolStripMenuItem_Click;
                }
                _AddLineToolStripMenuItem = value;
                if (_AddLineToolStripMenuItem != null)
                {
                    _AddLineToolStripMenuItem.Click += AddLineToolStripMenuItem_Click;
                }
            }
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_PlannerViewPrintPreview));
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.TextBoxAuthor = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.DateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label5 = new System.Windows.Forms.Label();
            this.TextBoxCompany = new System.Windows.Forms.TextBox();
            this.TextBoxTitle = new System.Windows.Forms.TextBox();
            this.TextBoxDescription = new System.Windows.Forms.TextBox();
            this.ImageListControls = new System.Windows.Forms.ImageList(this.components);
            this.ContextMenuLabel = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddLabelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AddImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenFileDialogLogo = new System.Windows.Forms.OpenFileDialog();
            this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ToolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonClose = new System.Windows.Forms.ToolStripButton();
            this.AddLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
            this.GroupBox1.SuspendLayout();
            this.ContextMenuLabel.SuspendLayout();
            this.ToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PictureBox1
            // 
            this.PictureBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.PictureBox1.BackColor = System.Drawing.Color.White;
            this.PictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PictureBox1.Location = new System.Drawing.Point(83, 28);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new System.Drawing.Size(1100, 723);
            this.PictureBox1.TabIndex = 0;
            this.PictureBox1.TabStop = false;
            // 
            // GroupBox1
            // 
            this.GroupBox1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.GroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.GroupBox1.Controls.Add(this.TextBoxAuthor);
            this.GroupBox1.Controls.Add(this.Label1);
            this.GroupBox1.Controls.Add(this.Label2);
            this.GroupBox1.Controls.Add(this.DateTimePicker1);
            this.GroupBox1.Controls.Add(this.Label3);
            this.GroupBox1.Controls.Add(this.Label4);
            this.GroupBox1.Controls.Add(this.Label5);
            this.GroupBox1.Controls.Add(this.TextBoxCompany);
            this.GroupBox1.Controls.Add(this.TextBoxTitle);
            this.GroupBox1.Controls.Add(this.TextBoxDescription);
            this.GroupBox1.Location = new System.Drawing.Point(0, 27);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new System.Drawing.Size(1261, 150);
            this.GroupBox1.TabIndex = 24;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "Drawing Details";
            this.GroupBox1.Visible = false;
            // 
            // TextBoxAuthor
            // 
            this.TextBoxAuthor.Location = new System.Drawing.Point(16, 73);
            this.TextBoxAuthor.Name = "TextBoxAuthor";
            this.TextBoxAuthor.Size = new System.Drawing.Size(420, 20);
            this.TextBoxAuthor.TabIndex = 16;
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(13, 20);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(51, 13);
            this.Label1.TabIndex = 8;
            this.Label1.Text = "Plan Title";
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(13, 96);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(84, 13);
            this.Label2.TabIndex = 9;
            this.Label2.Text = "Plan Description";
            // 
            // DateTimePicker1
            // 
            this.DateTimePicker1.Location = new System.Drawing.Point(452, 73);
            this.DateTimePicker1.Name = "DateTimePicker1";
            this.DateTimePicker1.Size = new System.Drawing.Size(420, 20);
            this.DateTimePicker1.TabIndex = 17;
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(13, 56);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(38, 13);
            this.Label3.TabIndex = 10;
            this.Label3.Text = "Author";
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new System.Drawing.Point(449, 56);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(30, 13);
            this.Label4.TabIndex = 11;
            this.Label4.Text = "Date";
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new System.Drawing.Point(449, 16);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(51, 13);
            this.Label5.TabIndex = 12;
            this.Label5.Text = "Company";
            // 
            // TextBoxCompany
            // 
            this.TextBoxCompany.Location = new System.Drawing.Point(452, 33);
            this.TextBoxCompany.Name = "TextBoxCompany";
            this.TextBoxCompany.Size = new System.Drawing.Size(420, 20);
            this.TextBoxCompany.TabIndex = 15;
            // 
            // TextBoxTitle
            // 
            this.TextBoxTitle.Location = new System.Drawing.Point(16, 37);
            this.TextBoxTitle.Name = "TextBoxTitle";
            this.TextBoxTitle.Size = new System.Drawing.Size(420, 20);
            this.TextBoxTitle.TabIndex = 13;
            // 
            // TextBoxDescription
            // 
            this.TextBoxDescription.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.TextBoxDescription.Location = new System.Drawing.Point(16, 113);
            this.TextBoxDescription.Name = "TextBoxDescription";
            this.TextBoxDescription.Size = new System.Drawing.Size(1233, 20);
            this.TextBoxDescription.TabIndex = 14;
            // 
            // ImageListControls
            // 
            this.ImageListControls.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageListControls.ImageStream")));
            this.ImageListControls.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageListControls.Images.SetKeyName(0, "zoomout.png");
            this.ImageListControls.Images.SetKeyName(1, "zoomin.png");
            this.ImageListControls.Images.SetKeyName(2, "bin_closed.png");
            this.ImageListControls.Images.SetKeyName(3, "eye.png");
            // 
            // ContextMenuLabel
            // 
            this.ContextMenuLabel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddLabelToolStripMenuItem,
            this.AddImageToolStripMenuItem,
            this.AddLineToolStripMenuItem});
            this.ContextMenuLabel.Name = "ContextMenuLabel";
            this.ContextMenuLabel.Size = new System.Drawing.Size(153, 92);
            // 
            // AddLabelToolStripMenuItem
            // 
            this.AddLabelToolStripMenuItem.Name = "AddLabelToolStripMenuItem";
            this.AddLabelToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.AddLabelToolStripMenuItem.Text = "Add Label";
            // 
            // AddImageToolStripMenuItem
            // 
            this.AddImageToolStripMenuItem.Name = "AddImageToolStripMenuItem";
            this.AddImageToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.AddImageToolStripMenuItem.Text = "Add Image";
            // 
            // OpenFileDialogLogo
            // 
            this.OpenFileDialogLogo.FileName = "OpenFileDialog1";
            // 
            // ToolStrip1
            // 
            this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripButtonPrint,
            this.ToolStripButtonClose});
            this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.Size = new System.Drawing.Size(1261, 25);
            this.ToolStrip1.TabIndex = 26;
            this.ToolStrip1.Text = "ToolStrip1";
            // 
            // ToolStripButtonPrint
            // 
            this.ToolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ToolStripButtonPrint.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripButtonPrint.Image")));
            this.ToolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonPrint.Name = "ToolStripButtonPrint";
            this.ToolStripButtonPrint.Size = new System.Drawing.Size(36, 22);
            this.ToolStripButtonPrint.Text = "Print";
            // 
            // ToolStripButtonClose
            // 
            this.ToolStripButtonClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ToolStripButtonClose.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripButtonClose.Image")));
            this.ToolStripButtonClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonClose.Name = "ToolStripButtonClose";
            this.ToolStripButtonClose.Size = new System.Drawing.Size(40, 22);
            this.ToolStripButtonClose.Text = "Close";
            // 
            // AddLineToolStripMenuItem
            // 
            this.AddLineToolStripMenuItem.Name = "AddLineToolStripMenuItem";
            this.AddLineToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.AddLineToolStripMenuItem.Text = "Add Line";
            // 
            // frm_PlannerViewPrintPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(1261, 751);
            this.Controls.Add(this.ToolStrip1);
            this.Controls.Add(this.GroupBox1);
            this.Controls.Add(this.PictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frm_PlannerViewPrintPreview";
            this.Text = "Plan View Print Preview";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            this.ContextMenuLabel.ResumeLayout(false);
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Set only by init. The paint, mouse, print, menu and closing handlers dereference it
        /// without a null check, so init must run before the form is painted or receives input;
        /// only the detail handlers check for null.
        /// </summary>
        private PlannerView view;

        /// <summary>
        /// Component being dragged. It is set by a MouseDown hit test or by addLinePoint. It is
        /// cleared on MouseUp unless a line is in progress, and also when printing or closing.
        /// </summary>
        PlannerPreviewComponent activeComponent;
		
        /// <summary>
        /// Last point of the line being built. While it is non-null, a left click appends a point
        /// and a right click removes this point and ends the line.
        /// </summary>
        LinePointPreviewComponent activeLinePoint;

        private void frm_PlannerViewPrintPreview_Load(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The ref parameter is only read, so reassigning this.view later doesn't change the
        /// caller's variable. It also calls hitTestControls at the origin on the render view image
        /// before any mouse input arrives.
        /// </summary>
        public void init(ref PlannerView view)
        {
            this.view = view;
            view.getRenderViewImage().hitTestControls(0, 0);
        }

        /// <summary>
        /// Draws in a fixed order: the view image, the cross section and the drawing details first,
        /// then line points, labels and images, so later items appear on top. Indices 0, 1 and 2
        /// are the image list entries keyed zoomout.png, zoomin.png and bin_closed.png, so the
        /// image list order must stay in step with these indices.
        /// </summary>
        private void drawPreview(Graphics g)
        {
            view.renderPreviewViewImage(g, ImageListControls.Images[0], ImageListControls.Images[1], null);
            view.renderPreviewCrossSectionImage(g, ImageListControls.Images[0], ImageListControls.Images[1], null);
            view.renderPreviewDrawingDetails(g, ImageListControls.Images[0], ImageListControls.Images[1], null);

            view.renderLinePoints(g, ImageListControls.Images[2]);
            view.renderLabels(g, ImageListControls.Images[2]);
            view.renderImages(g, ImageListControls.Images[0], ImageListControls.Images[1], ImageListControls.Images[2]);

        }

        /// <summary>
        /// Every this.Refresh in the form ends up here and redraws the whole preview.
        /// </summary>
        private void PictureBox1_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
        {
            drawPreview(e.Graphics);
        }

        private void PictureBox1_Click(System.Object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// Sends the click to the control hit test of every component kind and each main panel, not
        /// only to activeComponent. The order is line points, labels, images, then the three
        /// panels.
        /// </summary>
        private void handleComponentControls(int x, int y)
        {
            view.linePointControlsHittest(x, y);
            view.labelControlsHittest(x, y);
            view.imageControlsHittest(x, y);
            view.getRenderViewImage().hitTestControls(x, y);
            view.getCrossSectionImage().hitTestControls(x, y);
            view.getDrawingDetails().hitTestControls(x, y);
        }
        private void PictureBox1_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {

            // Set before the button is checked, so any press marks the document, including a
            // middle click that matches no case.
            modMain.Def.Dirty = true;
            switch (e.Button)
            {
                case MouseButtons.Left:

                    if (activeLinePoint != null)
                    {
                        // A line is in progress, so the click appends a point instead of picking a
                        // component.
                        addLinePoint(e.X, e.Y);
                    }
                    else
                    {
                        // Becomes null when nothing is hit, which also drops any earlier drag
                        // target.
                        activeComponent = view.previewComponentHittest(e.X, e.Y);
                        if (activeComponent != null)
                        {
						  handleComponentControls(e.X,e.Y);
                          // The stored click position is what drag works from on later mouse
                          // moves.
                          activeComponent.setMouseClickPosition(e.X, e.Y);
                        }
                    }
                  break;
                case MouseButtons.Right:

                    if (activeLinePoint != null) {
                        // A right click while building removes the last point and ends the line,
                        // clearing both state fields.
                        view.removeLinePoint(ref activeLinePoint);
                        activeLinePoint = null;
                        activeComponent = null;
                    } else {
                        // Control.MousePosition is in screen coordinates, which this Show overload
                        // expects. The menu's resulting Left and Top are later converted into
                        // picture box positions by the add label and add line handlers.
                        ContextMenuLabel.Show(System.Windows.Forms.Control.MousePosition.X,System.Windows.Forms.Control.MousePosition.Y);
                    }
                    
                    break;
                		
		}
        }

        /// <summary>
        /// Ends a drag on release. While a line is being built, activeComponent stays on the newest
        /// point, so moving the mouse keeps dragging it.
        /// </summary>
        private void PictureBox1_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
			if (activeLinePoint == null){
				activeComponent = null;
			}
        }

        private void PictureBox1_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
		    // Skips dragging, hover updates and the repaint while a print is running.
		    if (modMain.Printing)
            {
                // If currently printing, don't handle Mouse-over
                return;
            }
            // Drag runs before the hover checks, so the highlight reflects the moved component.
            if (activeComponent != null) {
                activeComponent.drag(e.X, e.Y);
            }
            // Each panel's mouse_over flag is recomputed from its own hit test, so several flags
            // can be true together if panels overlap.
            view.previewComponentsMouseOver(e.X, e.Y);
            // Add mouse over detection
            if (view.getRenderViewImage().hitTest(e.X, e.Y)) {
                view.getRenderViewImage().mouse_over = true;
            } else {
                view.getRenderViewImage().mouse_over = false;
            }
            if (view.getCrossSectionImage().hitTest(e.X, e.Y)) {
                view.getCrossSectionImage().mouse_over = true;
            } else {
                view.getCrossSectionImage().mouse_over = false;
            }
            if (view.getDrawingDetails().hitTest(e.X, e.Y)) {
                view.getDrawingDetails().mouse_over = true;
            } else {
                view.getDrawingDetails().mouse_over = false;
            }
            // Refresh the screen to update mouse over

            this.Refresh();
		}

        /// <summary>
        /// Draws one page with the same routine as the screen. HasMorePages is left at false, so
        /// the print job ends after this page.
        /// </summary>
        private void printPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            drawPreview(e.Graphics);
        }

        /// <summary>
        /// Runs the same steps as ToolStripButtonPrint_Click.
        /// </summary>
        private void butPrint_Click(System.Object sender, System.EventArgs e)
        {
            modMain.Printing = true; // Tell app that the view is being printed
            // reset mouse over before printing
            view.getRenderViewImage().mouse_over = false;
            view.getCrossSectionImage().mouse_over = false;
            view.getDrawingDetails().mouse_over = false;
            activeComponent = null;
            
            this.Refresh();

            System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
            pd.PrintController = new StandardPrintController();
            pd.DefaultPageSettings.Margins = new Margins(25, 25, 25, 25);
            System.Windows.Forms.PrintDialog printDialog = new System.Windows.Forms.PrintDialog();
            printDialog.Document = pd;
            if ((printDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK))
            {

                Application.DoEvents();

                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    pd.DefaultPageSettings.Landscape = true;
                    pd.PrintPage += printPage;
                    pd.Print();
                }
                catch (Exception)
                {
                }
                finally
                {
                    pd.PrintPage -= printPage;
                    this.Cursor = Cursors.Default;
                }
            }
            modMain.Printing = false; // Printing complete
        }

		/// <summary>
		/// Each detail handler sends all five values, not only the one that changed, so the view
		/// always gets a full set. Refresh runs even when view is null.
		/// </summary>
		private void TextBoxTitle_TextChanged(System.Object sender, System.EventArgs e)
		{
			if (view != null) {
				view.setDrawingDetails( TextBoxTitle.Text, TextBoxDescription.Text, TextBoxCompany.Text, TextBoxAuthor.Text, DateTimePicker1.Value);
			}
			this.Refresh();
		}

		/// <summary>
		/// Same as the title handler, triggered by author edits.
		/// </summary>
		private void TextBoxAuthor_TextChanged(System.Object sender, System.EventArgs e)
		{
			if (view != null) {
				view.setDrawingDetails( TextBoxTitle.Text, TextBoxDescription.Text, TextBoxCompany.Text, TextBoxAuthor.Text, DateTimePicker1.Value);
			}
			this.Refresh();
		}

		/// <summary>
		/// Same as the title handler, triggered by company edits.
		/// </summary>
		private void TextBoxCompany_TextChanged(System.Object sender, System.EventArgs e)
		{
			if (view != null) {
				view.setDrawingDetails( TextBoxTitle.Text, TextBoxDescription.Text, TextBoxCompany.Text, TextBoxAuthor.Text, DateTimePicker1.Value);
			}
			this.Refresh();
		}

		/// <summary>
		/// Same as the title handler, triggered by description edits.
		/// </summary>
		private void TextBoxDescription_TextChanged(System.Object sender, System.EventArgs e)
		{
			if (view != null) {
				view.setDrawingDetails( TextBoxTitle.Text, TextBoxDescription.Text, TextBoxCompany.Text, TextBoxAuthor.Text, DateTimePicker1.Value);
			}
			this.Refresh();
		}

		/// <summary>
		/// Same as the title handler, triggered by a date change.
		/// </summary>
		private void DateTimePicker1_ValueChanged(System.Object sender, System.EventArgs e)
		{
			if (view != null) {
				view.setDrawingDetails( TextBoxTitle.Text, TextBoxDescription.Text, TextBoxCompany.Text, TextBoxAuthor.Text, DateTimePicker1.Value);
			}
			this.Refresh();
		}

		/// <summary>
		/// InputBox is shown modally, and its Value is used however the dialog was closed.
		/// </summary>
		private void AddLabelToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			InputBox inputBox = new InputBox("New Label", "Please enter label text");
			inputBox.ShowDialog();
			// Converts the menu's screen position by subtracting the form's and the picture box's
			// Left and Top. For example, a menu at (500,300) with the form at (0,0) and the
			// picture box at (83,28) gives (417,272). checked makes an overflow throw
			// OverflowException.
			view.addLabel(inputBox.Value, checked(new System.Drawing.Point(ContextMenuLabel.Left - PictureBox1.Left - Left, ContextMenuLabel.Top - PictureBox1.Top - Top)));
			this.Refresh();
		}

		private void ButtonCancel_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Does the same as AddImageToolStripMenuItem_Click.
		/// </summary>
		private void ButtonAddLogo_Click(System.Object sender, System.EventArgs e)
		{
			if (OpenFileDialogLogo.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
			string filepath = OpenFileDialogLogo.FileName;
			view.addImage(filepath, new System.Drawing.Point(0,0), new Vec2(1,1));
			this.Refresh();
		}

		/// <summary>
		/// Returns without change if the dialog is cancelled. Otherwise the chosen file is added at
		/// the origin with Vec2(1,1), wherever the menu was opened.
		/// </summary>
		private void AddImageToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			if (OpenFileDialogLogo.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
			string filepath = OpenFileDialogLogo.FileName;
			view.addImage(filepath, new System.Drawing.Point(0,0), new Vec2(1,1));
			this.Refresh();
		}

		private void ToolStripButtonClose_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Sets the flag so MouseMove ignores input, then clears hover flags and the drag target
		/// and repaints, so no hover highlight is left on screen while printing.
		/// </summary>
		private void ToolStripButtonPrint_Click(System.Object sender, System.EventArgs e)
		{
			modMain.Printing = true; // Tell app that the view is being printed
			// reset mouse over before printing
			view.getRenderViewImage().mouse_over = false;
			view.getCrossSectionImage().mouse_over = false;
			view.getDrawingDetails().mouse_over = false;
			activeComponent = null;
			
			this.Refresh();

			System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
			// StandardPrintController prints without showing a progress dialog.
			pd.PrintController = new StandardPrintController();
			// Margins are in hundredths of an inch, so each side is a quarter inch.
			pd.DefaultPageSettings.Margins = new Margins(25, 25, 25, 25);
			System.Windows.Forms.PrintDialog printDialog = new System.Windows.Forms.PrintDialog();
			printDialog.Document = pd;
			if ((printDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK))
			{

				// Processes pending window messages, such as the repaint after the dialog closes,
				// before Print blocks the thread.
				Application.DoEvents();

				try
				{
					this.Cursor = Cursors.WaitCursor;
					// Set after the dialog closes, so the page is always landscape whatever
					// orientation the user picked.
					pd.DefaultPageSettings.Landscape = true;
					pd.PrintPage += printPage;
					// Exceptions from printing are swallowed. The finally block still detaches
					// printPage, so a later print doesn't attach it twice, and it restores the
					// cursor.
					pd.Print();
				}
				catch (Exception)
				{
				}
				finally
				{
					pd.PrintPage -= printPage;
					this.Cursor = Cursors.Default;
				}
			}
			// Runs after OK or Cancel, so mouse hover works again either way.
			modMain.Printing = false; // Printing complete
		}

		/// <summary>
		/// The view belongs to the caller, so hover flags left set here would stay on its objects
		/// after the form closes. activeLinePoint isn't cleared.
		/// </summary>
		private void frm_PlannerViewPrintPreview_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// reset mouse over before closing
			view.getRenderViewImage().mouse_over = false;
			view.getCrossSectionImage().mouse_over = false;
			view.getDrawingDetails().mouse_over = false;
			activeComponent = null;
		}

	/// <summary>
	/// Passes the current activeLinePoint and the new point to the view and keeps the point it
	/// returns as both the line point and the drag target. MouseUp therefore leaves it active and
	/// the next left click appends to it.
	/// </summary>
	private void addLinePoint(int x, int y){
		activeLinePoint = view.addLinePoint( activeLinePoint, new System.Drawing.Point(x,y) );
        activeComponent = activeLinePoint;
        this.Refresh();
	}
		/// <summary>
		/// The context menu opens only when no line is active, so this always starts with
		/// activeLinePoint null. It uses the same screen to picture box conversion as the add label
		/// handler, with overflow checking.
		/// </summary>
		private void AddLineToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			checked
			{
				addLinePoint(ContextMenuLabel.Left - PictureBox1.Left - Left, ContextMenuLabel.Top - PictureBox1.Top - Top);
			}
		}
    }
}
