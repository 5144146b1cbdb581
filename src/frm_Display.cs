/*
 * Holds the state and control wiring for the main display form. The constructor hooks the form's
 * load, closing, resize and closed events and seeds the filename and item list. Most wrapped
 * controls re-bind their event handlers inside their property setters, so whichever control
 * instance is assigned is the one that raises events. The many plain fields below the properties
 * hold controls and menu items that attach no handlers when assigned. Dispose releases the
 * component container before the base form cleans up.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;

namespace LORDETRA
{
	[DesignerGenerated()]
	internal partial class frm_Display : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds the form in a fixed order: lifecycle handlers first, then the fields that need
		/// non-null starting values, and control setup last.
		/// </summary>
		public frm_Display()
		{
            Load += new EventHandler(frm_Display_Load);
            FormClosing += new FormClosingEventHandler(frm_Display_FormClosing);
            Resize += new EventHandler(frm_Display_Resize);
            FormClosed += new FormClosedEventHandler(frm_Display_FormClosed);
            // These are seeded before InitializeComponent so that the filename and item list are
            // never null, even while controls are still being created.
            msFilename = "";
            lstItems = new List<ListViewItem>();
			InitializeComponent();
		}

		#region "Small Properties"

		/// <summary>
		/// All three start at their defaults (false, null, false), because the constructor never
		/// sets them.
		/// </summary>
		bool mInitialized;
		CUnitList currentList;
		bool lstUnitsMouseIsDown;
		
		#endregion

        private ClientBrandingControl clientBranding;

        /// <summary>
        /// This starts as an empty string rather than null, so string operations on it never need a
        /// null check.
        /// </summary>
        private string msFilename;
        /// <summary>
        /// The list starts empty, and the constructor creates it once for the life of the form.
        /// </summary>
        private List<ListViewItem> lstItems;

		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			// The container is only disposed when the form is disposed explicitly (Disposing is
			// true). The null check covers a form whose components were never created.
			if (Disposing && components != null) {
				components.Dispose();
			}
			// The base form always runs its own cleanup, whether or not the component container
			// was disposed.
			base.Dispose(Disposing);
		}
		
		//Required by the Windows Form Designer
		private IContainer components;
		public ToolTip ToolTip1;
		private Panel _fraEditMode;
		
		/// <summary>
		/// This setter only stores the panel, so swapping it attaches no event handlers.
		/// </summary>
		public virtual Panel fraEditMode
		{
			get {
				return _fraEditMode;
			}
			// Synchronized makes the setter lock on the form instance for the assignment. The
			// getter takes no lock.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_fraEditMode = value;
			}
		}

		private RadioButton _rboNormalMode;
		
		/// <summary>
		/// The setter detaches the handler from the old button before storing the new one, so a
		/// replaced button stops reaching this form. Assigning the same button twice removes and
		/// then re-adds the handler, leaving exactly one subscription rather than two. Assigning
		/// null simply detaches.
		/// </summary>
		public virtual RadioButton rboNormalMode
		{
			get {
				return _rboNormalMode;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_rboNormalMode != null) {
					_rboNormalMode.CheckedChanged -= rboNormalMode_CheckedChanged;
				}
				_rboNormalMode = value;
				if (_rboNormalMode != null) {
					_rboNormalMode.CheckedChanged += rboNormalMode_CheckedChanged;
				}
			}
		}

		private RadioButton _rboLightMode;
		
		/// <summary>
		/// This works like the normal-mode button: one CheckedChanged handler moves with whichever
		/// radio button is assigned.
		/// </summary>
		public virtual RadioButton rboLightMode
		{
			get {
				return _rboLightMode;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_rboLightMode != null) {
					_rboLightMode.CheckedChanged -= rboLightMode_CheckedChanged;
				}
				_rboLightMode = value;
				if (_rboLightMode != null) {
					_rboLightMode.CheckedChanged += rboLightMode_CheckedChanged;
				}
			}
		}

		private ComboBox _cboUnitType;
		
		public virtual ComboBox cboUnitType
		{
			get {
				return _cboUnitType;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				// Both handlers are removed together and re-added together, so DropDown and
				// SelectedIndexChanged always stay bound to the same combo box.
				if (_cboUnitType != null) {
					_cboUnitType.DropDown -= cboUnitType_DropDown;
					_cboUnitType.SelectedIndexChanged -= cboUnitType_SelectedIndexChanged;
				}
				_cboUnitType = value;
				if (_cboUnitType != null) {
					_cboUnitType.DropDown += cboUnitType_DropDown;
					_cboUnitType.SelectedIndexChanged += cboUnitType_SelectedIndexChanged;
				}
			}
		}

		private ListView _lstUnits;
		
		/// <summary>
		/// Four mouse handlers are moved as a set. If one were missing from the removal block,
		/// replacing the list view twice would leave that handler attached twice and firing double.
		/// </summary>
		public virtual ListView lstUnits
		{
			get {
				return _lstUnits;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_lstUnits != null) {
					_lstUnits.MouseClick -= lstUnits_MouseClick;
					_lstUnits.MouseMove -= lstUnits_MouseMove;
					_lstUnits.MouseUp -= lstUnits_MouseUp;
					_lstUnits.MouseDown -= lstUnits_MouseDown;
				}
				_lstUnits = value;
				if (_lstUnits != null) {
					_lstUnits.MouseClick += lstUnits_MouseClick;
					_lstUnits.MouseMove += lstUnits_MouseMove;
					_lstUnits.MouseUp += lstUnits_MouseUp;
					_lstUnits.MouseDown += lstUnits_MouseDown;
				}
			}
		}

		private ImageList _ilUnits;
		
		/// <summary>
		/// This property is internal and attaches no handlers, so replacing the image list changes
		/// nothing but the stored reference.
		/// </summary>
		internal virtual ImageList ilUnits
		{
			get {
				return _ilUnits;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_ilUnits = value;
			}
		}

		private CheckBox _chkShowLights;
		
		/// <summary>
		/// The three checkboxes (lights, worktops, grid) follow the same detach-then-attach
		/// pattern, each with its own CheckedChanged handler.
		/// </summary>
		public virtual CheckBox chkShowLights
		{
			get {
				return _chkShowLights;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_chkShowLights != null) {
					_chkShowLights.CheckedChanged -= chkShowLights_CheckedChanged;
				}
				_chkShowLights = value;
				if (_chkShowLights != null) {
					_chkShowLights.CheckedChanged += chkShowLights_CheckedChanged;
				}
			}
		}

		private CheckBox _chkShowWorktops;
		
		public virtual CheckBox chkShowWorktops
		{
			get {
				return _chkShowWorktops;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_chkShowWorktops != null) {
					_chkShowWorktops.CheckedChanged -= chkShowWorktops_CheckedChanged;
				}
				_chkShowWorktops = value;
				if (_chkShowWorktops != null) {
					_chkShowWorktops.CheckedChanged += chkShowWorktops_CheckedChanged;
				}
			}
		}

		private Label _lblDescription;
		
		/// <summary>
		/// The label only holds a reference, with no events bound.
		/// </summary>
		public virtual Label lblDescription
		{
			get {
				return _lblDescription;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_lblDescription = value;
			}
		}

		private TextBox _txtSearch;
		
		public virtual TextBox txtSearch
		{
			get {
				return _txtSearch;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_txtSearch != null) {
					_txtSearch.LostFocus -= txtSearch_LostFocus;
					// Click and GotFocus share one handler, so clicking an already-focused box
					// still runs the focus logic.
					_txtSearch.Click -= txtSearch_GotFocus;
					_txtSearch.GotFocus -= txtSearch_GotFocus;
					// The handler named for key presses is bound to TextChanged. It therefore runs
					// on every text change, including text set from code, not only on typed keys.
					_txtSearch.TextChanged -= txtSearch_KeyPress;
				}
				_txtSearch = value;
				if (_txtSearch != null) {
					_txtSearch.LostFocus += txtSearch_LostFocus;
					_txtSearch.Click += txtSearch_GotFocus;
					_txtSearch.GotFocus += txtSearch_GotFocus;
					_txtSearch.TextChanged += txtSearch_KeyPress;
				}
			}
		}

		private Button _btnClear;
		
		/// <summary>
		/// A single Click handler is moved between button instances, detached from the old one
		/// before being attached to the new one.
		/// </summary>
		public virtual Button btnClear
		{
			get {
				return _btnClear;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_btnClear != null) {
					_btnClear.Click -= btnClear_Click;
				}
				_btnClear = value;
				if (_btnClear != null) {
					_btnClear.Click += btnClear_Click;
				}
			}
		}

		private CheckBox _chkShowGrid;
		
		public virtual CheckBox chkShowGrid
		{
			get {
				return _chkShowGrid;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_chkShowGrid != null) {
					_chkShowGrid.CheckedChanged -= chkShowGrid_CheckedChanged;
				}
				_chkShowGrid = value;
				if (_chkShowGrid != null) {
					_chkShowGrid.CheckedChanged += chkShowGrid_CheckedChanged;
				}
			}
		}

		private GroupBox _fraShow;
		
		public virtual GroupBox fraShow
		{
			get {
				return _fraShow;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_fraShow = value;
			}
		}

		private HScrollBar _scrB;
		
		/// <summary>
		/// Scroll is raised when the user moves the scroll box with the mouse or keyboard, so code
		/// that sets the bar's value directly does not trigger this handler.
		/// </summary>
		public virtual HScrollBar scrB
		{
			get {
				return _scrB;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				if (_scrB != null) {
					_scrB.Scroll -= scrB_Scroll;
				}
				_scrB = value;
				if (_scrB != null) {
					_scrB.Scroll += scrB_Scroll;
				}
			}
		}

		/// <summary>
		/// From here on, controls are held as plain fields without property wrappers, so assigning
		/// them attaches no handlers.
		/// </summary>
		private VScrollBar _scrR;
		private StatusStrip _StatusStrip;
		private ImageList _ImageList1;
		private PictureBox _picLogo;
		private ToolStripMenuItem _mnuDownloadCode;
		private ToolStripMenuItem _mnuFileOpen;
		private ToolStripMenuItem _mnuFileExit;
		private ToolStripMenuItem _mnuFile;
		private ToolStripMenuItem _mnuFileNew;
		private ToolStripMenuItem _mnuFileSave;
		private ToolStripMenuItem _mnuFileSaveAs;
		private ToolStripMenuItem _mnuFilePrintSetup;
		private ToolStripMenuItem _mnuFilePrint;
		private ToolStripMenuItem _mnuFileCustomer;
		private ToolStripMenuItem _mnuFileExport;
		private ToolStripMenuItem _mnuEditUndelete;
		private ToolStripMenuItem _mnuEditDeleteSuite;
		private ToolStripMenuItem _mnuEditDeleteBUnits;
		private ToolStripMenuItem _mnuEditDeleteWUnits;
		private ToolStripMenuItem _mnuEditDeleteWorktops;
		private ToolStripMenuItem _mnuEditDeleteCornice;
		private ToolStripMenuItem _mnuEditDeleteLights;
		private ToolStripMenuItem _mnuEditDeleteContents;
		private ToolStripMenuItem _mnuEditDelete;
		private ToolStripMenuItem _mnuEdit;
		private ToolStripMenuItem _mnuToolsExport;
		private ToolStripMenuItem _mnuToolsCosts;
		private ToolStripMenuItem _mnuToolsCustom;
		private ToolStripMenuItem _mnuToolsPrice;
		private ToolStripMenuItem _mnuTools;
		private ToolStripMenuItem _mnuHelpContents;
		private ToolStripMenuItem _mnuViewOptions;
		private ToolStripMenuItem _mnuViewZoomAll;
		private ToolStripMenuItem _mnuView3D;
		private ToolStripMenuItem _mnuView;
		private ToolStripMenuItem _mnuHelpAbout;
		private ToolStripMenuItem _mnuHelp;
		private ToolStripMenuItem _mnuDebug;
		/// <summary>
		/// The main menu strip and the context menus below are referenced only through these
		/// fields, with no event wiring in this class.
		/// </summary>
		private MenuStrip _MainMenu1;
		private TextBox _txtConsole;
		private VRSplitContainer _contentSplit;
		private OpenFileDialog _OpenFileDialog;
		private ToolBarButton _SizeGrid;
		private ToolBarButton _Cost;
		private PictureBox _display;
		private ContextMenuStrip _mnuAdd;
		private ToolStripMenuItem _mnuAddUnit;
		private ToolStripMenuItem _mnuAddCustom;
		private ContextMenuStrip _mnuUnit;
		private ToolStripMenuItem _mnuUnitAddWorktop;
		private ToolStripMenuItem _mnuUnitDeleteWorktop;
		private ToolStripMenuItem _mnuUnitAddLight;
		private ToolStripMenuItem _mnuUnitDeleteLight;
		private ToolStripMenuItem _mnuUnitHinge;
		private ToolStripMenuItem _mnuUnitHeight;
		private ToolStripMenuItem _mnuUnitRotate;
		private ToolStripMenuItem _mnuUnitDelete;
		private ToolStripMenuItem _mnuUnitProperties;
		private ContextMenuStrip _mnuWall;
		private ToolStripMenuItem _mnuWallAddDoor;
		private ToolStripMenuItem _mnuWallAddWindow;
		private ToolStripMenuItem _mnuWallAddTiles;
		private ToolStripMenuItem _mnuWallDeleteDoors;
		private ToolStripMenuItem _mnuWallDeleteWindows;
		private ToolStripMenuItem _mnuWallDeleteTiles;
		private ContextMenuStrip _mnuWindow;
		private ToolStripMenuItem _mnuWindowDelete;
		private ToolStripMenuItem _mnuWindowProperties;
		private ContextMenuStrip _mnuLight;
		private ToolStripMenuItem _mnuLightDelete;
		private ToolStripMenuItem _mnuLightProperties;
		private ContextMenuStrip _mnuSurface;
		private ToolStripMenuItem _mnuSurfaceRotate;
		private ToolStripMenuItem _mnuSurfaceHeight;
		private ToolStripMenuItem _mnuSurfaceDelete;
		private ContextMenuStrip _mnuCornice;
		private ToolStripMenuItem _mnuCorniceHeight;
		private ToolStripMenuItem _mnuCorniceFlip;
		private ToolStripMenuItem _mnuCorniceDelete;
		private SaveFileDialog _SaveFileDialog;
		private ContextMenuStrip _mnuSelection;
		private ToolStripMenuItem _mnuSelectionRotate;
		private ToolStripMenuItem _mnuSelectionDelete;
		private ToolStripMenuItem _mnuSurfaceFillet;
		private ToolStripMenuItem _mnuSelectionMirror;
		private ToolStripMenuItem _mnuSelectionFlip;
		private ToolStripMenuItem _mnuSurfaceProperties;
		private ToolStripMenuItem _mnuFileSaveSelection;
		private ToolStripMenuItem _mnuFileMerge;
		/// <summary>
		/// The toolbar and its buttons are plain fields too. Any click handling for them is not
		/// bound by assigning these fields.
		/// </summary>
		private ToolBar _ToolBar1;
		private ToolBarButton _butZoomAll;
		private ToolBarButton _butZoom;
		private ToolBarButton _butWorktop;
		private ToolBarButton _butCornice;
		private ToolBarButton _butAlign;
		private ToolBarButton _butMoveGrid;
		private ToolBarButton _butGridSize;
		private ToolBarButton _butOptions;
		private ToolBarButton _Help_;
		private ToolBarButton _butCosts;
		private ToolStripStatusLabel _ToolStripStatusLabel1;
		private CheckBox _chkShowDims;
		private ToolStripMenuItem _mnuFileBackup;
		private ToolStripMenuItem _mnuFileRestore;
		/// <summary>
		/// The folder browser sits beside the open and save dialogs as another plain field, with no
		/// handler attached here.
		/// </summary>
		private FolderBrowserDialog _BrowseFolderDialog;
		private ToolBarButton _butSelect;
		private ToolBarButton _butHelp;
		private ToolBarButton _ZoomAll;
		private ToolBarButton _Zoom;
		private ToolBarButton _Worktop;
		private ToolBarButton _Cornice;
		private ToolBarButton _Align;
		private ToolBarButton _MoveGrid;
		private ToolBarButton _GridSize;
		private ToolBarButton _Options;
		private ToolBarButton _Costs;
		private ToolBarButton _View3D;
		private ToolBarButton _ViewPlanner;
		private ToolBarButton _Open;
		private ToolBarButton _Save;
		private ToolBarButton _butNew;
		private ToolBarButton _Separator;
	}
}
