/*
 * Runs an options dialog that edits room dimensions, layout flags, door and handle styles, and
 * sixteen finishes, and can copy these to or from the saved defaults. On Load it builds the combo
 * lists. LoadSettings then puts the room's values into the text boxes and options, and LoadStyles
 * copies the finishes and style indexes from modMain.cMan into the shared Finishes array, which
 * the finish tiles and the copy buttons read and edit. OK validates through SaveSettings(false),
 * writes the room and cMan, copies the General tab options into modMain.Def, closes the form and
 * regenerates the 2-D view. Save As Default sends the same values to modMain.Def and a defaults
 * file, while Load Defaults only reads them back into the controls, so nothing reaches the room
 * until OK. Closing the form unhooks the text box handlers and the tile click handlers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static Microsoft.VisualBasic.Interaction;

namespace LORDETRA
{
    [DesignerGenerated()]
    partial class frmOptions : Form
    {
        /// <summary>
        /// Holds designer components; Dispose releases it only when it was created.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Working copies of the sixteen finishes, indexed by the integer value of colType (0 to
        /// 15). LoadStyles fills them, the tiles and CopyFinish change them, and SaveStyles writes
        /// all sixteen back, so edits stay local until OK or Save As Default.
        /// </summary>
        private TFinish[] Finishes = new TFinish[16];
        /// <summary>
        /// Set first thing in Load. Until then chkRail_CheckedChanged ignores changes, such as the
        /// Checked = true made in InitializeComponent.
        /// </summary>
        private bool mInitialized;
        /// <summary>
        /// Becomes true when a watched height box's text changes after CreateHandlers has run; OK
        /// then re-sorts the room before storing styles. Nothing clears it, and OK closes the form.
        /// </summary>
        private bool mfSortDirty;

        /// <summary>
        /// The form events are hooked before InitializeComponent, so the Load, Shown, KeyDown and
        /// FormClosed handlers are in place before the form can raise them.
        /// </summary>
        [DebuggerNonUserCode()]
        public frmOptions()
        {
            FormClosed += frmOptions_FormClosed;
            KeyDown += frmOptions_KeyDown;
            Load += frmOptions_Load;
            Shown += frmOptions_Shown;
            InitializeComponent();
        }

        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // components stays null when the designer added no components, hence the check before
            // disposing.
            if (disposing && components is object)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.

        private ComboBox _cboDrawerHandle;

        /// <summary>
        /// Each control property below keeps its control in a backing field, and each setter runs
        /// under a lock on the form instance. Setters that carry an event handler detach it from
        /// the old control before attaching it to the new one, so a replaced control stops calling
        /// into the form.
        /// </summary>
        public virtual ComboBox cboDrawerHandle
        {
            get
            {
                return _cboDrawerHandle;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _cboDrawerHandle = value;
            }
        }

        private ComboBox _cboDoorHandle;

        public virtual ComboBox cboDoorHandle
        {
            get
            {
                return _cboDoorHandle;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cboDoorHandle != null)
                {
                    _cboDoorHandle.SelectedIndexChanged -= cboDoorHandle_SelectedIndexChanged;
                }

                _cboDoorHandle = value;
                if (_cboDoorHandle != null)
                {
                    _cboDoorHandle.SelectedIndexChanged += cboDoorHandle_SelectedIndexChanged;
                }
            }
        }

        private Label _Label2;

        public virtual Label Label2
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

        private Label _Label1;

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

        private GroupBox _fraHandle;

        public virtual GroupBox fraHandle
        {
            get
            {
                return _fraHandle;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _fraHandle = value;
            }
        }

        private CheckBox _chkPlainD;

        public virtual CheckBox chkPlainD
        {
            get
            {
                return _chkPlainD;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _chkPlainD = value;
            }
        }

        private ComboBox _cboStyle;

        public virtual ComboBox cboStyle
        {
            get
            {
                return _cboStyle;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _cboStyle = value;
            }
        }

        private GroupBox _fraDoor;

        public virtual GroupBox fraDoor
        {
            get
            {
                return _fraDoor;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _fraDoor = value;
            }
        }

        private CheckBox _chkWCSeat;

        public virtual CheckBox chkWCSeat
        {
            get
            {
                return _chkWCSeat;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _chkWCSeat = value;
            }
        }

        private CheckBox _chkBathPanel;

        public virtual CheckBox chkBathPanel
        {
            get
            {
                return _chkBathPanel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _chkBathPanel = value;
            }
        }

        private Button _cmdSetW;

        /// <summary>
        /// All six "&gt;" copy buttons (cmdSetP, R, C, F, H and W) share cmdSet_Click, which tells
        /// them apart by their Tag text rather than by which button sent the event.
        /// </summary>
        public virtual Button cmdSetW
        {
            get
            {
                return _cmdSetW;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmdSetW != null)
                {
                    _cmdSetW.Click -= cmdSet_Click;
                }

                _cmdSetW = value;
                if (_cmdSetW != null)
                {
                    _cmdSetW.Click += cmdSet_Click;
                }
            }
        }

        private Button _cmdSetH;

        public virtual Button cmdSetH
        {
            get
            {
                return _cmdSetH;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmdSetH != null)
                {
                    _cmdSetH.Click -= cmdSet_Click;
                }

                _cmdSetH = value;
                if (_cmdSetH != null)
                {
                    _cmdSetH.Click += cmdSet_Click;
                }
            }
        }

        private Button _cmdSetF;

        public virtual Button cmdSetF
        {
            get
            {
                return _cmdSetF;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmdSetF != null)
                {
                    _cmdSetF.Click -= cmdSet_Click;
                }

                _cmdSetF = value;
                if (_cmdSetF != null)
                {
                    _cmdSetF.Click += cmdSet_Click;
                }
            }
        }

        /// <summary>
        /// Hidden in the designer together with chkWCSeat and chkBathPanel; those two check boxes
        /// still round-trip through LoadStyles and SaveStyles as UseFasciaColourWC and
        /// UseFasciaColourBP.
        /// </summary>
        private Label _lblUseFC;

        public virtual Label lblUseFC
        {
            get
            {
                return _lblUseFC;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblUseFC = value;
            }
        }

        private GroupBox _fraFinish;

        public virtual GroupBox fraFinish
        {
            get
            {
                return _fraFinish;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _fraFinish = value;
            }
        }

        private Button _cmdLoad;

        public virtual Button cmdLoad
        {
            get
            {
                return _cmdLoad;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmdLoad != null)
                {
                    _cmdLoad.Click -= cmdLoad_Click;
                }

                _cmdLoad = value;
                if (_cmdLoad != null)
                {
                    _cmdLoad.Click += cmdLoad_Click;
                }
            }
        }

        private Button _cmdSave;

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
                if (_cmdCancel != null)
                {
                    _cmdCancel.Click -= cmdCancel_Click;
                }

                _cmdCancel = value;
                if (_cmdCancel != null)
                {
                    _cmdCancel.Click += cmdCancel_Click;
                }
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

        /// <summary>
        /// Stored as bit 32 of the room or default flags by SaveSettings, and restored from that
        /// bit by LoadSettings.
        /// </summary>
        private CheckBox _chkTD175;

        public virtual CheckBox chkTD175
        {
            get
            {
                return _chkTD175;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _chkTD175 = value;
            }
        }

        /// <summary>
        /// One of eight dimension boxes that share KeyPressHandler; this one, txtWUDFL, txtCH and
        /// txtWT also mark the sort dirty when their text changes.
        /// </summary>
        private TextBox _txtWDFL;

        public virtual TextBox txtWDFL
        {
            get
            {
                return _txtWDFL;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtWDFL = value;
            }
        }

        private TextBox _txtWT;

        public virtual TextBox txtWT
        {
            get
            {
                return _txtWT;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtWT = value;
            }
        }

        private TextBox _txtWTO;

        public virtual TextBox txtWTO
        {
            get
            {
                return _txtWTO;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtWTO = value;
            }
        }

        private TextBox _txtCW;

        public virtual TextBox txtCW
        {
            get
            {
                return _txtCW;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtCW = value;
            }
        }

        private TextBox _txtCH;

        public virtual TextBox txtCH
        {
            get
            {
                return _txtCH;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtCH = value;
            }
        }

        private RadioButton _optFeet;

        public virtual RadioButton optFeet
        {
            get
            {
                return _optFeet;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optFeet = value;
            }
        }

        private RadioButton _optInch;

        public virtual RadioButton optInch
        {
            get
            {
                return _optInch;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optInch = value;
            }
        }

        private GroupBox _fraUnits;

        public virtual GroupBox fraUnits
        {
            get
            {
                return _fraUnits;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _fraUnits = value;
            }
        }

        private TextBox _txtWUDFL;

        public virtual TextBox txtWUDFL
        {
            get
            {
                return _txtWUDFL;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtWUDFL = value;
            }
        }

        private Label _lblWDFL;

        public virtual Label lblWDFL
        {
            get
            {
                return _lblWDFL;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblWDFL = value;
            }
        }

        private Label _lblWT;

        public virtual Label lblWT
        {
            get
            {
                return _lblWT;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblWT = value;
            }
        }

        private Label _lblWTO;

        public virtual Label lblWTO
        {
            get
            {
                return _lblWTO;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblWTO = value;
            }
        }

        private Label _lblCW;

        public virtual Label lblCW
        {
            get
            {
                return _lblCW;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblCW = value;
            }
        }

        private Label _lblCH;

        public virtual Label lblCH
        {
            get
            {
                return _lblCH;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblCH = value;
            }
        }

        private Label _lblWUDFL;

        public virtual Label lblWUDFL
        {
            get
            {
                return _lblWUDFL;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblWUDFL = value;
            }
        }

        private RadioButton _optBUHandleH;

        public virtual RadioButton optBUHandleH
        {
            get
            {
                return _optBUHandleH;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optBUHandleH = value;
            }
        }

        private RadioButton _optBUHandleM;

        public virtual RadioButton optBUHandleM
        {
            get
            {
                return _optBUHandleM;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optBUHandleM = value;
            }
        }

        private RadioButton _optBUHandleC;

        public virtual RadioButton optBUHandleC
        {
            get
            {
                return _optBUHandleC;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optBUHandleC = value;
            }
        }

        private GroupBox _fraBUHandle;

        public virtual GroupBox fraBUHandle
        {
            get
            {
                return _fraBUHandle;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _fraBUHandle = value;
            }
        }

        private RadioButton _optHandleV;

        public virtual RadioButton optHandleV
        {
            get
            {
                return _optHandleV;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optHandleV = value;
            }
        }

        private RadioButton _optHandleH;

        public virtual RadioButton optHandleH
        {
            get
            {
                return _optHandleH;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optHandleH = value;
            }
        }

        private GroupBox _fraRobeHandle;

        public virtual GroupBox fraRobeHandle
        {
            get
            {
                return _fraRobeHandle;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _fraRobeHandle = value;
            }
        }

        private RadioButton _optFullHeight;

        public virtual RadioButton optFullHeight
        {
            get
            {
                return _optFullHeight;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optFullHeight = value;
            }
        }

        private RadioButton _optFillerWall;

        public virtual RadioButton optFillerWall
        {
            get
            {
                return _optFillerWall;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optFillerWall = value;
            }
        }

        private RadioButton _optFillerUnit;

        public virtual RadioButton optFillerUnit
        {
            get
            {
                return _optFillerUnit;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optFillerUnit = value;
            }
        }

        /// <summary>
        /// Has no flag bit of its own; LoadSettings selects it when bits 4, 8 and 16 are all clear.
        /// </summary>
        private RadioButton _optFillerNone;

        public virtual RadioButton optFillerNone
        {
            get
            {
                return _optFillerNone;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optFillerNone = value;
            }
        }

        private GroupBox _fraFiller;

        public virtual GroupBox fraFiller
        {
            get
            {
                return _fraFiller;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _fraFiller = value;
            }
        }

        /// <summary>
        /// Lives on the Bedroom tab, which Load removes, but OK still copies its state into
        /// modMain.Def.AutoWorktop.
        /// </summary>
        private CheckBox _chkWorktop;

        public virtual CheckBox chkWorktop
        {
            get
            {
                return _chkWorktop;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _chkWorktop = value;
            }
        }

        private CheckBox _chkExportPrices;

        public virtual CheckBox chkExportPrices
        {
            get
            {
                return _chkExportPrices;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _chkExportPrices = value;
            }
        }

        private CheckBox _chkExportExtras;

        public virtual CheckBox chkExportExtras
        {
            get
            {
                return _chkExportExtras;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _chkExportExtras = value;
            }
        }

        private GroupBox _fraExport;

        public virtual GroupBox fraExport
        {
            get
            {
                return _fraExport;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _fraExport = value;
            }
        }

        /// <summary>
        /// Paired with optCarcass: OK stores optCarcass.Checked as Def.AlignCarcass, so choosing
        /// this option stores false.
        /// </summary>
        private RadioButton _optOutline;

        public virtual RadioButton optOutline
        {
            get
            {
                return _optOutline;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optOutline = value;
            }
        }

        private RadioButton _optCarcass;

        public virtual RadioButton optCarcass
        {
            get
            {
                return _optCarcass;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optCarcass = value;
            }
        }

        private GroupBox _fraSnap;

        public virtual GroupBox fraSnap
        {
            get
            {
                return _fraSnap;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _fraSnap = value;
            }
        }

        private CheckBox _chkPrintCodes;

        public virtual CheckBox chkPrintCodes
        {
            get
            {
                return _chkPrintCodes;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _chkPrintCodes = value;
            }
        }

        private CheckBox _chkHighRes;

        public virtual CheckBox chkHighRes
        {
            get
            {
                return _chkHighRes;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _chkHighRes = value;
            }
        }

        private Label _lblHighRes;

        public virtual Label lblHighRes
        {
            get
            {
                return _lblHighRes;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblHighRes = value;
            }
        }

        private GroupBox _fraPrint;

        public virtual GroupBox fraPrint
        {
            get
            {
                return _fraPrint;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _fraPrint = value;
            }
        }

        /// <summary>
        /// Builds every control, sets its layout and default state, and places the controls on five
        /// tab pages. The Checked defaults set here (optFeet, optBUHandleC, optHandleV,
        /// optFillerNone, chkRail) are overwritten by LoadSettings during Load. The copy buttons
        /// get Tag texts that cmdSet_Click switches on. The Cancel button also carries
        /// DialogResult.Cancel. KeyPreview lets the form see F1 before the focused control does.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOptions));
            this.fraHandle = new GroupBox();
            this.cboDrawerHandle = new ComboBox();
            this.cboDoorHandle = new ComboBox();
            this.Label2 = new Label();
            this.Label1 = new Label();
            this.fraDoor = new GroupBox();
            this.chkPlainD = new CheckBox();
            this.cboStyle = new ComboBox();
            this.fraFinish = new GroupBox();
            this.chkWCSeat = new CheckBox();
            this.chkBathPanel = new CheckBox();
            this.cmdSetP = new Button();
            this.cmdSetC = new Button();
            this.cmdSetR = new Button();
            this.cmdSetW = new Button();
            this.cmdSetH = new Button();
            this.cmdSetF = new Button();
            this.lblUseFC = new Label();
            this.cmdLoad = new Button();
            this.cmdSave = new Button();
            this.cmdCancel = new Button();
            this.cmdOK = new Button();
            this.chkTD175 = new CheckBox();
            this.txtWDFL = new TextBox();
            this.txtWT = new TextBox();
            this.txtWTO = new TextBox();
            this.txtCW = new TextBox();
            this.txtCH = new TextBox();
            this.fraUnits = new GroupBox();
            this.optFeet = new RadioButton();
            this.optInch = new RadioButton();
            this.txtWUDFL = new TextBox();
            this.lblWDFL = new Label();
            this.lblWT = new Label();
            this.lblWTO = new Label();
            this.lblCW = new Label();
            this.lblCH = new Label();
            this.lblWUDFL = new Label();
            this.fraBUHandle = new GroupBox();
            this.optBUHandleH = new RadioButton();
            this.optBUHandleM = new RadioButton();
            this.optBUHandleC = new RadioButton();
            this.fraRobeHandle = new GroupBox();
            this.optHandleV = new RadioButton();
            this.optHandleH = new RadioButton();
            this.fraFiller = new GroupBox();
            this.optFullHeight = new RadioButton();
            this.optFillerWall = new RadioButton();
            this.optFillerUnit = new RadioButton();
            this.optFillerNone = new RadioButton();
            this.chkWorktop = new CheckBox();
            this.fraExport = new GroupBox();
            this.chkExportPrices = new CheckBox();
            this.chkExportExtras = new CheckBox();
            this.fraSnap = new GroupBox();
            this.optOutline = new RadioButton();
            this.optCarcass = new RadioButton();
            this.fraPrint = new GroupBox();
            this.chkPrintCodes = new CheckBox();
            this.chkHighRes = new CheckBox();
            this.lblHighRes = new Label();
            this.TabControl1 = new TabControl();
            this.tabAppearance = new TabPage();
            this.tabDims = new TabPage();
            this.tabPlinth = new TabPage();
            this.fraPelmet = new GroupBox();
            this.lblLRH = new Label();
            this.txtLRH = new TextBox();
            this.chkRail = new CheckBox();
            this.fraPlinth = new GroupBox();
            this.optPlinthNone = new RadioButton();
            this.txtPLH = new TextBox();
            this.lblPLH = new Label();
            this.optLegs = new RadioButton();
            this.optPlinth = new RadioButton();
            this.tabGeneral = new TabPage();
            this.tabBedroom = new TabPage();
            this.fraHandle.SuspendLayout();
            this.fraDoor.SuspendLayout();
            this.fraFinish.SuspendLayout();
            this.fraUnits.SuspendLayout();
            this.fraBUHandle.SuspendLayout();
            this.fraRobeHandle.SuspendLayout();
            this.fraFiller.SuspendLayout();
            this.fraExport.SuspendLayout();
            this.fraSnap.SuspendLayout();
            this.fraPrint.SuspendLayout();
            this.TabControl1.SuspendLayout();
            this.tabAppearance.SuspendLayout();
            this.tabDims.SuspendLayout();
            this.tabPlinth.SuspendLayout();
            this.fraPelmet.SuspendLayout();
            this.fraPlinth.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.tabBedroom.SuspendLayout();
            this.SuspendLayout();
            // 
            // fraHandle
            // 
            this.fraHandle.Controls.Add(this.cboDrawerHandle);
            this.fraHandle.Controls.Add(this.cboDoorHandle);
            this.fraHandle.Controls.Add(this.Label2);
            this.fraHandle.Controls.Add(this.Label1);
            this.fraHandle.ForeColor = SystemColors.ControlText;
            this.fraHandle.Location = new Point(237, 9);
            this.fraHandle.Name = "fraHandle";
            this.fraHandle.RightToLeft = RightToLeft.No;
            this.fraHandle.Size = new Size(233, 101);
            this.fraHandle.TabIndex = 1;
            this.fraHandle.TabStop = false;
            this.fraHandle.Text = "Handle Style";
            // 
            // cboDrawerHandle
            // 
            this.cboDrawerHandle.BackColor = SystemColors.Window;
            this.cboDrawerHandle.Cursor = Cursors.Default;
            this.cboDrawerHandle.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboDrawerHandle.ForeColor = SystemColors.WindowText;
            this.cboDrawerHandle.Location = new Point(70, 61);
            this.cboDrawerHandle.Name = "cboDrawerHandle";
            this.cboDrawerHandle.RightToLeft = RightToLeft.No;
            this.cboDrawerHandle.Size = new Size(125, 21);
            this.cboDrawerHandle.TabIndex = 1;
            // 
            // cboDoorHandle
            // 
            this.cboDoorHandle.BackColor = SystemColors.Window;
            this.cboDoorHandle.Cursor = Cursors.Default;
            this.cboDoorHandle.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboDoorHandle.ForeColor = SystemColors.WindowText;
            this.cboDoorHandle.Location = new Point(70, 24);
            this.cboDoorHandle.Name = "cboDoorHandle";
            this.cboDoorHandle.RightToLeft = RightToLeft.No;
            this.cboDoorHandle.Size = new Size(125, 21);
            this.cboDoorHandle.TabIndex = 0;
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Cursor = Cursors.Default;
            this.Label2.ForeColor = SystemColors.ControlText;
            this.Label2.Location = new Point(13, 64);
            this.Label2.Name = "Label2";
            this.Label2.RightToLeft = RightToLeft.No;
            this.Label2.Size = new Size(46, 13);
            this.Label2.TabIndex = 3;
            this.Label2.Text = "Drawers";
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Cursor = Cursors.Default;
            this.Label1.ForeColor = SystemColors.ControlText;
            this.Label1.Location = new Point(13, 28);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = RightToLeft.No;
            this.Label1.Size = new Size(35, 13);
            this.Label1.TabIndex = 2;
            this.Label1.Text = "Doors";
            // 
            // fraDoor
            // 
            this.fraDoor.Controls.Add(this.chkPlainD);
            this.fraDoor.Controls.Add(this.cboStyle);
            this.fraDoor.ForeColor = SystemColors.ControlText;
            this.fraDoor.Location = new Point(9, 9);
            this.fraDoor.Name = "fraDoor";
            this.fraDoor.RightToLeft = RightToLeft.No;
            this.fraDoor.Size = new Size(218, 101);
            this.fraDoor.TabIndex = 0;
            this.fraDoor.TabStop = false;
            this.fraDoor.Text = "Door Style";
            // 
            // chkPlainD
            // 
            this.chkPlainD.AutoSize = true;
            this.chkPlainD.Cursor = Cursors.Default;
            this.chkPlainD.ForeColor = SystemColors.ControlText;
            this.chkPlainD.Location = new Point(16, 63);
            this.chkPlainD.Name = "chkPlainD";
            this.chkPlainD.RightToLeft = RightToLeft.No;
            this.chkPlainD.Size = new Size(86, 17);
            this.chkPlainD.TabIndex = 1;
            this.chkPlainD.Text = "Plain Drawer";
            this.chkPlainD.UseVisualStyleBackColor = true;
            // 
            // cboStyle
            // 
            this.cboStyle.BackColor = SystemColors.Window;
            this.cboStyle.Cursor = Cursors.Default;
            this.cboStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboStyle.ForeColor = SystemColors.WindowText;
            this.cboStyle.Location = new Point(16, 24);
            this.cboStyle.Name = "cboStyle";
            this.cboStyle.RightToLeft = RightToLeft.No;
            this.cboStyle.Size = new Size(141, 21);
            this.cboStyle.TabIndex = 0;
            // 
            // fraFinish
            // 
            this.fraFinish.Controls.Add(this.chkWCSeat);
            this.fraFinish.Controls.Add(this.chkBathPanel);
            this.fraFinish.Controls.Add(this.cmdSetP);
            this.fraFinish.Controls.Add(this.cmdSetC);
            this.fraFinish.Controls.Add(this.cmdSetR);
            this.fraFinish.Controls.Add(this.cmdSetW);
            this.fraFinish.Controls.Add(this.cmdSetH);
            this.fraFinish.Controls.Add(this.cmdSetF);
            this.fraFinish.Controls.Add(this.lblUseFC);
            this.fraFinish.ForeColor = SystemColors.ControlText;
            this.fraFinish.Location = new Point(9, 121);
            this.fraFinish.Name = "fraFinish";
            this.fraFinish.RightToLeft = RightToLeft.No;
            this.fraFinish.Size = new Size(461, 230);
            this.fraFinish.TabIndex = 2;
            this.fraFinish.TabStop = false;
            this.fraFinish.Text = "Finishes (click on an item to change)";
            // 
            // chkWCSeat
            // 
            this.chkWCSeat.AutoSize = true;
            this.chkWCSeat.Cursor = Cursors.Default;
            this.chkWCSeat.ForeColor = SystemColors.ControlText;
            this.chkWCSeat.Location = new Point(153, 185);
            this.chkWCSeat.Name = "chkWCSeat";
            this.chkWCSeat.RightToLeft = RightToLeft.No;
            this.chkWCSeat.Size = new Size(69, 17);
            this.chkWCSeat.TabIndex = 7;
            this.chkWCSeat.Text = "WC Seat";
            this.chkWCSeat.UseVisualStyleBackColor = true;
            this.chkWCSeat.Visible = false;
            // 
            // chkBathPanel
            // 
            this.chkBathPanel.AutoSize = true;
            this.chkBathPanel.Cursor = Cursors.Default;
            this.chkBathPanel.ForeColor = SystemColors.ControlText;
            this.chkBathPanel.Location = new Point(240, 185);
            this.chkBathPanel.Name = "chkBathPanel";
            this.chkBathPanel.RightToLeft = RightToLeft.No;
            this.chkBathPanel.Size = new Size(78, 17);
            this.chkBathPanel.TabIndex = 8;
            this.chkBathPanel.Text = "Bath Panel";
            this.chkBathPanel.UseVisualStyleBackColor = true;
            this.chkBathPanel.Visible = false;
            // 
            // cmdSetP
            // 
            this.cmdSetP.BackColor = SystemColors.Control;
            this.cmdSetP.Cursor = Cursors.Default;
            this.cmdSetP.ForeColor = SystemColors.ControlText;
            this.cmdSetP.Location = new Point(60, 36);
            this.cmdSetP.Name = "cmdSetP";
            this.cmdSetP.RightToLeft = RightToLeft.No;
            this.cmdSetP.Size = new Size(20, 20);
            this.cmdSetP.TabIndex = 0;
            this.cmdSetP.Tag = "Plinth";
            this.cmdSetP.Text = ">";
            this.cmdSetP.UseVisualStyleBackColor = true;
            // 
            // cmdSetC
            // 
            this.cmdSetC.BackColor = SystemColors.Control;
            this.cmdSetC.Cursor = Cursors.Default;
            this.cmdSetC.ForeColor = SystemColors.ControlText;
            this.cmdSetC.Location = new Point(188, 36);
            this.cmdSetC.Name = "cmdSetC";
            this.cmdSetC.RightToLeft = RightToLeft.No;
            this.cmdSetC.Size = new Size(20, 20);
            this.cmdSetC.TabIndex = 2;
            this.cmdSetC.Tag = "Cornice";
            this.cmdSetC.Text = ">";
            this.cmdSetC.UseVisualStyleBackColor = true;
            // 
            // cmdSetR
            // 
            this.cmdSetR.BackColor = SystemColors.Control;
            this.cmdSetR.Cursor = Cursors.Default;
            this.cmdSetR.ForeColor = SystemColors.ControlText;
            this.cmdSetR.Location = new Point(124, 36);
            this.cmdSetR.Name = "cmdSetR";
            this.cmdSetR.RightToLeft = RightToLeft.No;
            this.cmdSetR.Size = new Size(20, 20);
            this.cmdSetR.TabIndex = 1;
            this.cmdSetR.Tag = "Rail";
            this.cmdSetR.Text = ">";
            this.cmdSetR.UseVisualStyleBackColor = true;
            // 
            // cmdSetW
            // 
            this.cmdSetW.BackColor = SystemColors.Control;
            this.cmdSetW.Cursor = Cursors.Default;
            this.cmdSetW.ForeColor = SystemColors.ControlText;
            this.cmdSetW.Location = new Point(380, 150);
            this.cmdSetW.Name = "cmdSetW";
            this.cmdSetW.RightToLeft = RightToLeft.No;
            this.cmdSetW.Size = new Size(20, 20);
            this.cmdSetW.TabIndex = 5;
            this.cmdSetW.Tag = "Worktop";
            this.cmdSetW.Text = ">";
            this.cmdSetW.UseVisualStyleBackColor = true;
            this.cmdSetW.Visible = false;
            // 
            // cmdSetH
            // 
            this.cmdSetH.BackColor = SystemColors.Control;
            this.cmdSetH.Cursor = Cursors.Default;
            this.cmdSetH.ForeColor = SystemColors.ControlText;
            this.cmdSetH.Location = new Point(316, 36);
            this.cmdSetH.Name = "cmdSetH";
            this.cmdSetH.RightToLeft = RightToLeft.No;
            this.cmdSetH.Size = new Size(20, 20);
            this.cmdSetH.TabIndex = 4;
            this.cmdSetH.Tag = "Handle";
            this.cmdSetH.Text = ">";
            this.cmdSetH.UseVisualStyleBackColor = true;
            // 
            // cmdSetF
            // 
            this.cmdSetF.BackColor = SystemColors.Control;
            this.cmdSetF.Cursor = Cursors.Default;
            this.cmdSetF.ForeColor = SystemColors.ControlText;
            this.cmdSetF.Location = new Point(252, 36);
            this.cmdSetF.Name = "cmdSetF";
            this.cmdSetF.RightToLeft = RightToLeft.No;
            this.cmdSetF.Size = new Size(20, 20);
            this.cmdSetF.TabIndex = 3;
            this.cmdSetF.Tag = "Fascia";
            this.cmdSetF.Text = ">";
            this.cmdSetF.UseVisualStyleBackColor = true;
            // 
            // lblUseFC
            // 
            this.lblUseFC.AutoSize = true;
            this.lblUseFC.Cursor = Cursors.Default;
            this.lblUseFC.ForeColor = SystemColors.ControlText;
            this.lblUseFC.Location = new Point(150, 166);
            this.lblUseFC.Name = "lblUseFC";
            this.lblUseFC.RightToLeft = RightToLeft.No;
            this.lblUseFC.Size = new Size(110, 13);
            this.lblUseFC.TabIndex = 6;
            this.lblUseFC.Text = "Use fascia colour for :";
            this.lblUseFC.Visible = false;
            // 
            // cmdLoad
            // 
            this.cmdLoad.BackColor = SystemColors.Control;
            this.cmdLoad.Cursor = Cursors.Default;
            this.cmdLoad.ForeColor = SystemColors.ControlText;
            this.cmdLoad.Location = new Point(105, 403);
            this.cmdLoad.Name = "cmdLoad";
            this.cmdLoad.RightToLeft = RightToLeft.No;
            this.cmdLoad.Size = new Size(85, 25);
            this.cmdLoad.TabIndex = 2;
            this.cmdLoad.Text = "&Load Defaults";
            this.cmdLoad.UseVisualStyleBackColor = true;
            // 
            // cmdSave
            // 
            this.cmdSave.BackColor = SystemColors.Control;
            this.cmdSave.Cursor = Cursors.Default;
            this.cmdSave.ForeColor = SystemColors.ControlText;
            this.cmdSave.Location = new Point(6, 403);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.RightToLeft = RightToLeft.No;
            this.cmdSave.Size = new Size(93, 25);
            this.cmdSave.TabIndex = 1;
            this.cmdSave.Text = "&Save As Default";
            this.cmdSave.UseVisualStyleBackColor = true;
            // 
            // cmdCancel
            // 
            this.cmdCancel.BackColor = SystemColors.Control;
            this.cmdCancel.Cursor = Cursors.Default;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.ForeColor = SystemColors.ControlText;
            this.cmdCancel.Location = new Point(420, 403);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = RightToLeft.No;
            this.cmdCancel.Size = new Size(73, 25);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // cmdOK
            // 
            this.cmdOK.BackColor = SystemColors.Control;
            this.cmdOK.Cursor = Cursors.Default;
            this.cmdOK.ForeColor = SystemColors.ControlText;
            this.cmdOK.Location = new Point(341, 403);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.RightToLeft = RightToLeft.No;
            this.cmdOK.Size = new Size(73, 25);
            this.cmdOK.TabIndex = 3;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            // 
            // chkTD175
            // 
            this.chkTD175.AutoSize = true;
            this.chkTD175.Cursor = Cursors.Default;
            this.chkTD175.ForeColor = SystemColors.ControlText;
            this.chkTD175.Location = new Point(14, 225);
            this.chkTD175.Name = "chkTD175";
            this.chkTD175.RightToLeft = RightToLeft.No;
            this.chkTD175.Size = new Size(196, 17);
            this.chkTD175.TabIndex = 6;
            this.chkTD175.Text = "Use 175 Top Drawer Instead of 140";
            this.chkTD175.UseVisualStyleBackColor = true;
            // 
            // txtWDFL
            // 
            this.txtWDFL.AcceptsReturn = true;
            this.txtWDFL.BackColor = SystemColors.Window;
            this.txtWDFL.Cursor = Cursors.IBeam;
            this.txtWDFL.ForeColor = SystemColors.WindowText;
            this.txtWDFL.Location = new Point(14, 181);
            this.txtWDFL.MaxLength = 0;
            this.txtWDFL.Name = "txtWDFL";
            this.txtWDFL.RightToLeft = RightToLeft.No;
            this.txtWDFL.Size = new Size(69, 20);
            this.txtWDFL.TabIndex = 5;
            this.txtWDFL.Text = "0";
            // 
            // txtWT
            // 
            this.txtWT.AcceptsReturn = true;
            this.txtWT.BackColor = SystemColors.Window;
            this.txtWT.Cursor = Cursors.IBeam;
            this.txtWT.ForeColor = SystemColors.WindowText;
            this.txtWT.Location = new Point(14, 117);
            this.txtWT.MaxLength = 0;
            this.txtWT.Name = "txtWT";
            this.txtWT.RightToLeft = RightToLeft.No;
            this.txtWT.Size = new Size(69, 20);
            this.txtWT.TabIndex = 3;
            this.txtWT.Text = "0";
            // 
            // txtWTO
            // 
            this.txtWTO.AcceptsReturn = true;
            this.txtWTO.BackColor = SystemColors.Window;
            this.txtWTO.Cursor = Cursors.IBeam;
            this.txtWTO.ForeColor = SystemColors.WindowText;
            this.txtWTO.Location = new Point(14, 149);
            this.txtWTO.MaxLength = 0;
            this.txtWTO.Name = "txtWTO";
            this.txtWTO.RightToLeft = RightToLeft.No;
            this.txtWTO.Size = new Size(69, 20);
            this.txtWTO.TabIndex = 4;
            this.txtWTO.Text = "0";
            // 
            // txtCW
            // 
            this.txtCW.AcceptsReturn = true;
            this.txtCW.BackColor = SystemColors.Window;
            this.txtCW.Cursor = Cursors.IBeam;
            this.txtCW.ForeColor = SystemColors.WindowText;
            this.txtCW.Location = new Point(14, 53);
            this.txtCW.MaxLength = 0;
            this.txtCW.Name = "txtCW";
            this.txtCW.RightToLeft = RightToLeft.No;
            this.txtCW.Size = new Size(69, 20);
            this.txtCW.TabIndex = 1;
            this.txtCW.Text = "0";
            // 
            // txtCH
            // 
            this.txtCH.AcceptsReturn = true;
            this.txtCH.BackColor = SystemColors.Window;
            this.txtCH.Cursor = Cursors.IBeam;
            this.txtCH.ForeColor = SystemColors.WindowText;
            this.txtCH.Location = new Point(14, 21);
            this.txtCH.MaxLength = 0;
            this.txtCH.Name = "txtCH";
            this.txtCH.RightToLeft = RightToLeft.No;
            this.txtCH.Size = new Size(69, 20);
            this.txtCH.TabIndex = 0;
            this.txtCH.Text = "0";
            // 
            // fraUnits
            // 
            this.fraUnits.Controls.Add(this.optFeet);
            this.fraUnits.Controls.Add(this.optInch);
            this.fraUnits.ForeColor = SystemColors.ControlText;
            this.fraUnits.Location = new Point(266, 12);
            this.fraUnits.Name = "fraUnits";
            this.fraUnits.RightToLeft = RightToLeft.No;
            this.fraUnits.Size = new Size(117, 81);
            this.fraUnits.TabIndex = 65;
            this.fraUnits.TabStop = false;
            this.fraUnits.Text = "Distance units";
            this.fraUnits.Visible = false;
            // 
            // optFeet
            // 
            this.optFeet.AutoSize = true;
            this.optFeet.Checked = true;
            this.optFeet.Cursor = Cursors.Default;
            this.optFeet.ForeColor = SystemColors.ControlText;
            this.optFeet.Location = new Point(12, 20);
            this.optFeet.Name = "optFeet";
            this.optFeet.RightToLeft = RightToLeft.No;
            this.optFeet.Size = new Size(83, 17);
            this.optFeet.TabIndex = 67;
            this.optFeet.TabStop = true;
            this.optFeet.Text = "Feet/Inches";
            this.optFeet.UseVisualStyleBackColor = true;
            // 
            // optInch
            // 
            this.optInch.AutoSize = true;
            this.optInch.Cursor = Cursors.Default;
            this.optInch.ForeColor = SystemColors.ControlText;
            this.optInch.Location = new Point(12, 52);
            this.optInch.Name = "optInch";
            this.optInch.RightToLeft = RightToLeft.No;
            this.optInch.Size = new Size(57, 17);
            this.optInch.TabIndex = 66;
            this.optInch.TabStop = true;
            this.optInch.Text = "Inches";
            this.optInch.UseVisualStyleBackColor = true;
            // 
            // txtWUDFL
            // 
            this.txtWUDFL.AcceptsReturn = true;
            this.txtWUDFL.BackColor = SystemColors.Window;
            this.txtWUDFL.Cursor = Cursors.IBeam;
            this.txtWUDFL.ForeColor = SystemColors.WindowText;
            this.txtWUDFL.Location = new Point(14, 85);
            this.txtWUDFL.MaxLength = 0;
            this.txtWUDFL.Name = "txtWUDFL";
            this.txtWUDFL.RightToLeft = RightToLeft.No;
            this.txtWUDFL.Size = new Size(69, 20);
            this.txtWUDFL.TabIndex = 2;
            this.txtWUDFL.Text = "0";
            // 
            // lblWDFL
            // 
            this.lblWDFL.AutoSize = true;
            this.lblWDFL.Cursor = Cursors.Default;
            this.lblWDFL.ForeColor = SystemColors.ControlText;
            this.lblWDFL.Location = new Point(94, 185);
            this.lblWDFL.Name = "lblWDFL";
            this.lblWDFL.RightToLeft = RightToLeft.No;
            this.lblWDFL.Size = new Size(142, 13);
            this.lblWDFL.TabIndex = 77;
            this.lblWDFL.Text = "Worktop Distance from Floor";
            // 
            // lblWT
            // 
            this.lblWT.AutoSize = true;
            this.lblWT.Cursor = Cursors.Default;
            this.lblWT.ForeColor = SystemColors.ControlText;
            this.lblWT.Location = new Point(94, 121);
            this.lblWT.Name = "lblWT";
            this.lblWT.RightToLeft = RightToLeft.No;
            this.lblWT.Size = new Size(100, 13);
            this.lblWT.TabIndex = 76;
            this.lblWT.Text = "Worktop Thickness";
            // 
            // lblWTO
            // 
            this.lblWTO.AutoSize = true;
            this.lblWTO.Cursor = Cursors.Default;
            this.lblWTO.ForeColor = SystemColors.ControlText;
            this.lblWTO.Location = new Point(94, 153);
            this.lblWTO.Name = "lblWTO";
            this.lblWTO.RightToLeft = RightToLeft.No;
            this.lblWTO.Size = new Size(168, 13);
            this.lblWTO.TabIndex = 75;
            this.lblWTO.Text = "Worktop Overhang (from Carcass)";
            // 
            // lblCW
            // 
            this.lblCW.AutoSize = true;
            this.lblCW.Cursor = Cursors.Default;
            this.lblCW.ForeColor = SystemColors.ControlText;
            this.lblCW.Location = new Point(94, 57);
            this.lblCW.Name = "lblCW";
            this.lblCW.RightToLeft = RightToLeft.No;
            this.lblCW.Size = new Size(93, 13);
            this.lblCW.TabIndex = 73;
            this.lblCW.Text = "Cornice Overhang";
            // 
            // lblCH
            // 
            this.lblCH.AutoSize = true;
            this.lblCH.Cursor = Cursors.Default;
            this.lblCH.ForeColor = SystemColors.ControlText;
            this.lblCH.Location = new Point(94, 25);
            this.lblCH.Name = "lblCH";
            this.lblCH.RightToLeft = RightToLeft.No;
            this.lblCH.Size = new Size(77, 13);
            this.lblCH.TabIndex = 72;
            this.lblCH.Text = "Cornice Height";
            // 
            // lblWUDFL
            // 
            this.lblWUDFL.AutoSize = true;
            this.lblWUDFL.Cursor = Cursors.Default;
            this.lblWUDFL.ForeColor = SystemColors.ControlText;
            this.lblWUDFL.Location = new Point(94, 89);
            this.lblWUDFL.Name = "lblWUDFL";
            this.lblWUDFL.RightToLeft = RightToLeft.No;
            this.lblWUDFL.Size = new Size(185, 13);
            this.lblWUDFL.TabIndex = 51;
            this.lblWUDFL.Text = "Wall Unit/Cornice Distance from Floor";
            // 
            // fraBUHandle
            // 
            this.fraBUHandle.Controls.Add(this.optBUHandleH);
            this.fraBUHandle.Controls.Add(this.optBUHandleM);
            this.fraBUHandle.Controls.Add(this.optBUHandleC);
            this.fraBUHandle.ForeColor = SystemColors.ControlText;
            this.fraBUHandle.Location = new Point(9, 55);
            this.fraBUHandle.Name = "fraBUHandle";
            this.fraBUHandle.RightToLeft = RightToLeft.No;
            this.fraBUHandle.Size = new Size(248, 105);
            this.fraBUHandle.TabIndex = 36;
            this.fraBUHandle.TabStop = false;
            this.fraBUHandle.Text = "Bridging Unit Handle Position";
            // 
            // optBUHandleH
            // 
            this.optBUHandleH.AutoSize = true;
            this.optBUHandleH.Cursor = Cursors.Default;
            this.optBUHandleH.ForeColor = SystemColors.ControlText;
            this.optBUHandleH.Location = new Point(12, 48);
            this.optBUHandleH.Name = "optBUHandleH";
            this.optBUHandleH.RightToLeft = RightToLeft.No;
            this.optBUHandleH.Size = new Size(148, 17);
            this.optBUHandleH.TabIndex = 38;
            this.optBUHandleH.TabStop = true;
            this.optBUHandleH.Text = "Bottom Centre (Horizontal)";
            this.optBUHandleH.UseVisualStyleBackColor = true;
            // 
            // optBUHandleM
            // 
            this.optBUHandleM.AutoSize = true;
            this.optBUHandleM.Cursor = Cursors.Default;
            this.optBUHandleM.ForeColor = SystemColors.ControlText;
            this.optBUHandleM.Location = new Point(12, 72);
            this.optBUHandleM.Name = "optBUHandleM";
            this.optBUHandleM.RightToLeft = RightToLeft.No;
            this.optBUHandleM.Size = new Size(124, 17);
            this.optBUHandleM.TabIndex = 39;
            this.optBUHandleM.TabStop = true;
            this.optBUHandleM.Text = "Side Centre (Vertical)";
            this.optBUHandleM.UseVisualStyleBackColor = true;
            // 
            // optBUHandleC
            // 
            this.optBUHandleC.AutoSize = true;
            this.optBUHandleC.Checked = true;
            this.optBUHandleC.Cursor = Cursors.Default;
            this.optBUHandleC.ForeColor = SystemColors.ControlText;
            this.optBUHandleC.Location = new Point(12, 24);
            this.optBUHandleC.Name = "optBUHandleC";
            this.optBUHandleC.RightToLeft = RightToLeft.No;
            this.optBUHandleC.Size = new Size(136, 17);
            this.optBUHandleC.TabIndex = 37;
            this.optBUHandleC.TabStop = true;
            this.optBUHandleC.Text = "Bottom Corner (Vertical)";
            this.optBUHandleC.UseVisualStyleBackColor = true;
            // 
            // fraRobeHandle
            // 
            this.fraRobeHandle.Controls.Add(this.optHandleV);
            this.fraRobeHandle.Controls.Add(this.optHandleH);
            this.fraRobeHandle.ForeColor = SystemColors.ControlText;
            this.fraRobeHandle.Location = new Point(268, 55);
            this.fraRobeHandle.Name = "fraRobeHandle";
            this.fraRobeHandle.RightToLeft = RightToLeft.No;
            this.fraRobeHandle.Size = new Size(201, 105);
            this.fraRobeHandle.TabIndex = 40;
            this.fraRobeHandle.TabStop = false;
            this.fraRobeHandle.Text = "Robe Handle Position";
            // 
            // optHandleV
            // 
            this.optHandleV.AutoSize = true;
            this.optHandleV.Checked = true;
            this.optHandleV.Cursor = Cursors.Default;
            this.optHandleV.ForeColor = SystemColors.ControlText;
            this.optHandleV.Location = new Point(12, 24);
            this.optHandleV.Name = "optHandleV";
            this.optHandleV.RightToLeft = RightToLeft.No;
            this.optHandleV.Size = new Size(90, 17);
            this.optHandleV.TabIndex = 41;
            this.optHandleV.TabStop = true;
            this.optHandleV.Text = "Side (Vertical)";
            this.optHandleV.UseVisualStyleBackColor = true;
            // 
            // optHandleH
            // 
            this.optHandleH.AutoSize = true;
            this.optHandleH.Cursor = Cursors.Default;
            this.optHandleH.ForeColor = SystemColors.ControlText;
            this.optHandleH.Location = new Point(12, 48);
            this.optHandleH.Name = "optHandleH";
            this.optHandleH.RightToLeft = RightToLeft.No;
            this.optHandleH.Size = new Size(114, 17);
            this.optHandleH.TabIndex = 42;
            this.optHandleH.TabStop = true;
            this.optHandleH.Text = "Central (Horizontal)";
            this.optHandleH.UseVisualStyleBackColor = true;
            // 
            // fraFiller
            // 
            this.fraFiller.Controls.Add(this.optFullHeight);
            this.fraFiller.Controls.Add(this.optFillerWall);
            this.fraFiller.Controls.Add(this.optFillerUnit);
            this.fraFiller.Controls.Add(this.optFillerNone);
            this.fraFiller.ForeColor = SystemColors.ControlText;
            this.fraFiller.Location = new Point(9, 171);
            this.fraFiller.Name = "fraFiller";
            this.fraFiller.RightToLeft = RightToLeft.No;
            this.fraFiller.Size = new Size(461, 132);
            this.fraFiller.TabIndex = 43;
            this.fraFiller.TabStop = false;
            this.fraFiller.Text = "Robe/Ceiling Filler";
            // 
            // optFullHeight
            // 
            this.optFullHeight.AutoSize = true;
            this.optFullHeight.Cursor = Cursors.Default;
            this.optFullHeight.ForeColor = SystemColors.ControlText;
            this.optFullHeight.Location = new Point(12, 96);
            this.optFullHeight.Name = "optFullHeight";
            this.optFullHeight.RightToLeft = RightToLeft.No;
            this.optFullHeight.Size = new Size(170, 17);
            this.optFullHeight.TabIndex = 47;
            this.optFullHeight.TabStop = true;
            this.optFullHeight.Text = "Make Robes To Ceiling Height";
            this.optFullHeight.UseVisualStyleBackColor = true;
            // 
            // optFillerWall
            // 
            this.optFillerWall.AutoSize = true;
            this.optFillerWall.Cursor = Cursors.Default;
            this.optFillerWall.ForeColor = SystemColors.ControlText;
            this.optFillerWall.Location = new Point(12, 72);
            this.optFillerWall.Name = "optFillerWall";
            this.optFillerWall.RightToLeft = RightToLeft.No;
            this.optFillerWall.Size = new Size(141, 17);
            this.optFillerWall.TabIndex = 46;
            this.optFillerWall.TabStop = true;
            this.optFillerWall.Text = "Filler Panel in Wall Finish";
            this.optFillerWall.UseVisualStyleBackColor = true;
            // 
            // optFillerUnit
            // 
            this.optFillerUnit.AutoSize = true;
            this.optFillerUnit.Cursor = Cursors.Default;
            this.optFillerUnit.ForeColor = SystemColors.ControlText;
            this.optFillerUnit.Location = new Point(12, 48);
            this.optFillerUnit.Name = "optFillerUnit";
            this.optFillerUnit.RightToLeft = RightToLeft.No;
            this.optFillerUnit.Size = new Size(149, 17);
            this.optFillerUnit.TabIndex = 45;
            this.optFillerUnit.TabStop = true;
            this.optFillerUnit.Text = "Filler Panel in Unit Material";
            this.optFillerUnit.UseVisualStyleBackColor = true;
            // 
            // optFillerNone
            // 
            this.optFillerNone.AutoSize = true;
            this.optFillerNone.Checked = true;
            this.optFillerNone.Cursor = Cursors.Default;
            this.optFillerNone.ForeColor = SystemColors.ControlText;
            this.optFillerNone.Location = new Point(12, 24);
            this.optFillerNone.Name = "optFillerNone";
            this.optFillerNone.RightToLeft = RightToLeft.No;
            this.optFillerNone.Size = new Size(51, 17);
            this.optFillerNone.TabIndex = 44;
            this.optFillerNone.TabStop = true;
            this.optFillerNone.Text = "None";
            this.optFillerNone.UseVisualStyleBackColor = true;
            // 
            // chkWorktop
            // 
            this.chkWorktop.Cursor = Cursors.Default;
            this.chkWorktop.ForeColor = SystemColors.ControlText;
            this.chkWorktop.Location = new Point(20, 19);
            this.chkWorktop.Name = "chkWorktop";
            this.chkWorktop.RightToLeft = RightToLeft.No;
            this.chkWorktop.Size = new Size(152, 17);
            this.chkWorktop.TabIndex = 35;
            this.chkWorktop.Text = "Automatic worktop";
            this.chkWorktop.UseVisualStyleBackColor = true;
            // 
            // fraExport
            // 
            this.fraExport.Controls.Add(this.chkExportPrices);
            this.fraExport.Controls.Add(this.chkExportExtras);
            this.fraExport.ForeColor = SystemColors.ControlText;
            this.fraExport.Location = new Point(262, 185);
            this.fraExport.Name = "fraExport";
            this.fraExport.RightToLeft = RightToLeft.No;
            this.fraExport.Size = new Size(208, 165);
            this.fraExport.TabIndex = 89;
            this.fraExport.TabStop = false;
            this.fraExport.Text = "Schedule Export";
            // 
            // chkExportPrices
            // 
            this.chkExportPrices.AutoSize = true;
            this.chkExportPrices.Cursor = Cursors.Default;
            this.chkExportPrices.ForeColor = SystemColors.ControlText;
            this.chkExportPrices.Location = new Point(20, 60);
            this.chkExportPrices.Name = "chkExportPrices";
            this.chkExportPrices.RightToLeft = RightToLeft.No;
            this.chkExportPrices.Size = new Size(93, 17);
            this.chkExportPrices.TabIndex = 91;
            this.chkExportPrices.Text = "Include Prices";
            this.chkExportPrices.UseVisualStyleBackColor = true;
            // 
            // chkExportExtras
            // 
            this.chkExportExtras.AutoSize = true;
            this.chkExportExtras.Cursor = Cursors.Default;
            this.chkExportExtras.ForeColor = SystemColors.ControlText;
            this.chkExportExtras.Location = new Point(20, 28);
            this.chkExportExtras.Name = "chkExportExtras";
            this.chkExportExtras.RightToLeft = RightToLeft.No;
            this.chkExportExtras.Size = new Size(93, 17);
            this.chkExportExtras.TabIndex = 90;
            this.chkExportExtras.Text = "Include Extras";
            this.chkExportExtras.UseVisualStyleBackColor = true;
            // 
            // fraSnap
            // 
            this.fraSnap.Controls.Add(this.optOutline);
            this.fraSnap.Controls.Add(this.optCarcass);
            this.fraSnap.ForeColor = SystemColors.ControlText;
            this.fraSnap.Location = new Point(9, 185);
            this.fraSnap.Name = "fraSnap";
            this.fraSnap.RightToLeft = RightToLeft.No;
            this.fraSnap.Size = new Size(243, 165);
            this.fraSnap.TabIndex = 85;
            this.fraSnap.TabStop = false;
            this.fraSnap.Text = "Snap and Align";
            // 
            // optOutline
            // 
            this.optOutline.AutoSize = true;
            this.optOutline.Cursor = Cursors.Default;
            this.optOutline.ForeColor = SystemColors.ControlText;
            this.optOutline.Location = new Point(16, 60);
            this.optOutline.Name = "optOutline";
            this.optOutline.RightToLeft = RightToLeft.No;
            this.optOutline.Size = new Size(190, 17);
            this.optOutline.TabIndex = 87;
            this.optOutline.TabStop = true;
            this.optOutline.Text = "Using Unit Outline (including doors)";
            this.optOutline.UseVisualStyleBackColor = true;
            // 
            // optCarcass
            // 
            this.optCarcass.AutoSize = true;
            this.optCarcass.Cursor = Cursors.Default;
            this.optCarcass.ForeColor = SystemColors.ControlText;
            this.optCarcass.Location = new Point(16, 28);
            this.optCarcass.Name = "optCarcass";
            this.optCarcass.RightToLeft = RightToLeft.No;
            this.optCarcass.Size = new Size(129, 17);
            this.optCarcass.TabIndex = 86;
            this.optCarcass.TabStop = true;
            this.optCarcass.Text = "Using Carcass Outline";
            this.optCarcass.UseVisualStyleBackColor = true;
            // 
            // fraPrint
            // 
            this.fraPrint.Controls.Add(this.chkPrintCodes);
            this.fraPrint.Controls.Add(this.chkHighRes);
            this.fraPrint.Controls.Add(this.lblHighRes);
            this.fraPrint.ForeColor = SystemColors.ControlText;
            this.fraPrint.Location = new Point(9, 9);
            this.fraPrint.Name = "fraPrint";
            this.fraPrint.RightToLeft = RightToLeft.No;
            this.fraPrint.Size = new Size(461, 165);
            this.fraPrint.TabIndex = 81;
            this.fraPrint.TabStop = false;
            this.fraPrint.Text = "Printing";
            // 
            // chkPrintCodes
            // 
            this.chkPrintCodes.AutoSize = true;
            this.chkPrintCodes.Cursor = Cursors.Default;
            this.chkPrintCodes.ForeColor = SystemColors.ControlText;
            this.chkPrintCodes.Location = new Point(16, 24);
            this.chkPrintCodes.Name = "chkPrintCodes";
            this.chkPrintCodes.RightToLeft = RightToLeft.No;
            this.chkPrintCodes.Size = new Size(141, 17);
            this.chkPrintCodes.TabIndex = 82;
            this.chkPrintCodes.Text = "Print Unit Codes on Plan";
            this.chkPrintCodes.UseVisualStyleBackColor = true;
            // 
            // chkHighRes
            // 
            this.chkHighRes.AutoSize = true;
            this.chkHighRes.Cursor = Cursors.Default;
            this.chkHighRes.ForeColor = SystemColors.ControlText;
            this.chkHighRes.Location = new Point(16, 52);
            this.chkHighRes.Name = "chkHighRes";
            this.chkHighRes.RightToLeft = RightToLeft.No;
            this.chkHighRes.Size = new Size(227, 17);
            this.chkHighRes.TabIndex = 83;
            this.chkHighRes.Text = "Use High Resolution Printing for 3-D Views";
            this.chkHighRes.UseVisualStyleBackColor = true;
            // 
            // lblHighRes
            // 
            this.lblHighRes.Cursor = Cursors.Default;
            this.lblHighRes.ForeColor = SystemColors.ControlText;
            this.lblHighRes.Location = new Point(15, 78);
            this.lblHighRes.Name = "lblHighRes";
            this.lblHighRes.RightToLeft = RightToLeft.No;
            this.lblHighRes.Size = new Size(421, 70);
            this.lblHighRes.TabIndex = 84;
            this.lblHighRes.Text = resources.GetString("lblHighRes.Text");
            // 
            // TabControl1
            // 
            this.TabControl1.Controls.Add(this.tabAppearance);
            this.TabControl1.Controls.Add(this.tabDims);
            this.TabControl1.Controls.Add(this.tabPlinth);
            this.TabControl1.Controls.Add(this.tabGeneral);
            this.TabControl1.Controls.Add(this.tabBedroom);
            this.TabControl1.Location = new Point(6, 6);
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.SelectedIndex = 0;
            this.TabControl1.Size = new Size(487, 391);
            this.TabControl1.TabIndex = 0;
            // 
            // tabAppearance
            // 
            this.tabAppearance.Controls.Add(this.fraHandle);
            this.tabAppearance.Controls.Add(this.fraDoor);
            this.tabAppearance.Controls.Add(this.fraFinish);
            this.tabAppearance.Location = new Point(4, 22);
            this.tabAppearance.Name = "tabAppearance";
            this.tabAppearance.Padding = new Padding(3);
            this.tabAppearance.Size = new Size(479, 365);
            this.tabAppearance.TabIndex = 0;
            this.tabAppearance.Text = "Appearance";
            this.tabAppearance.UseVisualStyleBackColor = true;
            // 
            // tabDims
            // 
            this.tabDims.Controls.Add(this.chkTD175);
            this.tabDims.Controls.Add(this.lblWUDFL);
            this.tabDims.Controls.Add(this.txtWDFL);
            this.tabDims.Controls.Add(this.lblCH);
            this.tabDims.Controls.Add(this.txtWT);
            this.tabDims.Controls.Add(this.lblCW);
            this.tabDims.Controls.Add(this.txtWTO);
            this.tabDims.Controls.Add(this.lblWTO);
            this.tabDims.Controls.Add(this.txtCW);
            this.tabDims.Controls.Add(this.lblWT);
            this.tabDims.Controls.Add(this.txtCH);
            this.tabDims.Controls.Add(this.lblWDFL);
            this.tabDims.Controls.Add(this.txtWUDFL);
            this.tabDims.Controls.Add(this.fraUnits);
            this.tabDims.Location = new Point(4, 22);
            this.tabDims.Name = "tabDims";
            this.tabDims.Padding = new Padding(3);
            this.tabDims.Size = new Size(479, 365);
            this.tabDims.TabIndex = 1;
            this.tabDims.Text = "Dimensions";
            this.tabDims.UseVisualStyleBackColor = true;
            // 
            // tabPlinth
            // 
            this.tabPlinth.Controls.Add(this.fraPelmet);
            this.tabPlinth.Controls.Add(this.fraPlinth);
            this.tabPlinth.Location = new Point(4, 22);
            this.tabPlinth.Name = "tabPlinth";
            this.tabPlinth.Size = new Size(479, 365);
            this.tabPlinth.TabIndex = 4;
            this.tabPlinth.Text = "Plinth & Pelmet";
            this.tabPlinth.UseVisualStyleBackColor = true;
            // 
            // fraPelmet
            // 
            this.fraPelmet.Controls.Add(this.lblLRH);
            this.fraPelmet.Controls.Add(this.txtLRH);
            this.fraPelmet.Controls.Add(this.chkRail);
            this.fraPelmet.ForeColor = SystemColors.ControlText;
            this.fraPelmet.Location = new Point(9, 185);
            this.fraPelmet.Name = "fraPelmet";
            this.fraPelmet.Size = new Size(461, 166);
            this.fraPelmet.TabIndex = 1;
            this.fraPelmet.TabStop = false;
            this.fraPelmet.Text = "Pelmet Options";
            // 
            // lblLRH
            // 
            this.lblLRH.AutoSize = true;
            this.lblLRH.Cursor = Cursors.Default;
            this.lblLRH.ForeColor = SystemColors.ControlText;
            this.lblLRH.Location = new Point(92, 73);
            this.lblLRH.Name = "lblLRH";
            this.lblLRH.RightToLeft = RightToLeft.No;
            this.lblLRH.Size = new Size(73, 13);
            this.lblLRH.TabIndex = 77;
            this.lblLRH.Text = "Pelmet Height";
            // 
            // txtLRH
            // 
            this.txtLRH.AcceptsReturn = true;
            this.txtLRH.Cursor = Cursors.IBeam;
            this.txtLRH.ForeColor = SystemColors.WindowText;
            this.txtLRH.Location = new Point(16, 69);
            this.txtLRH.MaxLength = 0;
            this.txtLRH.Name = "txtLRH";
            this.txtLRH.RightToLeft = RightToLeft.No;
            this.txtLRH.Size = new Size(69, 20);
            this.txtLRH.TabIndex = 5;
            this.txtLRH.Text = "0";
            // 
            // chkRail
            // 
            this.chkRail.AutoSize = true;
            this.chkRail.Checked = true;
            this.chkRail.CheckState = CheckState.Checked;
            this.chkRail.Cursor = Cursors.Default;
            this.chkRail.ForeColor = SystemColors.ControlText;
            this.chkRail.Location = new Point(16, 33);
            this.chkRail.Name = "chkRail";
            this.chkRail.RightToLeft = RightToLeft.No;
            this.chkRail.Size = new Size(128, 17);
            this.chkRail.TabIndex = 4;
            this.chkRail.Text = "Show Lighting Pelmet";
            this.chkRail.UseVisualStyleBackColor = true;
            // 
            // fraPlinth
            // 
            this.fraPlinth.Controls.Add(this.optPlinthNone);
            this.fraPlinth.Controls.Add(this.txtPLH);
            this.fraPlinth.Controls.Add(this.lblPLH);
            this.fraPlinth.Controls.Add(this.optLegs);
            this.fraPlinth.Controls.Add(this.optPlinth);
            this.fraPlinth.ForeColor = SystemColors.ControlText;
            this.fraPlinth.Location = new Point(9, 9);
            this.fraPlinth.Name = "fraPlinth";
            this.fraPlinth.Size = new Size(461, 165);
            this.fraPlinth.TabIndex = 0;
            this.fraPlinth.TabStop = false;
            this.fraPlinth.Text = "Plinth Options";
            // 
            // optPlinthNone
            // 
            this.optPlinthNone.AutoSize = true;
            this.optPlinthNone.Location = new Point(16, 88);
            this.optPlinthNone.Name = "optPlinthNone";
            this.optPlinthNone.Size = new Size(51, 17);
            this.optPlinthNone.TabIndex = 2;
            this.optPlinthNone.TabStop = true;
            this.optPlinthNone.Text = "None";
            this.optPlinthNone.UseVisualStyleBackColor = true;
            // 
            // txtPLH
            // 
            this.txtPLH.AcceptsReturn = true;
            this.txtPLH.BackColor = SystemColors.Window;
            this.txtPLH.Cursor = Cursors.IBeam;
            this.txtPLH.ForeColor = SystemColors.WindowText;
            this.txtPLH.Location = new Point(16, 124);
            this.txtPLH.MaxLength = 0;
            this.txtPLH.Name = "txtPLH";
            this.txtPLH.RightToLeft = RightToLeft.No;
            this.txtPLH.Size = new Size(69, 20);
            this.txtPLH.TabIndex = 3;
            this.txtPLH.Text = "0";
            // 
            // lblPLH
            // 
            this.lblPLH.Cursor = Cursors.Default;
            this.lblPLH.ForeColor = SystemColors.ControlText;
            this.lblPLH.Location = new Point(92, 128);
            this.lblPLH.Name = "lblPLH";
            this.lblPLH.RightToLeft = RightToLeft.No;
            this.lblPLH.Size = new Size(105, 17);
            this.lblPLH.TabIndex = 82;
            this.lblPLH.Text = "Plinth Height";
            // 
            // optLegs
            // 
            this.optLegs.AutoSize = true;
            this.optLegs.Location = new Point(16, 60);
            this.optLegs.Name = "optLegs";
            this.optLegs.Size = new Size(48, 17);
            this.optLegs.TabIndex = 1;
            this.optLegs.TabStop = true;
            this.optLegs.Text = "Legs";
            this.optLegs.UseVisualStyleBackColor = true;
            // 
            // optPlinth
            // 
            this.optPlinth.AutoSize = true;
            this.optPlinth.Location = new Point(16, 32);
            this.optPlinth.Name = "optPlinth";
            this.optPlinth.Size = new Size(51, 17);
            this.optPlinth.TabIndex = 0;
            this.optPlinth.TabStop = true;
            this.optPlinth.Text = "Plinth";
            this.optPlinth.UseVisualStyleBackColor = true;
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.fraExport);
            this.tabGeneral.Controls.Add(this.fraPrint);
            this.tabGeneral.Controls.Add(this.fraSnap);
            this.tabGeneral.Location = new Point(4, 22);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Size = new Size(479, 365);
            this.tabGeneral.TabIndex = 2;
            this.tabGeneral.Text = "General";
            this.tabGeneral.UseVisualStyleBackColor = true;
            // 
            // tabBedroom
            // 
            this.tabBedroom.Controls.Add(this.fraBUHandle);
            this.tabBedroom.Controls.Add(this.fraRobeHandle);
            this.tabBedroom.Controls.Add(this.chkWorktop);
            this.tabBedroom.Controls.Add(this.fraFiller);
            this.tabBedroom.Location = new Point(4, 22);
            this.tabBedroom.Name = "tabBedroom";
            this.tabBedroom.Size = new Size(479, 365);
            this.tabBedroom.TabIndex = 3;
            this.tabBedroom.Text = "Bedroom Unit Options";
            this.tabBedroom.UseVisualStyleBackColor = true;
            // 
            // frmOptions
            // 
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(500, 436);
            this.Controls.Add(this.TabControl1);
            this.Controls.Add(this.cmdLoad);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Cursor = Cursors.Default;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Location = new Point(277, 171);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOptions";
            this.RightToLeft = RightToLeft.No;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
            this.fraHandle.ResumeLayout(false);
            this.fraHandle.PerformLayout();
            this.fraDoor.ResumeLayout(false);
            this.fraDoor.PerformLayout();
            this.fraFinish.ResumeLayout(false);
            this.fraFinish.PerformLayout();
            this.fraUnits.ResumeLayout(false);
            this.fraUnits.PerformLayout();
            this.fraBUHandle.ResumeLayout(false);
            this.fraBUHandle.PerformLayout();
            this.fraRobeHandle.ResumeLayout(false);
            this.fraRobeHandle.PerformLayout();
            this.fraFiller.ResumeLayout(false);
            this.fraFiller.PerformLayout();
            this.fraExport.ResumeLayout(false);
            this.fraExport.PerformLayout();
            this.fraSnap.ResumeLayout(false);
            this.fraSnap.PerformLayout();
            this.fraPrint.ResumeLayout(false);
            this.fraPrint.PerformLayout();
            this.TabControl1.ResumeLayout(false);
            this.tabAppearance.ResumeLayout(false);
            this.tabDims.ResumeLayout(false);
            this.tabDims.PerformLayout();
            this.tabPlinth.ResumeLayout(false);
            this.fraPelmet.ResumeLayout(false);
            this.fraPelmet.PerformLayout();
            this.fraPlinth.ResumeLayout(false);
            this.fraPlinth.PerformLayout();
            this.tabGeneral.ResumeLayout(false);
            this.tabBedroom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private TabControl _TabControl1;

        /// <summary>
        /// Holds the five tab pages; Load removes tabBedroom from it before the form is first
        /// shown.
        /// </summary>
        internal virtual TabControl TabControl1
        {
            get
            {
                return _TabControl1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TabControl1 = value;
            }
        }

        private TabPage _tabAppearance;

        internal virtual TabPage tabAppearance
        {
            get
            {
                return _tabAppearance;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _tabAppearance = value;
            }
        }

        private TabPage _tabDims;

        internal virtual TabPage tabDims
        {
            get
            {
                return _tabDims;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _tabDims = value;
            }
        }

        private TabPage _tabGeneral;

        internal virtual TabPage tabGeneral
        {
            get
            {
                return _tabGeneral;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _tabGeneral = value;
            }
        }

        /// <summary>
        /// Removed from TabControl1 and disposed in Load, so its filler, handle position and
        /// worktop options are never shown to the user.
        /// </summary>
        private TabPage _tabBedroom;

        internal virtual TabPage tabBedroom
        {
            get
            {
                return _tabBedroom;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _tabBedroom = value;
            }
        }

        private Button _cmdSetP;

        public virtual Button cmdSetP
        {
            get
            {
                return _cmdSetP;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmdSetP != null)
                {
                    _cmdSetP.Click -= cmdSet_Click;
                }

                _cmdSetP = value;
                if (_cmdSetP != null)
                {
                    _cmdSetP.Click += cmdSet_Click;
                }
            }
        }

        private Button _cmdSetR;

        public virtual Button cmdSetR
        {
            get
            {
                return _cmdSetR;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmdSetR != null)
                {
                    _cmdSetR.Click -= cmdSet_Click;
                }

                _cmdSetR = value;
                if (_cmdSetR != null)
                {
                    _cmdSetR.Click += cmdSet_Click;
                }
            }
        }

        private Button _cmdSetC;

        public virtual Button cmdSetC
        {
            get
            {
                return _cmdSetC;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmdSetC != null)
                {
                    _cmdSetC.Click -= cmdSet_Click;
                }

                _cmdSetC = value;
                if (_cmdSetC != null)
                {
                    _cmdSetC.Click += cmdSet_Click;
                }
            }
        }

        private TabPage _tabPlinth;

        internal virtual TabPage tabPlinth
        {
            get
            {
                return _tabPlinth;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _tabPlinth = value;
            }
        }

        private GroupBox _fraPelmet;

        internal virtual GroupBox fraPelmet
        {
            get
            {
                return _fraPelmet;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _fraPelmet = value;
            }
        }

        private GroupBox _fraPlinth;

        internal virtual GroupBox fraPlinth
        {
            get
            {
                return _fraPlinth;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _fraPlinth = value;
            }
        }

        private RadioButton _optLegs;

        internal virtual RadioButton optLegs
        {
            get
            {
                return _optLegs;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optLegs = value;
            }
        }

        private RadioButton _optPlinth;

        internal virtual RadioButton optPlinth
        {
            get
            {
                return _optPlinth;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optPlinth = value;
            }
        }

        private TextBox _txtPLH;

        public virtual TextBox txtPLH
        {
            get
            {
                return _txtPLH;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtPLH = value;
            }
        }

        private Label _lblPLH;

        public virtual Label lblPLH
        {
            get
            {
                return _lblPLH;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblPLH = value;
            }
        }

        private Label _lblLRH;

        public virtual Label lblLRH
        {
            get
            {
                return _lblLRH;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblLRH = value;
            }
        }

        private TextBox _txtLRH;

        public virtual TextBox txtLRH
        {
            get
            {
                return _txtLRH;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtLRH = value;
            }
        }

        /// <summary>
        /// The only pelmet control with a handler: toggling it enables or disables the pelmet
        /// height box txtLRH.
        /// </summary>
        private CheckBox _chkRail;

        public virtual CheckBox chkRail
        {
            get
            {
                return _chkRail;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_chkRail != null)
                {
                    _chkRail.CheckedChanged -= chkRail_CheckedChanged;
                }

                _chkRail = value;
                if (_chkRail != null)
                {
                    _chkRail.CheckedChanged += chkRail_CheckedChanged;
                }
            }
        }

        /// <summary>
        /// Marks the no-plinth choice as bit 512. optPlinth has no bit and is selected only when
        /// both 2 and 512 are clear.
        /// </summary>
        private RadioButton _optPlinthNone;

        internal virtual RadioButton optPlinthNone
        {
            get
            {
                return _optPlinthNone;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optPlinthNone = value;
            }
        }

        /// <summary>
        /// Validates all eight dimension boxes and packs the check box and option states into one
        /// short bit mask. It then writes both to modMain.Def when fDefault is true, or to
        /// modMain.Room otherwise. It returns false as soon as a box is rejected and before
        /// anything is written, so a bad value leaves both targets unchanged; callers use that
        /// result to keep the dialog open or to skip the file write.
        /// </summary>
        private bool SaveSettings(bool fDefault = false)
        {
            // Each local receives its box's parsed value through CheckDim's ref parameter and
            // stays 0 if validation stops before reaching that box.
            int surfHeight = 0;
            int wallUnitDFL = 0;
            int corniceHeight = 0;
            int corniceWidth = 0;
            int railHeight = 0;
            int worktopDFL = 0;
            int worktopOverhang = 0;
            int plinthHeight = 0;
            short flags = 0;

            // A true result from CheckDim means the box was rejected. Each call passes two integer
            // bounds, two fractional bounds and the label used for that box. The boxes are checked
            // in this fixed order, and the first rejection ends the method without checking the
            // rest.
            if (modInput.CheckDim(txtWT, 6, 100, 0.25f, 4f, "Worktop thickness", ref surfHeight))
                return false;
            if (modInput.CheckDim(txtWUDFL, 900, 5000, 36f, 192f, "Wall Unit Distance from Floor", ref wallUnitDFL))
                return false;
            if (modInput.CheckDim(txtCH, 12, 300, 0.5f, 12f, "Cornice Height", ref corniceHeight))
                return false;
            if (modInput.CheckDim(txtCW, 0, 300, 0f, 12f, "Cornice Width", ref corniceWidth))
                return false;
            if (modInput.CheckDim(txtLRH, 0, 300, 0f, 12f, "Lighting Rail Height", ref railHeight))
                return false;
            if (modInput.CheckDim(txtWDFL, 100, 3000, 4f, 120f, "Worktop Distance from Floor", ref worktopDFL))
                return false;
            if (modInput.CheckDim(txtWTO, 0, 100, 0f, 4f, "Worktop overhang", ref worktopOverhang))
                return false;
            if (modInput.CheckDim(txtPLH, 0, 300, 0f, 12f, "Plinth height", ref plinthHeight))
                return false;

            // Bit 1 is assigned rather than OR-ed because flags is still 0 at this point. The bits
            // are: 1 pelmet rail, 32 the 175 top drawer, 2 legs, 512 no plinth, 4, 8 and 16 the
            // three filler choices, 64 the horizontal robe handle, and 128 and 256 the two
            // non-corner bridging handle positions. For example, rail on, legs and a horizontal
            // robe handle give 1 | 2 | 64 = 67.
            if (chkRail.Checked)
                flags = 1;
            if (chkTD175.Checked)
                flags = (short)(flags | 32);
            if (optLegs.Checked)
                flags = (short)(flags | 2);
            if (optPlinthNone.Checked)
                flags = (short)(flags | 512);
            if (optFillerUnit.Checked)
                flags = (short)(flags | 4);
            if (optFillerWall.Checked)
                flags = (short)(flags | 8);
            if (optFullHeight.Checked)
                flags = (short)(flags | 16);
            if (optHandleH.Checked)
                flags = (short)(flags | 64);
            if (optBUHandleH.Checked)
                flags = (short)(flags | 128);
            if (optBUHandleM.Checked)
                flags = (short)(flags | 256);

            // Both branches write the same nine fields; only the receiving object differs.
            if (fDefault)
            {
                CDefaults def = modMain.Def;
                def.CornHeight = corniceHeight;
                def.CornWidth = corniceWidth;
                def.Flags = flags;
                def.lRailHeight = railHeight;
                def.sDFL = worktopDFL;
                def.surfHeight = surfHeight;
                def.wUnitDFL = wallUnitDFL;
                def.WorktopOverhang = worktopOverhang;
                def.PLHeight = plinthHeight;
            }
            else
            {
                CRoom room = modMain.Room;
                room.CornHeight = corniceHeight;
                room.CornWidth = corniceWidth;
                room.Flags = flags;
                room.lRailHeight = railHeight;
                room.sDFL = worktopDFL;
                room.surfHeight = surfHeight;
                room.wUnitDFL = wallUnitDFL;
                room.WorktopOverhang = worktopOverhang;
                room.PLHeight = plinthHeight;
            }

            return true;
        }

        /// <summary>
        /// SaveSettings' counterpart: fills the boxes and options from modMain.Def when fDefaults
        /// is true, otherwise from modMain.Room. An option with no bit is chosen when its sibling
        /// bits are clear.
        /// </summary>
        private void LoadSettings(bool fDefaults)
        {
            // Every local is assigned in both branches below, so the reads after the if/else
            // always see a value from Def or Room.
            int surfHeight, wallUnitDFL, corniceHeight, corniceWidth, railHeight, worktopDFL, worktopOverhang, plinthHeight;
            short flags;

            if (fDefaults)
            {
                CDefaults def = modMain.Def;
                corniceHeight = def.CornHeight;
                corniceWidth = def.CornWidth;
                flags = def.Flags;
                railHeight = def.lRailHeight;
                worktopDFL = def.sDFL;
                surfHeight = def.surfHeight;
                wallUnitDFL = def.wUnitDFL;
                worktopOverhang = def.WorktopOverhang;
                plinthHeight = def.PLHeight;
            }
            else
            {
                CRoom room = modMain.Room;
                corniceHeight = room.CornHeight;
                corniceWidth = room.CornWidth;
                flags = room.Flags;
                railHeight = room.lRailHeight;
                worktopDFL = room.sDFL;
                surfHeight = room.surfHeight;
                wallUnitDFL = room.wUnitDFL;
                worktopOverhang = room.WorktopOverhang;
                plinthHeight = room.PLHeight;
            }

            // OutputDim is the display counterpart of CheckDim. When the height boxes' TextChanged
            // handlers are already attached, as during Load Defaults, any text change here also
            // sets mfSortDirty.
            modInput.OutputDim(txtWT, surfHeight);
            modInput.OutputDim(txtWUDFL, wallUnitDFL);
            modInput.OutputDim(txtCH, corniceHeight);
            modInput.OutputDim(txtCW, corniceWidth);
            modInput.OutputDim(txtLRH, railHeight);
            modInput.OutputDim(txtWDFL, worktopDFL);
            modInput.OutputDim(txtWTO, worktopOverhang);
            modInput.OutputDim(txtPLH, plinthHeight);

            // Each check box maps straight to one bit: set means checked, clear means unchecked.
            chkRail.Checked = (flags & 1) != 0;
            chkTD175.Checked = (flags & 32) != 0;
            // Each radio group tests its bits in a fixed priority order, so if both 2 and 512 were
            // set, legs would win. Tracing 67: chkRail checked, chkTD175 unchecked, optLegs,
            // optFillerNone, optHandleH and optBUHandleC.
            if ((flags & 2) != 0)
                optLegs.Checked = true;
            else if ((flags & 512) != 0)
                optPlinthNone.Checked = true;
            else
                optPlinth.Checked = true;
            // Filler priority is unit material (4), then wall finish (8), then ceiling height
            // (16), then none.
            if ((flags & 4) != 0)
                optFillerUnit.Checked = true;
            else if ((flags & 8) != 0)
                optFillerWall.Checked = true;
            else if ((flags & 16) != 0)
                optFullHeight.Checked = true;
            else
                optFillerNone.Checked = true;
            // The robe handle has only one bit, so a clear bit 64 always selects the vertical side
            // position.
            if ((flags & 64) != 0)
                optHandleH.Checked = true;
            else
                optHandleV.Checked = true;
            // The bridging handle uses 128 for horizontal bottom centre and 256 for vertical side
            // centre; with neither set, the bottom corner option is chosen.
            if ((flags & 128) != 0)
                optBUHandleH.Checked = true;
            else if ((flags & 256) != 0)
                optBUHandleM.Checked = true;
            else
                optBUHandleC.Checked = true;
        }

        /// <summary>
        /// Keeps the pelmet height box editable only while the pelmet is shown. Because Load sets
        /// mInitialized before LoadSettings, the stored rail flag already drives txtLRH.Enabled
        /// when the form opens.
        /// </summary>
        private void chkRail_CheckedChanged(object Sender, EventArgs e)
        {
            if (!mInitialized)
                return;

            txtLRH.Enabled = chkRail.Checked;
        }

        /// <summary>
        /// Copies one finish onto another, chosen by the pressed button's Tag. Each button sits
        /// between two finish tiles, and the finish of the tile on its left is copied onto the tile
        /// on its right. A Tag that matches no case falls through the switch and does nothing.
        /// </summary>
        private void cmdSet_Click(object Sender, EventArgs e)
        {
            string tag = Conversions.ToString(((Button)Sender).Tag);
            switch (tag)
            {
                case "Plinth":
                    // Finish 1 ("Units" tile) onto 11 ("Plinth"). cmdSetP is at x 60, between the
                    // tiles that start at 2 and 66.
                    CopyFinish(1, 11);
                    break;
                case "Rail":
                    // Plinth (11) onto Pelmet (12); the next two cases continue along the same row
                    // of tiles.
                    CopyFinish(11, 12);
                    break;
                case "Cornice":
                    CopyFinish(12, 13);
                    break;
                case "Fascia":
                    // Cornice (13) onto Fascias (9), the fifth tile in the row.
                    CopyFinish(13, 9);
                    break;
                case "Handle":
                    // Fascias (9) onto Handles (10); CopyFinish copies only the colour for this
                    // target.
                    CopyFinish(9, 10);
                    break;
                case "Worktop":
                    // Worktop shares its source with Handle: the fascia finish (9) goes onto
                    // worktops (2).
                    CopyFinish(9, 2);
                    break;
            }
        }

        /// <summary>
        /// Restores the saved defaults into the dialog only. Dimensions and flags come from
        /// modMain.Def; finishes and style indexes come from the defaults file read into a fresh
        /// CStyleManager. The room and modMain.cMan are not touched until OK.
        /// </summary>
        private void cmdLoad_Click(object Sender, EventArgs e)
        {
            var styles = new CStyleManager();
            this.Cursor = Cursors.WaitCursor;
            // This runs after CreateHandlers, so any height box whose text changes here sets
            // mfSortDirty and causes a re-sort on OK.
            LoadSettings(true);
            styles.FileReadDefaults();
            // LoadStyles replaces every entry of Finishes and the three combo selections with the
            // values from the file.
            LoadStyles(ref styles);
            // The tiles are redrawn because LoadStyles changed Finishes without repainting them.
            UpdateFinishControls();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Commits every tab in a fixed order. It validates and writes the room, re-sorts if
        /// needed, stores the styles in the live manager, copies the General options to
        /// modMain.Def, then closes the form and refreshes the drawing.
        /// </summary>
        private void cmdOK_Click(object Sender, EventArgs e)
        {
            // A rejected dimension returns here with the dialog still open and nothing stored.
            if (!SaveSettings(false))
                return;

            // The re-sort runs only when one of the four watched height boxes changed while the
            // dialog was open.
            if (mfSortDirty)
                modMain.Room.SortAll();

            // Writes the working finishes and the door, handle and drawer selections into the
            // application's style manager.
            SaveStyles(modMain.cMan);
            modMain.Def.PrintUnitCodes = chkPrintCodes.Checked;
            modMain.Def.HighResPrinting = chkHighRes.Checked;
            modMain.Def.AutoWorktop = chkWorktop.Checked;
            modMain.Def.AlignCarcass = optCarcass.Checked;
            modMain.Def.ExportExtras = chkExportExtras.Checked;
            modMain.Def.ExportPrices = chkExportPrices.Checked;
            // The dialog closes before the 2-D view is regenerated and before Def is marked dirty.
            // Def.Dirty is set on every successful OK, even when no option changed.
            Close();
            modMain.Draw2D.Regen();
            modMain.Def.Dirty = true;
        }

        /// <summary>
        /// Closes without writing anything, so the Finishes copies and all box edits are dropped.
        /// </summary>
        private void cmdCancel_Click(object Sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Writes the current dimensions, flags and styles as the new defaults, after a
        /// confirmation. The dialog stays open, and the room is not changed.
        /// </summary>
        private void cmdSave_Click(object Sender, EventArgs e)
        {
            var styles = new CStyleManager();
            string message = "Existing default settings will be overwritten";
            // Choosing Cancel in the warning stops here, before any default is changed.
            if (MsgBox(message, MsgBoxStyle.OkCancel | MsgBoxStyle.Critical | MsgBoxStyle.Question) == MsgBoxResult.Cancel)
                return;

            // Writes the dimensions and flags into modMain.Def rather than into the room; a
            // rejected box stops before the file write.
            if (!SaveSettings(true))
                return;

            // Styles go into a fresh CStyleManager and then to the defaults file, leaving
            // modMain.cMan alone. The print, export, worktop and snap options are stored only by
            // OK.
            SaveStyles(styles);
            styles.FileWriteDefaults();
        }

        /// <summary>
        /// Undoes the runtime hookups made in Load: the text box handlers from CreateHandlers and
        /// the click handlers on the finish tiles.
        /// </summary>
        private void frmOptions_FormClosed(object sender, FormClosedEventArgs e)
        {
            RemoveHandlers();
            RemoveFinishControls();
        }

        private void frmOptions_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData must equal F1 exactly, so F1 pressed with Shift, Ctrl or Alt does not open
            // help. KeyPreview lets this fire even when a child control has focus.
            if (e.KeyData == Keys.F1)
            {
                Help.ShowHelp(this, modMain.Def.HelpFile, HelpNavigator.TopicId, "3");
            }
        }

        /// <summary>
        /// The order matters here. The combo lists must be built before LoadStyles sets their
        /// SelectedIndex, and the room values must be loaded before CreateHandlers, so that filling
        /// the boxes does not mark the sort dirty.
        /// </summary>
        private void frmOptions_Load(object Sender, EventArgs e)
        {
            // Set before LoadSettings so the chkRail handler applies the loaded pelmet state to
            // txtLRH.
            mInitialized = true;
            // Creates the sixteen finish tiles inside fraFinish before any finish data is loaded
            // into Finishes.
            LoadFinishControls();
            // The three lists are filled first, because setting SelectedIndex past the end of an
            // empty ComboBox throws ArgumentOutOfRangeException.
            modMain.Def.BuildDoorList(cboStyle);
            modMain.Def.BuildHandleList(cboDoorHandle, false);
            modMain.Def.BuildHandleList(cboDrawerHandle, true);
            LoadSettings(false);
            // Hooked only after the boxes hold the room's values, so only later edits set
            // mfSortDirty.
            CreateHandlers();
            chkPrintCodes.Checked = modMain.Def.PrintUnitCodes;
            chkHighRes.Checked = modMain.Def.HighResPrinting;
            chkWorktop.Checked = modMain.Def.AutoWorktop;
            // Def.AlignCarcass chooses between the two snap options; false selects the unit
            // outline.
            if (modMain.Def.AlignCarcass)
                optCarcass.Checked = true;
            else
                optOutline.Checked = true;
            chkExportExtras.Checked = modMain.Def.ExportExtras;
            chkExportPrices.Checked = modMain.Def.ExportPrices;
            // Finishes and style indexes come from the live manager, the same object OK later
            // writes back to.
            LoadStyles(ref modMain.cMan);
            // The Bedroom tab is taken out and disposed, so its controls are never shown to the
            // user.
            TabControl1.TabPages.Remove(tabBedroom);
            tabBedroom.Dispose();
        }

        /// <summary>
        /// All eight dimension boxes share one keystroke filter. Only worktop distance from floor,
        /// wall unit distance from floor, cornice height and worktop thickness mark the room for
        /// re-sorting when their text changes.
        /// </summary>
        private void CreateHandlers()
        {
            txtCW.KeyPress += KeyPressHandler;
            txtCH.KeyPress += KeyPressHandler;
            txtLRH.KeyPress += KeyPressHandler;
            txtPLH.KeyPress += KeyPressHandler;
            txtWDFL.KeyPress += KeyPressHandler;
            txtWT.KeyPress += KeyPressHandler;
            txtWTO.KeyPress += KeyPressHandler;
            txtWUDFL.KeyPress += KeyPressHandler;
            txtWDFL.TextChanged += HeightChangeHandler;
            txtWUDFL.TextChanged += HeightChangeHandler;
            txtCH.TextChanged += HeightChangeHandler;
            txtWT.TextChanged += HeightChangeHandler;
        }

        /// <summary>
        /// Mirrors CreateHandlers handler for handler; any box added there must also be removed
        /// here.
        /// </summary>
        private void RemoveHandlers()
        {
            txtCW.KeyPress -= KeyPressHandler;
            txtCH.KeyPress -= KeyPressHandler;
            txtLRH.KeyPress -= KeyPressHandler;
            txtPLH.KeyPress -= KeyPressHandler;
            txtWDFL.KeyPress -= KeyPressHandler;
            txtWT.KeyPress -= KeyPressHandler;
            txtWTO.KeyPress -= KeyPressHandler;
            txtWUDFL.KeyPress -= KeyPressHandler;
            txtWDFL.TextChanged -= HeightChangeHandler;
            txtWUDFL.TextChanged -= HeightChangeHandler;
            txtCH.TextChanged -= HeightChangeHandler;
            txtWT.TextChanged -= HeightChangeHandler;
        }

        private void KeyPressHandler(object Sender, KeyPressEventArgs e)
        {
            // CheckDimKey's result goes straight into Handled, so a true result drops the key
            // before it reaches the box.
            e.Handled = modInput.CheckDimKey(e.KeyChar);
        }

        private void HeightChangeHandler(object sender, EventArgs e)
        {
            // Any text change sets the flag, even one that puts back the original value.
            mfSortDirty = true;
        }

        /// <summary>
        /// Writes all sixteen finishes back by colType, then the three combo selections and three
        /// check boxes. The checked casts throw OverflowException only for indexes beyond the range
        /// of short; -1 for no selection passes through unchanged.
        /// </summary>
        private void SaveStyles(CStyleManager styles)
        {
            for (int i = 0; i <= 15; i++)
            {
                styles.SetFinish((colType)i, Finishes[i]);
            }

            styles.DoorStyleIndex = checked((short)cboStyle.SelectedIndex);
            styles.DoorHandleIndex = checked((short)cboDoorHandle.SelectedIndex);
            styles.DrawerHandleIndex = checked((short)cboDrawerHandle.SelectedIndex);
            styles.PlainDrawer = chkPlainD.Checked;
            styles.UseFasciaColourBP = chkBathPanel.Checked;
            styles.UseFasciaColourWC = chkWCSeat.Checked;
        }

        /// <summary>
        /// The reverse of SaveStyles: fills every Finishes slot, then selects the stored door, door
        /// handle and drawer handle indexes. The combo lists must already be built for those
        /// indexes to be valid.
        /// </summary>
        private void LoadStyles(ref CStyleManager styles)
        {
            for (int i = 0; i <= 15; i++)
            {
                Finishes[i] = styles.get_Finish((colType)i);
            }

            cboStyle.SelectedIndex = styles.DoorStyleIndex;
            cboDoorHandle.SelectedIndex = styles.DoorHandleIndex;
            cboDrawerHandle.SelectedIndex = styles.DrawerHandleIndex;
            chkPlainD.Checked = styles.PlainDrawer;
            chkBathPanel.Checked = styles.UseFasciaColourBP;
            chkWCSeat.Checked = styles.UseFasciaColourWC;
        }

        /// <summary>
        /// Swaps the horizontal positions of the Handle and Worktop copy buttons, moves the Worktop
        /// button up to the Handle row and one step earlier in the tab order, and shows it. The
        /// designer leaves that button hidden.
        /// </summary>
        private void SetBedroomControls()
        {
            int handleLeft = cmdSetH.Left;
            cmdSetH.Left = cmdSetW.Left;
            cmdSetW.Left = handleLeft;
            cmdSetW.Top = cmdSetH.Top;
            cmdSetW.TabIndex = cmdSetW.TabIndex - 1;
            cmdSetW.Visible = true;
        }

        /// <summary>
        /// Creates one FinishControl per finish, seven to a row, and hooks each tile's Clicked
        /// event to FinishControl_Clicked.
        /// </summary>
        private void LoadFinishControls()
        {
            // finishIndices[i] is the colType index shown by tile i, and finishNames[i] is its
            // caption. Each value from 0 to 15 appears once. This order fixes the left-to-right
            // layout that puts each copy button between the tiles that cmdSet_Click pairs.
            int[] finishIndices = { 1, 11, 12, 13, 9, 10, 2, 7, 5, 8, 4, 3, 0, 6, 14, 15 };
            string[] finishNames =
            {
                "Units", "Plinth", "Pelmet", "Cornice", "Fascias", "Handles", "Worktops", "Wall Tiles",
                "Appliances", "Oven/Hob", "Walls", "Floor", "Ceiling", "Doors", "Spot Lights", "Down Lights"
            };

            // The scale follows the current DPI: 96 gives 1.0 and 144 gives 1.5.
            float scale = CurrentAutoScaleDimensions.Width / 96f;
            for (int i = 0; i < finishIndices.Length; i++)
            {
                // Tile 9 falls in row floor(9/7) = 1 and column 9 % 7 = 2. At scale 1 that gives
                // top 22 + 68 = 90 and left 2 + 128 = 130; at scale 1.5 it gives 135 and 195.
                int top = (int)Math.Round(scale * (22d + Math.Floor(i / 7d) * 68d));
                int left = (int)Math.Round((double)(scale * (2 + i % 7 * 64)));
                var finishControl = new FinishControl(finishIndices[i], left, top, finishNames[i]);
                fraFinish.Controls.Add(finishControl);
                finishControl.Clicked += FinishControl_Clicked;
                // Only "Spot Lights" and "Down Lights" are longer than ten characters; those two
                // tiles are raised to the front of the z-order.
                if (finishNames[i].Length > 10)
                    finishControl.BringToFront();
            }
        }

        /// <summary>
        /// Opens the colour dialog for the clicked tile's finish, passing the current door style
        /// index. Only when the dialog reports OK does it store the new finish and repaint that
        /// tile; otherwise Finishes is unchanged. The using block disposes the dialog either way.
        /// </summary>
        private void FinishControl_Clicked(FinishControl ctl)
        {
            int index = ctl.Index;
            using (var colourForm = new frm_Colour((colType)index, Finishes[index], cboStyle.SelectedIndex, false))
            {
                colourForm.ShowDialog();
                // Lets pending window messages run after the modal dialog closes and before the
                // tile is repainted.
                Application.DoEvents();
                if (colourForm.OK)
                {
                    Finishes[index] = colourForm.Finish;
                    ctl.UpdateImage(Finishes[index].Colour, Finishes[index].Texture);
                }
            }
        }

        /// <summary>
        /// Copies the source finish onto the target slot and repaints the matching tile. Both
        /// indexes are colType values from 0 to 15.
        /// </summary>
        private void CopyFinish(int SourceIndex, int TargetIndex)
        {
            Finishes[TargetIndex].Colour = Finishes[SourceIndex].Colour;
            // Handles (index 10) take only the colour; their own texture and spacing are kept.
            if (TargetIndex != 10)
            {
                Finishes[TargetIndex].Texture = Finishes[SourceIndex].Texture;
                Finishes[TargetIndex].SpacingX = Finishes[SourceIndex].SpacingX;
                Finishes[TargetIndex].SpacingY = Finishes[SourceIndex].SpacingY;
            }

            // Scans every control in the frame; the designer's buttons and labels fail the cast
            // and are skipped, and only the tile showing the target index is repainted.
            foreach (Control ctl in fraFinish.Controls)
            {
                var finishControl = ctl as FinishControl;
                if (finishControl != null && finishControl.Index == TargetIndex)
                {
                    finishControl.UpdateImage(Finishes[TargetIndex].Colour, Finishes[TargetIndex].Texture);
                }
            }
        }

        /// <summary>
        /// Repaints every tile from the current Finishes array, which is needed after LoadStyles
        /// replaces all sixteen entries.
        /// </summary>
        private void UpdateFinishControls()
        {
            foreach (Control ctl in fraFinish.Controls)
            {
                var finishControl = ctl as FinishControl;
                if (finishControl != null)
                {
                    finishControl.UpdateImage(Finishes[finishControl.Index].Colour, Finishes[finishControl.Index].Texture);
                }
            }
        }

        /// <summary>
        /// Unhooks each tile's Clicked event and calls its CleanUp. The tiles stay in
        /// fraFinish.Controls.
        /// </summary>
        private void RemoveFinishControls()
        {
            foreach (Control ctl in fraFinish.Controls)
            {
                var finishControl = ctl as FinishControl;
                if (finishControl != null)
                {
                    finishControl.Clicked -= FinishControl_Clicked;
                    finishControl.CleanUp();
                }
            }
        }

        private void frmOptions_Shown(object sender, EventArgs e)
        {
            // Puts focus on the door style list when it is visible and enabled, so keyboard use
            // starts on the first tab.
            if (cboStyle.CanSelect)
                cboStyle.Select();
        }

        private void cboDoorHandle_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
    }
}
