/*
 * Lets the user choose a finish for one colour type: a texture together with a palette colour,
 * gloss or reflection, rotation and tile settings. The result is returned through Finish, with OK
 * set. The constructor stores the incoming finish, chooses between the gloss combo and the reflect
 * checkbox, and then checks one of the two radio buttons. That radio's handler fills cboTexture
 * from Textures.dat or from image folders, and restores the stored choices through SetSelection
 * and SetOptions; SetupLayout then sizes the form to the item count. At Load the 36-colour palette
 * is read from disk and is afterwards painted and hit-tested as a DPI-scaled 9-wide grid of
 * swatches drawn straight onto fraPalette. Changes to texture, colour or gloss redraw the preview
 * through DrawTexture, and OK checks tile sizes, packs the control states into the new finish and
 * saves any edited palette.
 */
namespace LORDETRA
{
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// Most behaviour runs from control events hooked up by the property setters below; the fields
    /// hold the finish being edited and the palette state that the paint, mouse and button handlers
    /// share.
    /// </summary>
    [DesignerGenerated]
    internal class frm_Colour : Form
    {
        private IContainer components;
        [AccessedThroughProperty("cmdEdit")]
        private Button _cmdEdit;
        [AccessedThroughProperty("cmdCustom")]
        private Button _cmdCustom;
        [AccessedThroughProperty("chkReflect")]
        private CheckBox _chkReflect;
        [AccessedThroughProperty("chkRotated")]
        private CheckBox _chkRotated;
        [AccessedThroughProperty("chkBrickwork")]
        private CheckBox _chkBrickwork;
        [AccessedThroughProperty("chkTile")]
        private CheckBox _chkTile;
        [AccessedThroughProperty("cboSpacingX")]
        private ComboBox _cboSpacingX;
        [AccessedThroughProperty("cboSpacingY")]
        private ComboBox _cboSpacingY;
        [AccessedThroughProperty("cboGloss")]
        private ComboBox _cboGloss;
        [AccessedThroughProperty("cboTexture")]
        private ComboBox _cboTexture;
        [AccessedThroughProperty("lblTexture")]
        private Label _lblTexture;
        [AccessedThroughProperty("lblSpacingX")]
        private Label _lblSpacingX;
        [AccessedThroughProperty("lblSpacingY")]
        private Label _lblSpacingY;
        [AccessedThroughProperty("lblGloss")]
        private Label _lblGloss;
        [AccessedThroughProperty("fraType")]
        private GroupBox _fraType;
        [AccessedThroughProperty("fraFinish")]
        private GroupBox _fraFinish;
        [AccessedThroughProperty("fraTileSize")]
        private GroupBox _fraTileSize;
        [AccessedThroughProperty("pMain")]
        private PictureBox _pMain;
        [AccessedThroughProperty("cmdOK")]
        private Button _cmdOK;
        [AccessedThroughProperty("cmdCancel")]
        private Button _cmdCancel;
        [AccessedThroughProperty("fraPalette")]
        private GroupBox _fraPalette;
        [AccessedThroughProperty("radSystem")]
        private RadioButton _radSystem;
        [AccessedThroughProperty("radImage")]
        private RadioButton _radImage;
        /// <summary>
        /// Set true only by cmdOK_Click after the tile sizes pass CheckDim; it stays false after
        /// Cancel or closing the window, so it tells whether Finish holds confirmed values.
        /// </summary>
        public bool OK;
        /// <summary>
        /// Current colour as an OLE colour integer, the form ColorTranslator reads and writes; -1
        /// goes with gloss value 4, for which the palette is switched off and -1 is stored as the
        /// finish colour.
        /// </summary>
        private int mColour;
        /// <summary>
        /// mFinishOld is the finish the dialog opened with; SetSelection restores it whenever a
        /// radio button rebuilds the texture list, while mFinishNew is only filled in by
        /// cmdOK_Click.
        /// </summary>
        private TFinish mFinishOld;
        private TFinish mFinishNew;
        private LORDETRA.colType mColType;
        private int mDoorStyle;
        /// <summary>
        /// When true, SetOptions forces reflect to rtNONE, which disables the reflect checkbox or
        /// gloss combo whatever texture is chosen.
        /// </summary>
        private bool mDisableTileReflections;
        /// <summary>
        /// True only for colUDOOR; it makes SetOptions and cmdOK_Click use cboGloss rather than
        /// chkReflect.
        /// </summary>
        private bool mShowGlossOptions;
        /// <summary>
        /// Texture entry in effect, copied from cboTexture.SelectedItem; it holds the struct
        /// default, with a null Texture, when nothing is selected.
        /// </summary>
        private TTextureItem CurrentItem;
        private const int MAXCOL = 0x23;
        /// <summary>
        /// Palette colours as OLE integers; every loop covers indices 0 to 0x23 (35), laid out by
        /// PLocX and PLocY as 4 rows of 9 swatches.
        /// </summary>
        private int[] PaletteColours;
        /// <summary>
        /// Index of the highlighted swatch, or -1 after a custom colour is picked; it starts at 0,
        /// so swatch 0 is highlighted on the first paint.
        /// </summary>
        private int ordSelection;
        /// <summary>
        /// Set when a swatch colour is edited; cmdOK_Click then writes the whole palette to
        /// User.kpl, while Cancel discards the edit.
        /// </summary>
        private bool fPaletteChange;
        /// <summary>
        /// Swatch side in pixels and the DPI scale factor, both set by GetPaletteSizes at Load;
        /// until then SF is 0 and every swatch position works out to 0.
        /// </summary>
        private int PW;
        private float SF;
        /// <summary>
        /// Gloss choices keyed by reflect type and bound to cboGloss; only SetupInterface fills it,
        /// in gloss mode, so for other types it stays empty, and SetSelection tests that.
        /// </summary>
        private Dictionary<CStyleManager.reflectType, string> glossList;

        /// <summary>
        /// Disposes the designer container only on an explicit Dispose call, then lets Form release
        /// its controls.
        /// </summary>
        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Each event-bearing control property works the same way: the setter detaches the handler
        /// from the old control and attaches it to the new one. The assignments in
        /// InitializeComponent are therefore what connect the events, and replacing a control
        /// carries its handler over.
        /// </summary>
        public virtual Button cmdEdit
        {
            get
            {
                return this._cmdEdit;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (this._cmdEdit != null)
                {
                    this._cmdEdit.Click -= new EventHandler(this.cmdEdit_Click);
                }
                this._cmdEdit = value;
                if (this._cmdEdit != null)
                {
                    this._cmdEdit.Click += new EventHandler(this.cmdEdit_Click);
                }
            }
        }

        public virtual Button cmdCustom
        {
            get
            {
                return this._cmdCustom;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (this._cmdCustom != null)
                {
                    this._cmdCustom.Click -= new EventHandler(this.cmdCustom_Click);
                }
                this._cmdCustom = value;
                if (this._cmdCustom != null)
                {
                    this._cmdCustom.Click += new EventHandler(this.cmdCustom_Click);
                }
            }
        }

        /// <summary>
        /// No handler is attached; the checkbox state is only read when OK is pressed.
        /// </summary>
        public virtual CheckBox chkReflect
        {
            get
            {
                return this._chkReflect;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._chkReflect = value;
            }
        }

        public virtual CheckBox chkRotated
        {
            get
            {
                return this._chkRotated;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._chkRotated = value;
            }
        }

        public virtual CheckBox chkBrickwork
        {
            get
            {
                return this._chkBrickwork;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._chkBrickwork = value;
            }
        }

        /// <summary>
        /// Because CheckedChanged is hooked here, any code that changes Checked, including
        /// SetOptions, also updates fraTileSize.Enabled.
        /// </summary>
        public virtual CheckBox chkTile
        {
            get
            {
                return this._chkTile;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (this._chkTile != null)
                {
                    this._chkTile.CheckedChanged -= new EventHandler(this.chkTile_CheckedChanged);
                }
                this._chkTile = value;
                if (this._chkTile != null)
                {
                    this._chkTile.CheckedChanged += new EventHandler(this.chkTile_CheckedChanged);
                }
            }
        }

        public virtual ComboBox cboSpacingX
        {
            get
            {
                return this._cboSpacingX;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._cboSpacingX = value;
            }
        }

        public virtual ComboBox cboSpacingY
        {
            get
            {
                return this._cboSpacingY;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._cboSpacingY = value;
            }
        }

        public virtual ComboBox cboGloss
        {
            get
            {
                return this._cboGloss;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (this._cboGloss != null)
                {
                    this._cboGloss.SelectedIndexChanged -= new EventHandler(this.cboGloss_SelectedIndexChanged);
                }
                this._cboGloss = value;
                if (this._cboGloss != null)
                {
                    this._cboGloss.SelectedIndexChanged += new EventHandler(this.cboGloss_SelectedIndexChanged);
                }
            }
        }

        /// <summary>
        /// SelectionChangeCommitted is raised only for a choice the user makes, not when
        /// SelectedIndex is set in code. So the selection made by SetSelection does not run
        /// SetCurrentOptions and overwrite the options restored from the stored finish.
        /// </summary>
        public virtual ComboBox cboTexture
        {
            get
            {
                return this._cboTexture;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (this._cboTexture != null)
                {
                    this._cboTexture.SelectionChangeCommitted -= new EventHandler(this.cboTexture_SelectionChangeCommitted);
                }
                this._cboTexture = value;
                if (this._cboTexture != null)
                {
                    this._cboTexture.SelectionChangeCommitted += new EventHandler(this.cboTexture_SelectionChangeCommitted);
                }
            }
        }

        public virtual Label lblTexture
        {
            get
            {
                return this._lblTexture;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._lblTexture = value;
            }
        }

        public virtual Label lblSpacingX
        {
            get
            {
                return this._lblSpacingX;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._lblSpacingX = value;
            }
        }

        public virtual Label lblSpacingY
        {
            get
            {
                return this._lblSpacingY;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._lblSpacingY = value;
            }
        }

        public virtual Label lblGloss
        {
            get
            {
                return this._lblGloss;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._lblGloss = value;
            }
        }

        public virtual GroupBox fraType
        {
            get
            {
                return this._fraType;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._fraType = value;
            }
        }

        public virtual GroupBox fraFinish
        {
            get
            {
                return this._fraFinish;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._fraFinish = value;
            }
        }

        public virtual GroupBox fraTileSize
        {
            get
            {
                return this._fraTileSize;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._fraTileSize = value;
            }
        }

        /// <summary>
        /// Both hover handlers resize the preview, and SetupLayout brings pMain to the front so the
        /// enlarged picture covers neighbouring controls.
        /// </summary>
        public virtual PictureBox pMain
        {
            get
            {
                return this._pMain;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (this._pMain != null)
                {
                    this._pMain.MouseEnter -= new EventHandler(this.pMain_MouseEnter);
                    this._pMain.MouseLeave -= new EventHandler(this.pMain_MouseLeave);
                }
                this._pMain = value;
                if (this._pMain != null)
                {
                    this._pMain.MouseEnter += new EventHandler(this.pMain_MouseEnter);
                    this._pMain.MouseLeave += new EventHandler(this.pMain_MouseLeave);
                }
            }
        }

        public virtual Button cmdOK
        {
            get
            {
                return this._cmdOK;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (this._cmdOK != null)
                {
                    this._cmdOK.Click -= new EventHandler(this.cmdOK_Click);
                }
                this._cmdOK = value;
                if (this._cmdOK != null)
                {
                    this._cmdOK.Click += new EventHandler(this.cmdOK_Click);
                }
            }
        }

        public virtual Button cmdCancel
        {
            get
            {
                return this._cmdCancel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (this._cmdCancel != null)
                {
                    this._cmdCancel.Click -= new EventHandler(this.cmdCancel_Click);
                }
                this._cmdCancel = value;
                if (this._cmdCancel != null)
                {
                    this._cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
                }
            }
        }

        /// <summary>
        /// The frame holds no swatch controls; its Paint and MouseDown handlers draw and hit-test
        /// the swatch grid directly on the frame's surface.
        /// </summary>
        public virtual GroupBox fraPalette
        {
            get
            {
                return this._fraPalette;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (this._fraPalette != null)
                {
                    this._fraPalette.Paint -= new PaintEventHandler(this.fraPalette_Paint);
                    this._fraPalette.MouseDown -= new MouseEventHandler(this.fraPalette_MouseDown);
                }
                this._fraPalette = value;
                if (this._fraPalette != null)
                {
                    this._fraPalette.Paint += new PaintEventHandler(this.fraPalette_Paint);
                    this._fraPalette.MouseDown += new MouseEventHandler(this.fraPalette_MouseDown);
                }
            }
        }

        /// <summary>
        /// Setting Checked on either radio button in SetupOptions runs its handler from inside the
        /// constructor, which is how the texture list is first built.
        /// </summary>
        public virtual RadioButton radSystem
        {
            get
            {
                return this._radSystem;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (this._radSystem != null)
                {
                    this._radSystem.CheckedChanged -= new EventHandler(this.radSystem_CheckedChanged);
                }
                this._radSystem = value;
                if (this._radSystem != null)
                {
                    this._radSystem.CheckedChanged += new EventHandler(this.radSystem_CheckedChanged);
                }
            }
        }

        public virtual RadioButton radImage
        {
            get
            {
                return this._radImage;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (this._radImage != null)
                {
                    this._radImage.CheckedChanged -= new EventHandler(this.radImage_CheckedChanged);
                }
                this._radImage = value;
                if (this._radImage != null)
                {
                    this._radImage.CheckedChanged += new EventHandler(this.radImage_CheckedChanged);
                }
            }
        }

        /// <summary>
        /// Designer layout. fraFinish and fraTileSize start hidden and cmdEdit disabled;
        /// SetupLayout shows the frames, and a swatch click enables cmdEdit. SetupInterface and
        /// SetupLayout later move several of the positions set here.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.cmdEdit = new Button();
            this.cmdCustom = new Button();
            this.fraFinish = new GroupBox();
            this.chkReflect = new CheckBox();
            this.chkRotated = new CheckBox();
            this.cboTexture = new ComboBox();
            this.cboGloss = new ComboBox();
            this.lblTexture = new Label();
            this.lblGloss = new Label();
            this.chkTile = new CheckBox();
            this.fraTileSize = new GroupBox();
            this.cboSpacingX = new ComboBox();
            this.cboSpacingY = new ComboBox();
            this.lblSpacingX = new Label();
            this.lblSpacingY = new Label();
            this.chkBrickwork = new CheckBox();
            this.pMain = new PictureBox();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.fraType = new GroupBox();
            this.radSystem = new RadioButton();
            this.radImage = new RadioButton();
            this.fraPalette = new GroupBox();
            this.fraFinish.SuspendLayout();
            this.fraTileSize.SuspendLayout();
            ((ISupportInitialize)this.pMain).BeginInit();
            this.fraType.SuspendLayout();
            this.fraPalette.SuspendLayout();
            base.SuspendLayout();
            this.cmdEdit.Cursor = Cursors.Default;
            this.cmdEdit.Enabled = false;
            this.cmdEdit.Location = new Point(0xb1, 0x9f);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.RightToLeft = RightToLeft.No;
            this.cmdEdit.Size = new Size(0x74, 0x19);
            this.cmdEdit.TabIndex = 1;
            this.cmdEdit.Text = "&Edit Palette Colour...";
            this.cmdEdit.UseVisualStyleBackColor = true;
            this.cmdCustom.Cursor = Cursors.Default;
            this.cmdCustom.Location = new Point(12, 0x9f);
            this.cmdCustom.Name = "cmdCustom";
            this.cmdCustom.RightToLeft = RightToLeft.No;
            this.cmdCustom.Size = new Size(0x4d, 0x19);
            this.cmdCustom.TabIndex = 0;
            this.cmdCustom.Text = "&Custom...";
            this.cmdCustom.UseVisualStyleBackColor = true;
            this.fraFinish.BackColor = SystemColors.Control;
            this.fraFinish.Controls.Add(this.chkReflect);
            this.fraFinish.Controls.Add(this.chkRotated);
            this.fraFinish.Controls.Add(this.cboTexture);
            this.fraFinish.Controls.Add(this.cboGloss);
            this.fraFinish.Controls.Add(this.lblTexture);
            this.fraFinish.Controls.Add(this.lblGloss);
            this.fraFinish.Controls.Add(this.chkTile);
            this.fraFinish.ForeColor = SystemColors.ControlText;
            this.fraFinish.Location = new Point(100, 0x109);
            this.fraFinish.Name = "fraFinish";
            this.fraFinish.RightToLeft = RightToLeft.No;
            this.fraFinish.Size = new Size(0xd5, 130);
            this.fraFinish.TabIndex = 0;
            this.fraFinish.TabStop = false;
            this.fraFinish.Text = "Finish";
            this.fraFinish.Visible = false;
            this.chkReflect.AutoSize = true;
            this.chkReflect.BackColor = SystemColors.Control;
            this.chkReflect.Cursor = Cursors.Default;
            this.chkReflect.ForeColor = SystemColors.ControlText;
            this.chkReflect.Location = new Point(12, 0x3e);
            this.chkReflect.Name = "chkReflect";
            this.chkReflect.RightToLeft = RightToLeft.No;
            this.chkReflect.Size = new Size(0x6d, 0x11);
            this.chkReflect.TabIndex = 0;
            this.chkReflect.Text = "Show Reflections";
            this.chkReflect.UseVisualStyleBackColor = false;
            this.chkRotated.AutoSize = true;
            this.chkRotated.BackColor = SystemColors.Control;
            this.chkRotated.Cursor = Cursors.Default;
            this.chkRotated.ForeColor = SystemColors.ControlText;
            this.chkRotated.Location = new Point(0x80, 0x69);
            this.chkRotated.Name = "chkRotated";
            this.chkRotated.RightToLeft = RightToLeft.No;
            this.chkRotated.Size = new Size(0x49, 0x11);
            this.chkRotated.TabIndex = 1;
            this.chkRotated.Text = "Horizontal";
            this.chkRotated.UseVisualStyleBackColor = false;
            this.cboTexture.BackColor = SystemColors.Window;
            this.cboTexture.Cursor = Cursors.Default;
            this.cboTexture.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboTexture.ForeColor = SystemColors.WindowText;
            this.cboTexture.Location = new Point(12, 0x20);
            this.cboTexture.Name = "cboTexture";
            this.cboTexture.RightToLeft = RightToLeft.No;
            this.cboTexture.Size = new Size(190, 0x15);
            this.cboTexture.Sorted = true;
            this.cboTexture.TabIndex = 2;
            this.cboGloss.BackColor = SystemColors.Window;
            this.cboGloss.Cursor = Cursors.Default;
            this.cboGloss.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboGloss.ForeColor = SystemColors.WindowText;
            this.cboGloss.Location = new Point(12, 0x4e);
            this.cboGloss.Name = "cboGloss";
            this.cboGloss.RightToLeft = RightToLeft.No;
            this.cboGloss.Size = new Size(190, 0x15);
            this.cboGloss.TabIndex = 3;
            this.lblTexture.AutoSize = true;
            this.lblTexture.Location = new Point(12, 0x10);
            this.lblTexture.Name = "lblTexture";
            this.lblTexture.Size = new Size(0x2b, 13);
            this.lblTexture.TabIndex = 4;
            this.lblTexture.Text = "Texture";
            this.lblGloss.AutoSize = true;
            this.lblGloss.Location = new Point(12, 0x3e);
            this.lblGloss.Name = "lblGloss";
            this.lblGloss.Size = new Size(0x21, 13);
            this.lblGloss.TabIndex = 5;
            this.lblGloss.Text = "Gloss";
            this.chkTile.AutoSize = true;
            this.chkTile.BackColor = SystemColors.Control;
            this.chkTile.Cursor = Cursors.Default;
            this.chkTile.ForeColor = SystemColors.ControlText;
            this.chkTile.Location = new Point(12, 0x69);
            this.chkTile.Name = "chkTile";
            this.chkTile.RightToLeft = RightToLeft.No;
            this.chkTile.Size = new Size(70, 0x11);
            this.chkTile.TabIndex = 6;
            this.chkTile.Text = "Tile finish";
            this.chkTile.UseVisualStyleBackColor = false;
            this.fraTileSize.BackColor = SystemColors.Control;
            this.fraTileSize.Controls.Add(this.cboSpacingX);
            this.fraTileSize.Controls.Add(this.cboSpacingY);
            this.fraTileSize.Controls.Add(this.lblSpacingX);
            this.fraTileSize.Controls.Add(this.lblSpacingY);
            this.fraTileSize.Controls.Add(this.chkBrickwork);
            this.fraTileSize.ForeColor = SystemColors.ControlText;
            this.fraTileSize.Location = new Point(100, 0x191);
            this.fraTileSize.Name = "fraTileSize";
            this.fraTileSize.RightToLeft = RightToLeft.No;
            this.fraTileSize.Size = new Size(0xd5, 0x55);
            this.fraTileSize.TabIndex = 1;
            this.fraTileSize.TabStop = false;
            this.fraTileSize.Text = "Tile Options";
            this.fraTileSize.Visible = false;
            this.cboSpacingX.Location = new Point(12, 0x20);
            this.cboSpacingX.Name = "cboSpacingX";
            this.cboSpacingX.Size = new Size(0x59, 0x15);
            this.cboSpacingX.TabIndex = 0;
            this.cboSpacingY.Location = new Point(0x71, 0x20);
            this.cboSpacingY.Name = "cboSpacingY";
            this.cboSpacingY.Size = new Size(0x59, 0x15);
            this.cboSpacingY.TabIndex = 1;
            this.lblSpacingX.AutoSize = true;
            this.lblSpacingX.Location = new Point(12, 0x10);
            this.lblSpacingX.Name = "lblSpacingX";
            this.lblSpacingX.Size = new Size(0x37, 13);
            this.lblSpacingX.TabIndex = 2;
            this.lblSpacingX.Text = "Tile Width";
            this.lblSpacingY.AutoSize = true;
            this.lblSpacingY.Location = new Point(0x71, 0x10);
            this.lblSpacingY.Name = "lblSpacingY";
            this.lblSpacingY.Size = new Size(0x38, 13);
            this.lblSpacingY.TabIndex = 3;
            this.lblSpacingY.Text = "Tile Depth";
            this.chkBrickwork.AutoSize = true;
            this.chkBrickwork.BackColor = SystemColors.Control;
            this.chkBrickwork.Cursor = Cursors.Default;
            this.chkBrickwork.ForeColor = SystemColors.ControlText;
            this.chkBrickwork.Location = new Point(12, 0x3a);
            this.chkBrickwork.Name = "chkBrickwork";
            this.chkBrickwork.RightToLeft = RightToLeft.No;
            this.chkBrickwork.Size = new Size(0x65, 0x11);
            this.chkBrickwork.TabIndex = 4;
            this.chkBrickwork.Text = "Brickwork Tiling";
            this.chkBrickwork.UseVisualStyleBackColor = false;
            this.pMain.AccessibleRole = AccessibleRole.None;
            this.pMain.BackColor = SystemColors.Control;
            this.pMain.Cursor = Cursors.Default;
            this.pMain.ForeColor = SystemColors.ControlText;
            this.pMain.Location = new Point(20, 0x110);
            this.pMain.Name = "pMain";
            this.pMain.RightToLeft = RightToLeft.No;
            this.pMain.Size = new Size(0x40, 0x40);
            this.pMain.TabIndex = 3;
            this.pMain.TabStop = false;
            this.cmdOK.Cursor = Cursors.Default;
            this.cmdOK.Location = new Point(0xa1, 0x1ed);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.RightToLeft = RightToLeft.No;
            this.cmdOK.Size = new Size(0x49, 0x19);
            this.cmdOK.TabIndex = 4;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdCancel.Cursor = Cursors.Default;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(240, 0x1ed);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = RightToLeft.No;
            this.cmdCancel.Size = new Size(0x49, 0x19);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.fraType.BackColor = SystemColors.Control;
            this.fraType.Controls.Add(this.radSystem);
            this.fraType.Controls.Add(this.radImage);
            this.fraType.ForeColor = SystemColors.ControlText;
            this.fraType.Location = new Point(8, 4);
            this.fraType.Name = "fraType";
            this.fraType.RightToLeft = RightToLeft.No;
            this.fraType.Size = new Size(0x131, 50);
            this.fraType.TabIndex = 2;
            this.fraType.TabStop = false;
            this.fraType.Text = "Finish Type";
            this.radSystem.AutoSize = true;
            this.radSystem.Location = new Point(12, 0x10);
            this.radSystem.Name = "radSystem";
            this.radSystem.Size = new Size(0x5b, 0x11);
            this.radSystem.TabIndex = 0;
            this.radSystem.Text = "In-built texture";
            this.radImage.AutoSize = true;
            this.radImage.Location = new Point(0x74, 0x10);
            this.radImage.Name = "radImage";
            this.radImage.Size = new Size(0x59, 0x11);
            this.radImage.TabIndex = 1;
            this.radImage.Text = "Image texture";
            this.fraPalette.BackColor = Color.Transparent;
            this.fraPalette.Controls.Add(this.cmdCustom);
            this.fraPalette.Controls.Add(this.cmdEdit);
            this.fraPalette.ForeColor = SystemColors.ControlText;
            this.fraPalette.Location = new Point(8, 0x40);
            this.fraPalette.Name = "fraPalette";
            this.fraPalette.RightToLeft = RightToLeft.No;
            this.fraPalette.Size = new Size(0x131, 0xc3);
            this.fraPalette.TabIndex = 6;
            this.fraPalette.TabStop = false;
            this.fraPalette.Text = "Colour palette";
            base.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Control;
            base.CancelButton = this.cmdCancel;
            base.ClientSize = new Size(0x141, 0x210);
            base.Controls.Add(this.fraFinish);
            base.Controls.Add(this.fraTileSize);
            base.Controls.Add(this.fraType);
            base.Controls.Add(this.pMain);
            base.Controls.Add(this.cmdOK);
            base.Controls.Add(this.cmdCancel);
            base.Controls.Add(this.fraPalette);
            base.Cursor = Cursors.Default;
            this.DoubleBuffered = true;
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Location = new Point(0xcc, 140);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frm_Colour";
            base.RightToLeft = RightToLeft.No;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Choose Finish";
            this.fraFinish.ResumeLayout(false);
            this.fraFinish.PerformLayout();
            this.fraTileSize.ResumeLayout(false);
            this.fraTileSize.PerformLayout();
            ((ISupportInitialize)this.pMain).EndInit();
            this.fraType.ResumeLayout(false);
            this.fraType.PerformLayout();
            this.fraPalette.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Gloss value 4 switches the palette off and marks the colour as -1; any other value
        /// switches it back on and, if the colour was -1, falls back to white (OLE 0xFFFFFF) so the
        /// preview has a real colour.
        /// </summary>
        private void cboGloss_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Conversions.ToShort(this.cboGloss.SelectedValue) == 4)
            {
                this.fraPalette.Enabled = false;
                this.mColour = -1;
            }
            else
            {
                this.fraPalette.Enabled = true;
                if (this.mColour == -1)
                {
                    this.mColour = 0xffffff;
                }
            }
            this.DrawTexture();
        }

        /// <summary>
        /// A user pick replaces the tile, reflect, rotate and brick controls with the new texture's
        /// own defaults before the preview is redrawn.
        /// </summary>
        private void cboTexture_SelectionChangeCommitted(object Sender, EventArgs e)
        {
            this.SetCurrentOptions();
            this.DrawTexture();
        }

        /// <summary>
        /// The tile size frame is usable only while tiling is ticked.
        /// </summary>
        private void chkTile_CheckedChanged(object sender, EventArgs e)
        {
            this.fraTileSize.Enabled = this.chkTile.Checked;
        }

        private void cmdCancel_Click(object Sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Picks a colour outside the palette. The swatch highlight is cleared first, and the old
        /// swatch's area is repainted without its bevel, because the new colour no longer matches
        /// any swatch.
        /// </summary>
        private void cmdCustom_Click(object Sender, EventArgs e)
        {
            int ordSelection = this.ordSelection;
            this.ordSelection = -1;
            this.fraPalette.Invalidate(this.PRect(ordSelection));
            this.cmdEdit.Enabled = false;
            using (frmColorPicker picker = new frmColorPicker())
            {
                picker.Color = this.mColour;
                picker.ShowDialog();
                Application.DoEvents();
                // The picker's colour is read whether or not it was confirmed; only a value that
                // differs from the current colour changes mColour and redraws.
                int colour = picker.Color;
                if (this.mColour != colour)
                {
                    this.mColour = colour;
                    this.DrawTexture();
                }
            }
        }

        /// <summary>
        /// Replaces the selected swatch's colour. cmdEdit is enabled only by a swatch click and
        /// disabled again by cmdCustom, so ordSelection lies in 0 to 35 here.
        /// </summary>
        private void cmdEdit_Click(object Sender, EventArgs e)
        {
            using (frmColorPicker picker = new frmColorPicker())
            {
                picker.Color = this.PaletteColours[this.ordSelection];
                picker.ShowDialog();
                Application.DoEvents();
                int color = picker.Color;
                if (this.PaletteColours[this.ordSelection] != color)
                {
                    // Updates the stored palette, repaints just that swatch, makes the new colour
                    // current, and flags the palette for saving on OK.
                    this.PaletteColours[this.ordSelection] = color;
                    this.fraPalette.Invalidate(this.PRect(this.ordSelection));
                    this.mColour = color;
                    this.DrawTexture();
                    this.fPaletteChange = true;
                }
            }
        }

        /// <summary>
        /// Builds mFinishNew from the current controls, then saves the palette if it changed, sets
        /// OK and closes. A failed tile size check returns early, leaving the form open with OK
        /// still false.
        /// </summary>
        private void cmdOK_Click(object Sender, EventArgs e)
        {
            this.mFinishNew.Texture = this.CurrentItem.Texture;
            if (this.radSystem.Checked)
            {
                this.mFinishNew.Colour = this.mColour;
            }
            else
            {
                // Image textures are always stored with white as their colour, whatever swatch was
                // last chosen.
                this.mFinishNew.Colour = ColorTranslator.ToOle(Color.White);
            }
            int newValue = 0;
            int num2 = 0;
            // The "(None)" entry built from Textures.dat has an empty texture, so it never stores
            // tile spacing, even if tiling is ticked.
            if (Operators.CompareString(this.mFinishNew.Texture, "", true) == 0)
            {
                this.mFinishNew.SpacingX = 0;
                this.mFinishNew.SpacingY = 0;
            }
            else if (this.chkTile.Checked)
            {
                // A true result from CheckDim ends the handler at once, so the second size and all
                // the later steps are skipped.
                if (modInput.CheckDim(this.cboSpacingX, 50, 0x2710, 3f, 36f, "Tile Size", ref newValue))
                {
                    return;
                }
                if (modInput.CheckDim(this.cboSpacingY, 50, 0x2710, 3f, 36f, "Tile Size", ref num2))
                {
                    return;
                }
                // Built-in textures store twice the size shown, matching the halving in
                // SetOptions: a typed width of 200 is saved as 400, and 400 is shown as 200 when
                // the dialog reopens.
                if (this.radSystem.Checked)
                {
                    newValue *= 2;
                    num2 *= 2;
                }
                this.mFinishNew.SpacingX = (short)newValue;
                this.mFinishNew.SpacingY = (short)num2;
            }
            else
            {
                this.mFinishNew.SpacingX = 0;
                this.mFinishNew.SpacingY = 0;
            }
            // Gloss mode stores 0 when the combo is disabled, 2 with colour -1 for value 4, and
            // otherwise the selected reflect type itself; this -1 is what makes SetOptions
            // reselect rtMIRROR later.
            if (this.mShowGlossOptions)
            {
                if (!this.cboGloss.Enabled)
                {
                    this.mFinishNew.Reflects = 0;
                }
                else if (Conversions.ToShort(this.cboGloss.SelectedValue) == 4)
                {
                    this.mFinishNew.Reflects = 2;
                    this.mFinishNew.Colour = -1;
                }
                else
                {
                    this.mFinishNew.Reflects = Conversions.ToShort(this.cboGloss.SelectedValue);
                }
            }
            else if (!this.chkReflect.Enabled)
            {
                this.mFinishNew.Reflects = 0;
            }
            else if (!this.chkReflect.Checked)
            {
                this.mFinishNew.Reflects = 1;
            }
            else
            {
                this.mFinishNew.Reflects = 2;
            }
            // Rotation follows the same 0, 1, 2 scheme: 0 when unavailable, 2 when Horizontal is
            // ticked, and 1 otherwise.
            if (!this.chkRotated.Enabled)
            {
                this.mFinishNew.Rotated = 0;
            }
            else if (this.chkRotated.Checked)
            {
                this.mFinishNew.Rotated = 2;
            }
            else
            {
                this.mFinishNew.Rotated = 1;
            }
            // Brickwork is stored as on (2) only if tiling is also ticked; a ticked brickwork box
            // without tiling stores 1.
            if (!this.chkBrickwork.Enabled)
            {
                this.mFinishNew.BrickTile = 0;
            }
            else if (this.chkBrickwork.Checked && this.chkTile.Checked)
            {
                this.mFinishNew.BrickTile = 2;
            }
            else
            {
                this.mFinishNew.BrickTile = 1;
            }
            if (this.fPaletteChange)
            {
                this.SaveFile();
            }
            this.OK = true;
            this.Close();
        }

        /// <summary>
        /// Fills all 36 swatch squares with one reused brush. While the frame is enabled, swatch 0
        /// keeps the brush's initial colour; while disabled, every swatch is drawn at alpha 50, so
        /// on the frame's transparent background the palette looks faded.
        /// </summary>
        private void DrawPalette(Graphics g)
        {
            SolidBrush brush = new SolidBrush(ColorTranslator.FromOle(this.PaletteColours[0]));
            int num2 = 0;
            while (num2 <= 0x23)
            {
                if (this.fraPalette.Enabled)
                {
                    if (num2 > 0)
                    {
                        brush.Color = ColorTranslator.FromOle(this.PaletteColours[num2]);
                    }
                }
                else
                {
                    brush.Color = Color.FromArgb(50, ColorTranslator.FromOle(this.PaletteColours[num2]));
                }
                g.FillRectangle(brush, this.PRect(num2));
                num2++;
            }
            brush.Dispose();
        }

        /// <summary>
        /// In image mode the preview is drawn with -1 in place of mColour, so palette choices do
        /// not affect image textures.
        /// </summary>
        private void DrawTexture()
        {
            if (this.radSystem.Checked)
            {
                modMain.cMan.ApplyPicture(this.mColour, this.CurrentItem.Texture, this.pMain);
            }
            else
            {
                modMain.cMan.ApplyPicture(-1, this.CurrentItem.Texture, this.pMain);
            }
        }

        /// <summary>
        /// Finds the swatch under the click by testing each grid square in turn. For example, at SF
        /// 1 and PW 24, a click at (50, 60) falls in index 10, whose square starts at (44, 52).
        /// </summary>
        private void fraPalette_MouseDown(object sender, MouseEventArgs e)
        {
            int index = 0;
            while (index <= 0x23)
            {
                int x = this.PLocX(index);
                int y = this.PLocY(index);
                // The comparisons are strict, so a click on a square's first pixel row or column,
                // or just past its last, selects nothing.
                if (((e.X > x) & (e.X < (x + this.PW))) && ((e.Y > y) & (e.Y < (y + this.PW))))
                {
                    int ordSelection = this.ordSelection;
                    this.ordSelection = index;
                    this.mColour = this.PaletteColours[this.ordSelection];
                    this.DrawTexture();
                    // Repaints only the old and new swatch squares, so the bevel moves without the
                    // whole frame being redrawn.
                    this.fraPalette.Invalidate(this.GetRegion(ordSelection, index));
                    this.cmdEdit.Enabled = true;
                    break;
                }
                index++;
            }
        }

        /// <summary>
        /// The highlight is drawn only while the palette is enabled, so a disabled palette shows no
        /// selected swatch.
        /// </summary>
        private void fraPalette_Paint(object sender, PaintEventArgs e)
        {
            this.DrawPalette(e.Graphics);
            if (this.fraPalette.Enabled && (this.ordSelection >= 0))
            {
                this.Highlight(e.Graphics, this.ordSelection);
            }
        }

        /// <summary>
        /// Releases the preview bitmap left in pMain when the form closes.
        /// </summary>
        private void frm_Colour_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.pMain.Image != null)
            {
                this.pMain.Image.Dispose();
            }
        }

        /// <summary>
        /// Runs after the constructor has built the texture list, so the palette file and swatch
        /// sizes are ready before the first paint of fraPalette.
        /// </summary>
        private void frm_Colour_Load(object Sender, EventArgs e)
        {
            this.LoadFile();
            this.pMain.BackColor = ColorTranslator.FromOle(this.mColour);
            // Keeps the preview at 64 by 64 pixels when DPI scaling has enlarged it, so the hover
            // doubling starts from a fixed size.
            if (this.pMain.ClientRectangle.Width > 0x40)
            {
                this.pMain.Width = 0x40;
                this.pMain.Height = 0x40;
            }
            // Must run before the palette is painted or clicked, because PLocX, PLocY and PRect
            // all scale by SF.
            this.GetPaletteSizes();
            // Preset sizes from 100 to 500 in steps of 50; the combos are not drop-down-only
            // lists, so other values can be typed and are checked later by CheckDim.
            this.cboSpacingX.Items.Add("100");
            this.cboSpacingX.Items.Add("150");
            this.cboSpacingX.Items.Add("200");
            this.cboSpacingX.Items.Add("250");
            this.cboSpacingX.Items.Add("300");
            this.cboSpacingX.Items.Add("350");
            this.cboSpacingX.Items.Add("400");
            this.cboSpacingX.Items.Add("450");
            this.cboSpacingX.Items.Add("500");
            this.cboSpacingY.Items.Add("100");
            this.cboSpacingY.Items.Add("150");
            this.cboSpacingY.Items.Add("200");
            this.cboSpacingY.Items.Add("250");
            this.cboSpacingY.Items.Add("300");
            this.cboSpacingY.Items.Add("350");
            this.cboSpacingY.Items.Add("400");
            this.cboSpacingY.Items.Add("450");
            this.cboSpacingY.Items.Add("500");
            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(this.chkReflect, "Allows light to reflect off the texture's surface");
            toolTip.SetToolTip(this.chkRotated, "Rotates the texture so that the grain is horizontal");
            toolTip.SetToolTip(this.chkBrickwork, "Allows the finish to be tiled in a brick-like fashion");
        }

        /// <summary>
        /// Forwards every key unchanged to the base Form handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// SF is the current DPI over 96; for example, at 144 DPI SF is 1.5 and each swatch is
        /// round(24 × 1.5) = 36 pixels across.
        /// </summary>
        private void GetPaletteSizes()
        {
            this.SF = this.CurrentAutoScaleDimensions.ToPointF().X / 96f;
            this.PW = (int)Math.Round((double)(24f * this.SF));
        }

        /// <summary>
        /// Region covering the newly selected swatch and, when there was one, the previously
        /// selected swatch, so both are repainted in one invalidation.
        /// </summary>
        private Region GetRegion(int oldIndex, int newIndex)
        {
            Region region = new Region(this.PRect(newIndex));
            if (oldIndex >= 0)
            {
                region.Union(this.PRect(oldIndex));
            }
            return region;
        }

        /// <summary>
        /// Maps a colour type to the image subfolder searched by BuildImageList; any type not
        /// listed returns an empty string, and then no type folder is added.
        /// </summary>
        private string GetTextureFolder(LORDETRA.colType type)
        {
            switch (type)
            {
                case LORDETRA.colType.colBASE:
                case LORDETRA.colType.colUDOOR:
                case LORDETRA.colType.colPLINTH:
                case LORDETRA.colType.colCORNICE:
                    return "Fascias";

                case LORDETRA.colType.colCEILING:
                case LORDETRA.colType.colFLOOR:
                case LORDETRA.colType.colWALL:
                case LORDETRA.colType.colTILE:
                    return "Tiles";

                case LORDETRA.colType.colWORKTOP:
                    return "Worktops";
            }
            return "";
        }

        /// <summary>
        /// Draws a two-pixel raised bevel inside the swatch square. Light lines go on the top and
        /// left and dark lines on the bottom and right, with the inner pair one pixel in; width is
        /// PW - 1, so with PW 24 the edges lie at x to x + 23.
        /// </summary>
        private void Highlight(Graphics g, int newIndex)
        {
            Pen pen = new Pen(SystemColors.ControlLightLight);
            int x = this.PLocX(newIndex);
            int y = this.PLocY(newIndex);
            int width = this.PW - 1;
            g.DrawLine(pen, x, y, x + width, y);
            g.DrawLine(pen, x, y + width, x, y);
            pen.Color = SystemColors.ControlLight;
            g.DrawLine(pen, x + 1, y + 1, (x + width) - 1, y + 1);
            g.DrawLine(pen, x + 1, (y + width) - 1, x + 1, y + 1);
            pen.Color = SystemColors.ControlDarkDark;
            g.DrawLine(pen, x + width, y, x + width, y + width);
            g.DrawLine(pen, x, y + width, x + width, y + width);
            pen.Color = SystemColors.ControlDark;
            g.DrawLine(pen, x + 1, (y + width) - 1, (x + width) - 1, (y + width) - 1);
            g.DrawLine(pen, (x + width) - 1, y + 1, (x + width) - 1, (y + width) - 1);
            pen.Dispose();
        }

        /// <summary>
        /// Reads the user palette when one exists and otherwise the default shipped in the
        /// application folder, one integer per line. Any exception stops the loop, and the
        /// remaining entries keep their current values.
        /// </summary>
        private void LoadFile()
        {
            string path = modMain.Def.StorePath + @"\User.kpl";
            if (!modFunctions.FileExists(path))
            {
                path = modFunctions.AppPath() + @"\Default.kpl";
            }
            using (StreamReader reader = new StreamReader(path))
            {
                try
                {
                    int index = 0;
                    do
                    {
                        this.PaletteColours[index] = Conversions.ToInteger(reader.ReadLine());
                        index++;
                    }
                    while (index <= 0x23);
                }
                catch (Exception exception1)
                {
                    ProjectData.SetProjectError(exception1);
                    ProjectData.ClearProjectError();
                }
            }
        }

        /// <summary>
        /// Column index % 9 spaced 32 units apart from a 12-unit margin, then scaled; for example,
        /// index 10 at SF 1.5 gives round(1.5 × 44) = 66.
        /// </summary>
        private int PLocX(int Index)
        {
            return (int)Math.Round((double)(this.SF * (12 + (0x20 * (Index % 9)))));
        }

        /// <summary>
        /// Row index / 9 (integer division) spaced 32 units apart below a 20-unit margin; for
        /// example, index 10 at SF 1 gives y = 52.
        /// </summary>
        private int PLocY(int Index)
        {
            return (int)Math.Round((double)(this.SF * (20 + (0x20 * (Index / 9)))));
        }

        private System.Drawing.Rectangle PRect(int Index)
        {
            int x = this.PLocX(Index);
            int y = this.PLocY(Index);
            return new System.Drawing.Rectangle(x, y, this.PW, this.PW);
        }

        /// <summary>
        /// Doubles the preview and stretches the image while the pointer is over it; with one
        /// texture or none the preview stays put.
        /// </summary>
        private void pMain_MouseEnter(object Sender, EventArgs e)
        {
            if (this.cboTexture.Items.Count > 1)
            {
                this.pMain.SizeMode = PictureBoxSizeMode.StretchImage;
                this.pMain.Width *= 2;
                this.pMain.Height *= 2;
                this.DrawTexture();
            }
        }

        /// <summary>
        /// Undoes the hover doubling; the same item-count test as MouseEnter keeps the two handlers
        /// paired.
        /// </summary>
        private void pMain_MouseLeave(object Sender, EventArgs e)
        {
            if (this.cboTexture.Items.Count > 1)
            {
                this.pMain.SizeMode = PictureBoxSizeMode.Normal;
                this.pMain.Width = (int)Math.Round((double)(((float)this.pMain.Width) / 2f));
                this.pMain.Height = (int)Math.Round((double)(((float)this.pMain.Height) / 2f));
                this.DrawTexture();
            }
        }

        /// <summary>
        /// Adds every jpg, then gif, then png file in a folder as a texture item, and then repeats
        /// for each subfolder. Display names are prefixed with the folder name unless an explicit
        /// prefix is given, and an empty prefix adds nothing. The stored texture is slug plus file
        /// name; the display list is sorted by title because cboTexture.Sorted is true.
        /// </summary>
        private void PopulateImageList(DirectoryInfo folder, string slug, string prefix = null)
        {
            string[] strArray = new string[] { "*.jpg", "*.gif", "*.png" };
            string item = "";
            string text2 = "";
            string str4 = "";
            if (prefix == null)
            {
                prefix = folder.Name + " > ";
            }
            foreach (string str5 in strArray)
            {
                foreach (FileInfo info in folder.GetFiles(str5))
                {
                    // For example, "BlueMarble_01.jpg" in folder Tiles becomes "Blue Marble 01"
                    // after the three replacements, "Tiles > Blue Marble 01" once the prefix is
                    // added, and has texture "[APP_PATH]\Tiles\BlueMarble_01.jpg".
                    item = info.Name.Replace(info.Extension, "");
                    // Splits camel case in two passes: first before any capital that follows a
                    // non-capital, then between a run of capitals and a capitalised word. Finally,
                    // runs of hyphens, underscores and spaces collapse to a single space.
                    item = Regex.Replace(item, @"([^\bA-Z])([A-Z])", "$1 $2");
                    item = Regex.Replace(item, @"([A-Z])([A-Z][a-z])", "$1 $2");
                    item = Regex.Replace(item, @"[-_\s]+", " ");
                    if (Strings.Len(prefix) > 0)
                    {
                        item = prefix + item;
                    }
                    // Image entries all default to 300 by 300 spacing with reflect, rotate and
                    // brickwork set to off rather than unavailable, so those controls stay
                    // enabled.
                    this.cboTexture.Items.Add(new TTextureItem(item, slug + @"\" + info.Name, 300, 300, CStyleManager.reflectType.rtOFF, CStyleManager.statusType.rtOFF, CStyleManager.statusType.rtOFF));
                }
            }
            // Subfolder names become both the next display prefix and the next level of the stored
            // path; only the nearest folder name appears in the title.
            foreach (DirectoryInfo info2 in folder.GetDirectories())
            {
                text2 = info2.Name + " > ";
                str4 = slug + @"\" + info2.Name;
                this.PopulateImageList(info2, str4, text2);
            }
        }

        /// <summary>
        /// Image mode switches the palette off, lists image files, and restores the opening finish
        /// if its texture is among them.
        /// </summary>
        private void radImage_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radImage.Checked)
            {
                this.fraPalette.Enabled = false;
                this.BuildImageList();
                this.SetSelection(this.mFinishOld);
                this.DrawTexture();
            }
        }

        /// <summary>
        /// Built-in mode switches the palette on, reloads the textures for this colour type, and
        /// restores the opening finish if its texture is among them.
        /// </summary>
        private void radSystem_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radSystem.Checked)
            {
                this.fraPalette.Enabled = true;
                this.BuildTextureList();
                this.SetSelection(this.mFinishOld);
                this.DrawTexture();
            }
        }

        /// <summary>
        /// Overwrites the user palette file with all 36 colours, one per line, in the format
        /// LoadFile reads, so later dialogs load the edited palette.
        /// </summary>
        private void SaveFile()
        {
            using (StreamWriter writer = new StreamWriter(modMain.Def.StorePath + @"\User.kpl", false))
            {
                int index = 0;
                do
                {
                    writer.WriteLine(this.PaletteColours[index]);
                    index++;
                }
                while (index <= 0x23);
            }
        }

        /// <summary>
        /// Takes the selected texture's own defaults for spacing and options; SetSelection does the
        /// same selection step but keeps the stored finish's values instead.
        /// </summary>
        private void SetCurrentOptions()
        {
            this.CurrentItem = (this.cboTexture.SelectedItem == null) ? default(TTextureItem) : (TTextureItem)this.cboTexture.SelectedItem;
            this.SetOptions(this.CurrentItem.SpacingX, this.CurrentItem.SpacingY, this.CurrentItem.Reflect, this.CurrentItem.Rotated, this.CurrentItem.BrickTile);
        }

        /// <summary>
        /// Pushes spacing and option values into the controls. For each option, rtNONE disables its
        /// control and unticks it, rtOFF leaves it enabled but unticked, and any other value ticks
        /// it.
        /// </summary>
        private void SetOptions(short spacingX, short spacingY, CStyleManager.reflectType reflect, CStyleManager.statusType rotated, CStyleManager.statusType brickTile)
        {
            // Built-in textures show half the stored spacing, reversing the doubling in
            // cmdOK_Click; for example, a stored 300 is shown as 150.
            if (this.radSystem.Checked)
            {
                spacingX = (short)Math.Round((double)(((float)spacingX) / 2f));
                spacingY = (short)Math.Round((double)(((float)spacingY) / 2f));
            }
            modInput.OutputDim(this.cboSpacingX, spacingX);
            modInput.OutputDim(this.cboSpacingY, spacingY);
            if (this.mDisableTileReflections)
            {
                reflect = CStyleManager.reflectType.rtNONE;
            }
            if (this.mShowGlossOptions)
            {
                if (reflect == CStyleManager.reflectType.rtNONE)
                {
                    this.cboGloss.Enabled = false;
                    this.cboGloss.SelectedIndex = 0;
                }
                else
                {
                    this.cboGloss.Enabled = true;
                    // A stored colour of -1 reselects rtMIRROR and keeps the palette off, whatever
                    // reflect value was passed in.
                    if (this.mColour == -1)
                    {
                        this.cboGloss.SelectedValue = CStyleManager.reflectType.rtMIRROR;
                        this.fraPalette.Enabled = false;
                    }
                    else
                    {
                        this.cboGloss.SelectedValue = reflect;
                    }
                }
            }
            else
            {
                if (reflect == CStyleManager.reflectType.rtNONE)
                {
                    this.chkReflect.Enabled = false;
                    this.chkReflect.Checked = false;
                }
                else
                {
                    this.chkReflect.Enabled = true;
                    this.chkReflect.Checked = reflect != CStyleManager.reflectType.rtOFF;
                }
            }
            switch (rotated)
            {
                case CStyleManager.statusType.rtNONE:
                    this.chkRotated.Enabled = false;
                    this.chkRotated.Checked = false;
                    break;

                default:
                    this.chkRotated.Enabled = true;
                    this.chkRotated.Checked = rotated != CStyleManager.statusType.rtOFF;
                    break;
            }
            if (brickTile == CStyleManager.statusType.rtNONE)
            {
                this.chkBrickwork.Enabled = false;
                this.chkBrickwork.Checked = false;
            }
            else
            {
                this.chkBrickwork.Enabled = true;
                this.chkBrickwork.Checked = brickTile != CStyleManager.statusType.rtOFF;
            }
            // The tiling checkbox is set last. Assigning Checked runs chkTile_CheckedChanged only
            // when the state actually changes, and that handler then sets fraTileSize.Enabled to
            // match the tick, overriding the value just assigned.
            this.fraTileSize.Enabled = this.AllowTiling;
            this.chkTile.Checked = (spacingX > 0) | (spacingY > 0);
        }

        /// <summary>
        /// Selects the list entry whose texture matches the finish, ignoring case, and restores its
        /// options. A stored 0 for reflect, rotate or brickwork takes the texture's own value
        /// unless the texture marks that option unavailable.
        /// </summary>
        private void SetSelection(TFinish F)
        {
            // With no rtREFLECTIVE entry, which is the case outside gloss mode where glossList is
            // empty, a stored Reflects of 2 is read as 3 before any mapping.
            if (((F.Reflects == 2) && !this.glossList.ContainsKey(CStyleManager.reflectType.rtREFLECTIVE)))
            {
                F.Reflects = 3;
            }
            if (this.cboTexture.Items.Count > 0)
            {
                int num2 = this.cboTexture.Items.Count - 1;
                for (int i = 0; i <= num2; i++)
                {
                    TTextureItem item = (TTextureItem)this.cboTexture.Items[i];
                    if (Operators.CompareString(item.Texture, F.Texture, true) == 0)
                    {
                        CStyleManager.reflectType reflect;
                        CStyleManager.statusType rotated;
                        CStyleManager.statusType brickTile;
                        this.cboTexture.SelectedIndex = i;
                        if ((F.Reflects == 0) && (item.Reflect != CStyleManager.reflectType.rtNONE))
                        {
                            reflect = item.Reflect;
                        }
                        else
                        {
                            reflect = (CStyleManager.reflectType)F.Reflects;
                        }
                        if ((F.Rotated == 0) && (item.Rotated != CStyleManager.statusType.rtNONE))
                        {
                            rotated = item.Rotated;
                        }
                        else
                        {
                            rotated = (CStyleManager.statusType)F.Rotated;
                        }
                        if ((F.BrickTile == 0) && (item.BrickTile != CStyleManager.statusType.rtNONE))
                        {
                            brickTile = item.BrickTile;
                        }
                        else
                        {
                            brickTile = (CStyleManager.statusType)F.BrickTile;
                        }
                        this.CurrentItem = (this.cboTexture.SelectedItem == null) ? default(TTextureItem) : (TTextureItem)this.cboTexture.SelectedItem;
                        // Uses the finish's own spacing rather than the texture's default, so a
                        // saved tile size survives reopening.
                        this.SetOptions(F.SpacingX, F.SpacingY, reflect, rotated, brickTile);
                        break;
                    }
                }
                // No match leaves SelectedIndex at -1 after the list was cleared, so the first
                // entry is chosen along with its own defaults.
                if (this.cboTexture.SelectedIndex < 0)
                {
                    this.cboTexture.SelectedIndex = 0;
                    this.SetCurrentOptions();
                }
                this.DrawTexture();
            }
        }

        /// <summary>
        /// Must run before SetupOptions, because the radio handlers reach SetOptions and
        /// SetSelection, which read mShowGlossOptions and glossList.
        /// </summary>
        private void SetupInterface()
        {
            this.mShowGlossOptions = this.mColType == LORDETRA.colType.colUDOOR;
            if (this.mShowGlossOptions)
            {
                this.chkReflect.Visible = false;
                this.glossList.Clear();
                this.glossList.Add(CStyleManager.reflectType.rtOFF, "(None)");
                this.glossList.Add(CStyleManager.reflectType.rtREFLECTIVE, "High Gloss");
                this.glossList.Add(CStyleManager.reflectType.rtMATT, "Soft Sheen");
                this.glossList.Add(CStyleManager.reflectType.rtMIRROR, "Mirror");
                // Binding through a BindingSource makes each Key a combo value and each Value its
                // text, so SelectedValue returns a reflect type.
                this.cboGloss.DisplayMember = "Value";
                this.cboGloss.ValueMember = "Key";
                this.cboGloss.DataSource = new BindingSource(this.glossList, null);
            }
            else
            {
                this.lblGloss.Visible = false;
                this.cboGloss.Visible = false;
                // Without the gloss row, the rotate, tile and lower controls move up 0x12 (18)
                // pixels into the space it used.
                this.chkRotated.Top = this.chkReflect.Top;
                this.chkTile.Top = this.chkReflect.Bottom + 6;
                this.fraFinish.Height -= 0x12;
                this.fraTileSize.Top -= 0x12;
                this.cmdCancel.Top -= 0x12;
                this.cmdOK.Top -= 0x12;
            }
        }

        /// <summary>
        /// Depends on the item count, so it must follow SetupOptions. With no items the finish
        /// frames stay hidden; with one item only reflect remains; with two or more everything
        /// shows. The finish type frame is hidden whenever there are fewer than two items, and the
        /// form height always ends 40 pixels below the OK button.
        /// </summary>
        private void SetupLayout()
        {
            if (this.cboTexture.Items.Count > 0)
            {
                this.fraFinish.Visible = true;
                this.fraTileSize.Visible = true;
            }
            if (this.cboTexture.Items.Count <= 1)
            {
                this.fraTileSize.Visible = false;
                this.lblTexture.Visible = false;
                this.cboTexture.Visible = false;
                this.chkRotated.Visible = false;
                this.chkReflect.Top = this.lblSpacingX.Top;
                this.fraFinish.Height = this.chkReflect.Bottom + 8;
            }
            if (this.cboTexture.Items.Count <= 1)
            {
                this.fraType.Visible = false;
                this.fraPalette.Top = this.fraType.Top;
                this.fraFinish.Top = this.fraPalette.Bottom + 8;
                this.pMain.Top = this.fraPalette.Bottom + 14;
            }
            if (this.cboTexture.Items.Count == 1)
            {
                this.cmdCancel.Top = this.fraFinish.Bottom + 12;
                this.cmdOK.Top = this.fraFinish.Bottom + 12;
            }
            else if (this.cboTexture.Items.Count > 0)
            {
                this.cmdCancel.Top = this.fraTileSize.Bottom + 12;
                this.cmdOK.Top = this.fraTileSize.Bottom + 12;
            }
            else
            {
                this.cmdCancel.Top = this.pMain.Bottom - this.cmdCancel.Height;
                this.cmdOK.Top = this.pMain.Bottom - this.cmdOK.Height;
            }
            base.Height = this.cmdOK.Bottom + 40;
            // Moves the preview to the front of the z-order so its enlarged hover image draws over
            // the frames.
            this.Controls.SetChildIndex(this.pMain, 0);
        }

        /// <summary>
        /// Normalises the colour type, then checks the radio button that triggers list building.
        /// Textures starting with an asset path marker are image files; anything else is a built-in
        /// texture.
        /// </summary>
        private void SetupOptions()
        {
            // Type values strictly between 10 and 0x3e7 (999), apart from the two light types, are
            // treated as colBASE, and colBRICK is treated as colWALL, for texture lookup and
            // folder choice.
            if ((((int)this.mColType > 10) && ((int)this.mColType < 0x3e7)) && ((this.mColType != LORDETRA.colType.colSPOTLIGHT) && (this.mColType != LORDETRA.colType.colDOWNLIGHT)))
            {
                this.mColType = LORDETRA.colType.colBASE;
            }
            if (this.mColType == LORDETRA.colType.colBRICK)
            {
                this.mColType = LORDETRA.colType.colWALL;
            }
            if (this.mFinishOld.Texture.StartsWith("[APP_PATH]") | this.mFinishOld.Texture.StartsWith("[USER_PATH]"))
            {
                this.radImage.Checked = true;
            }
            else
            {
                this.radSystem.Checked = true;
            }
        }

        /// <summary>
        /// The form is built here, including control events; the palette is only allocated, and it
        /// is filled later at Load.
        /// </summary>
        public frm_Colour()
        {
            this.OK = false;
            this.PaletteColours = new int[36];
            base.Load += new EventHandler(this.frm_Colour_Load);
            base.FormClosed += new FormClosedEventHandler(this.frm_Colour_FormClosed);
            this.PaletteColours = new int[36];
            this.ordSelection = 0;
            this.fPaletteChange = false;
            this.InitializeComponent();
            this.glossList = new Dictionary<CStyleManager.reflectType, string>();
        }

        /// <summary>
        /// Opens on finish for colour type type; the new finish starts as a copy of it. A true
        /// disableTileReflections hides the reflect option whatever the texture says.
        /// </summary>
        public frm_Colour(LORDETRA.colType type, TFinish finish, int doorStyle, bool disableTileReflections) : this()
        {
            // Both finishes start from the one passed in, and the three setup steps must run in
            // this order, as described on each.
            this.mColType = type;
            this.mFinishOld = finish;
            this.mFinishNew = finish;
            this.mColour = finish.Colour;
            this.mDoorStyle = doorStyle;
            this.mDisableTileReflections = disableTileReflections;
            this.SetupInterface();
            this.SetupOptions();
            this.SetupLayout();
        }

        /// <summary>
        /// Collects image files in this order: the user folder (only when IsFull is true and the
        /// store path differs from the application path, ignoring case), then Misc, then the folder
        /// for this colour type.
        /// </summary>
        private void BuildImageList()
        {
            this.cboTexture.Items.Clear();
            if (modMain.IsFull() && (Operators.CompareString(modMain.Def.StorePath, modFunctions.AppPath(), true) != 0))
            {
                string path = "[USER_PATH]";
                if (Directory.Exists(modMain.ExpandAssetPath(path, false)))
                {
                    this.PopulateImageList(new DirectoryInfo(modMain.ExpandAssetPath(path, false)), path, "User > ");
                }
            }
            string str2 = @"[APP_PATH]\Misc";
            if (Directory.Exists(modMain.ExpandAssetPath(str2, false)))
            {
                this.PopulateImageList(new DirectoryInfo(modMain.ExpandAssetPath(str2, false)), str2, null);
            }
            string textureFolder = this.GetTextureFolder(this.mColType);
            if (textureFolder.Length > 0)
            {
                textureFolder = @"[APP_PATH]\" + textureFolder;
                if (Directory.Exists(modMain.ExpandAssetPath(textureFolder, false)))
                {
                    // When the type folder is the only source, the empty prefix leaves its file
                    // names without a folder label; otherwise its items are labelled with the
                    // folder name.
                    if (this.cboTexture.Items.Count > 0)
                    {
                        this.PopulateImageList(new DirectoryInfo(modMain.ExpandAssetPath(textureFolder, false)), textureFolder, null);
                    }
                    else
                    {
                        this.PopulateImageList(new DirectoryInfo(modMain.ExpandAssetPath(textureFolder, false)), textureFolder, "");
                    }
                }
            }
        }

        /// <summary>
        /// Reads Textures.dat as a sequence of blocks, each holding a colour type number, an entry
        /// count and a default reflect value, followed by that many seven-field entries. Every
        /// block is read through so that parsing stays aligned, but items are added only for the
        /// block matching this colour type, and that block begins with a "(None)" entry with an
        /// empty texture.
        /// </summary>
        private void BuildTextureList()
        {
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            short num4 = 0;
            short num5 = 0;
            int num6 = 0;
            int num7 = 0;
            string str = "";
            string str2 = "";
            this.cboTexture.Items.Clear();
            string path = modFunctions.AppPath() + @"\Styles\Textures.dat";
            // Opens the file on fixed file number 1, and the finally block closes that same
            // number.
            FileSystem.FileOpen(1, path, OpenMode.Input, OpenAccess.Read, OpenShare.Default, -1);
            try
            {
                // Reading stops right after the matching block or at end of file, so later blocks
                // are never parsed.
                do
                {
                    FileSystem.Input(1, ref num);
                    FileSystem.Input(1, ref num2);
                    FileSystem.Input(1, ref num3);
                    if (num == (int)this.mColType)
                    {
                        this.cboTexture.Items.Add(new TTextureItem("(None)", "", 0, 0, (CStyleManager.reflectType)num3, CStyleManager.statusType.rtNONE, CStyleManager.statusType.rtNONE));
                    }
                    int num8 = num2;
                    for (int i = 1; i <= num8; i++)
                    {
                        FileSystem.Input(1, ref str);
                        FileSystem.Input(1, ref str2);
                        FileSystem.Input(1, ref num4);
                        FileSystem.Input(1, ref num5);
                        FileSystem.Input(1, ref num3);
                        FileSystem.Input(1, ref num6);
                        FileSystem.Input(1, ref num7);
                        if (num == (int)this.mColType)
                        {
                            this.cboTexture.Items.Add(new TTextureItem(str, str2, num4, num5, (CStyleManager.reflectType)num3, (CStyleManager.statusType)num6, (CStyleManager.statusType)num7));
                        }
                    }
                }
                while (!(num == (int)this.mColType | FileSystem.EOF(1)));
            }
            catch (Exception exception1)
            {
                // A read failure is reported by file name, and the items already added stay in the
                // list.
                ProjectData.SetProjectError(exception1);
                modMain.ReportFileReadError(modFunctions.GetFileName(path), "");
                ProjectData.ClearProjectError();
            }
            finally
            {
                FileSystem.FileClose(new int[] { 1 });
            }
        }

        /// <summary>
        /// Holds the finish filled in by the OK button; until OK is pressed it equals the finish
        /// passed to the constructor.
        /// </summary>
        public TFinish Finish
        {
            get
            {
                return this.mFinishNew;
            }
        }

        /// <summary>
        /// True as soon as either radio button is checked, which SetupOptions always does; only
        /// when neither is checked do the "tile" and "parquet" name tests decide.
        /// </summary>
        private bool AllowTiling
        {
            get
            {
                return ((this.radImage.Checked | this.radSystem.Checked) | (Strings.InStr(this.cboTexture.Text, "tile", CompareMethod.Text) > 0)) | (Strings.InStr(this.cboTexture.Text, "parquet", CompareMethod.Text) > 0);
            }
        }

        /// <summary>
        /// One entry in cboTexture: the display title, the stored texture path, default spacing,
        /// and the reflect, rotate and brickwork settings, where rtNONE means the option is
        /// unavailable.
        /// </summary>
        private struct TTextureItem
        {
            public string Title;
            public string Texture;
            public short SpacingX;
            public short SpacingY;
            public CStyleManager.reflectType Reflect;
            public CStyleManager.statusType Rotated;
            public CStyleManager.statusType BrickTile;
            public TTextureItem(string _Title, string _Texture, short _SpacingX, short _SpacingY, CStyleManager.reflectType _Reflect, CStyleManager.statusType _Rotated, CStyleManager.statusType _BrickTile)
            {
                // Each field gets a default first, then the parameter values; the defaults never
                // survive the constructor.
                this.Title = null;
                this.Texture = null;
                this.SpacingX = 0;
                this.SpacingY = 0;
                this.Reflect = CStyleManager.reflectType.rtOFF;
                this.Rotated = CStyleManager.statusType.rtOFF;
                this.BrickTile = CStyleManager.statusType.rtOFF;
                this.Title = _Title;
                this.Texture = _Texture;
                this.SpacingX = _SpacingX;
                this.SpacingY = _SpacingY;
                this.Reflect = _Reflect;
                this.Rotated = _Rotated;
                this.BrickTile = _BrickTile;
            }

            /// <summary>
            /// The combo box shows this title and sorts entries by it.
            /// </summary>
            public override string ToString()
            {
                return this.Title;
            }
        }
    }
}
