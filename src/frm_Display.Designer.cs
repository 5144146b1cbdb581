using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace LORDETRA
{
    internal partial class frm_Display : System.Windows.Forms.Form
    {
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        // The menu bar, the File, View and Help menus, the unit, wall, surface and cornice
        // menus and the toolbar buttons are filled by frm_Display_Load for each edition.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDownloadCode = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSaveSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileMerge = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilePrintSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileCustomer = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditUndelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditDeleteBUnits = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditDeleteWUnits = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditDeleteWorktops = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditDeleteCornice = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditDeleteLights = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditDeleteSuite = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditDeleteContents = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewZoomAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuView3D = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsPrice = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsCosts = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsCustom = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpContents = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDebug = new System.Windows.Forms.ToolStripMenuItem();
            this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ToolBar1 = new System.Windows.Forms.ToolBar();
            this.butNew = new System.Windows.Forms.ToolBarButton();
            this.Open = new System.Windows.Forms.ToolBarButton();
            this.Save = new System.Windows.Forms.ToolBarButton();
            this.Separator = new System.Windows.Forms.ToolBarButton();
            this.ZoomAll = new System.Windows.Forms.ToolBarButton();
            this.Zoom = new System.Windows.Forms.ToolBarButton();
            this.butSelect = new System.Windows.Forms.ToolBarButton();
            this.Worktop = new System.Windows.Forms.ToolBarButton();
            this.Cornice = new System.Windows.Forms.ToolBarButton();
            this.Align = new System.Windows.Forms.ToolBarButton();
            this.MoveGrid = new System.Windows.Forms.ToolBarButton();
            this.GridSize = new System.Windows.Forms.ToolBarButton();
            this.Options = new System.Windows.Forms.ToolBarButton();
            this.Costs = new System.Windows.Forms.ToolBarButton();
            this.View3D = new System.Windows.Forms.ToolBarButton();
            this.ViewPlanner = new System.Windows.Forms.ToolBarButton();
            this.butHelp = new System.Windows.Forms.ToolBarButton();
            this.butZoomAll = new System.Windows.Forms.ToolBarButton();
            this.butZoom = new System.Windows.Forms.ToolBarButton();
            this.butWorktop = new System.Windows.Forms.ToolBarButton();
            this.butCornice = new System.Windows.Forms.ToolBarButton();
            this.butAlign = new System.Windows.Forms.ToolBarButton();
            this.butMoveGrid = new System.Windows.Forms.ToolBarButton();
            this.butGridSize = new System.Windows.Forms.ToolBarButton();
            this.SizeGrid = new System.Windows.Forms.ToolBarButton();
            this.butOptions = new System.Windows.Forms.ToolBarButton();
            this.butCosts = new System.Windows.Forms.ToolBarButton();
            this.Cost = new System.Windows.Forms.ToolBarButton();
            this.Help_ = new System.Windows.Forms.ToolBarButton();
            this.StatusStrip = new System.Windows.Forms.StatusStrip();
            this.ToolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.contentSplit = new LORDETRA.VRSplitContainer();
            this.display = new System.Windows.Forms.PictureBox();
            this.scrB = new System.Windows.Forms.HScrollBar();
            this.scrR = new System.Windows.Forms.VScrollBar();
            this.txtConsole = new System.Windows.Forms.TextBox();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.fraEditMode = new System.Windows.Forms.Panel();
            this.rboNormalMode = new System.Windows.Forms.RadioButton();
            this.rboLightMode = new System.Windows.Forms.RadioButton();
            this.cboUnitType = new System.Windows.Forms.ComboBox();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.lstUnits = new System.Windows.Forms.ListView();
            this.ilUnits = new System.Windows.Forms.ImageList(this.components);
            this.lblDescription = new System.Windows.Forms.Label();
            this.fraShow = new System.Windows.Forms.GroupBox();
            this.chkShowGrid = new System.Windows.Forms.CheckBox();
            this.chkShowDims = new System.Windows.Forms.CheckBox();
            this.chkShowWorktops = new System.Windows.Forms.CheckBox();
            this.chkShowLights = new System.Windows.Forms.CheckBox();
            this.mnuAdd = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAddUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddCustom = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUnit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuUnitAddWorktop = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUnitDeleteWorktop = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUnitAddLight = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUnitDeleteLight = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUnitHinge = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUnitHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUnitRotate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUnitDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUnitProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWall = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuWallAddDoor = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWallAddWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWallAddTiles = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWallDeleteDoors = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWallDeleteWindows = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWallDeleteTiles = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWindow = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuWindowDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWindowProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLight = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuLightDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLightProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSurface = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSurfaceRotate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSurfaceFillet = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSurfaceHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSurfaceDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSurfaceProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCornice = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCorniceHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCorniceFlip = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCorniceDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelection = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSelectionRotate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelectionMirror = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelectionFlip = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelectionDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.BrowseFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.MainMenu1.SuspendLayout();
            this.StatusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.contentSplit).BeginInit();
            this.contentSplit.Panel1.SuspendLayout();
            this.contentSplit.Panel2.SuspendLayout();
            this.contentSplit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.display).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.picLogo).BeginInit();
            this.fraEditMode.SuspendLayout();
            this.fraShow.SuspendLayout();
            this.mnuAdd.SuspendLayout();
            this.mnuWindow.SuspendLayout();
            this.mnuLight.SuspendLayout();
            this.mnuSelection.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolTip1
            // 
            this.ToolTip1.AutoPopDelay = 5000;
            this.ToolTip1.InitialDelay = 500;
            this.ToolTip1.ReshowDelay = 100;
            // 
            // MainMenu1
            // 
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(1016, 24);
            this.MainMenu1.TabIndex = 0;
            // 
            // mnuFile
            // 
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(37, 20);
            this.mnuFile.Text = "&File";
            // 
            // mnuDownloadCode
            // 
            this.mnuDownloadCode.Name = "mnuDownloadCode";
            this.mnuDownloadCode.Size = new System.Drawing.Size(180, 22);
            this.mnuDownloadCode.Text = "&Download Code...";
            // 
            // mnuFileNew
            // 
            this.mnuFileNew.Name = "mnuFileNew";
            this.mnuFileNew.Size = new System.Drawing.Size(180, 22);
            this.mnuFileNew.Text = "&New...";
            // 
            // mnuFileOpen
            // 
            this.mnuFileOpen.Name = "mnuFileOpen";
            this.mnuFileOpen.Size = new System.Drawing.Size(180, 22);
            this.mnuFileOpen.Text = "&Open...";
            // 
            // mnuFileSave
            // 
            this.mnuFileSave.Name = "mnuFileSave";
            this.mnuFileSave.Size = new System.Drawing.Size(180, 22);
            this.mnuFileSave.Text = "&Save";
            // 
            // mnuFileSaveAs
            // 
            this.mnuFileSaveAs.Name = "mnuFileSaveAs";
            this.mnuFileSaveAs.Size = new System.Drawing.Size(180, 22);
            this.mnuFileSaveAs.Text = "Save &As...";
            // 
            // mnuFileSaveSelection
            // 
            this.mnuFileSaveSelection.Name = "mnuFileSaveSelection";
            this.mnuFileSaveSelection.Size = new System.Drawing.Size(180, 22);
            this.mnuFileSaveSelection.Text = "Save Se&lection...";
            // 
            // mnuFileMerge
            // 
            this.mnuFileMerge.Name = "mnuFileMerge";
            this.mnuFileMerge.Size = new System.Drawing.Size(180, 22);
            this.mnuFileMerge.Text = "&Merge...";
            // 
            // mnuFileExport
            // 
            this.mnuFileExport.Name = "mnuFileExport";
            this.mnuFileExport.Size = new System.Drawing.Size(180, 22);
            this.mnuFileExport.Text = "&Export...";
            // 
            // mnuFilePrintSetup
            // 
            this.mnuFilePrintSetup.Name = "mnuFilePrintSetup";
            this.mnuFilePrintSetup.Size = new System.Drawing.Size(180, 22);
            this.mnuFilePrintSetup.Text = "Print Set&up...";
            // 
            // mnuFilePrint
            // 
            this.mnuFilePrint.Name = "mnuFilePrint";
            this.mnuFilePrint.Size = new System.Drawing.Size(180, 22);
            this.mnuFilePrint.Text = "&Print...";
            // 
            // mnuFileBackup
            // 
            this.mnuFileBackup.Name = "mnuFileBackup";
            this.mnuFileBackup.Size = new System.Drawing.Size(180, 22);
            this.mnuFileBackup.Text = "&Backup...";
            // 
            // mnuFileRestore
            // 
            this.mnuFileRestore.Name = "mnuFileRestore";
            this.mnuFileRestore.Size = new System.Drawing.Size(180, 22);
            this.mnuFileRestore.Text = "&Restore...";
            // 
            // mnuFileCustomer
            // 
            this.mnuFileCustomer.Name = "mnuFileCustomer";
            this.mnuFileCustomer.Size = new System.Drawing.Size(180, 22);
            this.mnuFileCustomer.Text = "&Customer Details...";
            // 
            // mnuFileExit
            // 
            this.mnuFileExit.Name = "mnuFileExit";
            this.mnuFileExit.Size = new System.Drawing.Size(180, 22);
            this.mnuFileExit.Text = "E&xit";
            // 
            // mnuEdit
            // 
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuEditUndelete, this.mnuEditDelete });
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(39, 20);
            this.mnuEdit.Text = "&Edit";
            // 
            // mnuEditUndelete
            // 
            this.mnuEditUndelete.Name = "mnuEditUndelete";
            this.mnuEditUndelete.Size = new System.Drawing.Size(180, 22);
            this.mnuEditUndelete.Text = "&Undelete";
            // 
            // mnuEditDelete
            // 
            this.mnuEditDelete.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuEditDeleteBUnits, this.mnuEditDeleteWUnits, this.mnuEditDeleteWorktops, this.mnuEditDeleteCornice, this.mnuEditDeleteLights, this.mnuEditDeleteSuite, this.mnuEditDeleteContents });
            this.mnuEditDelete.Name = "mnuEditDelete";
            this.mnuEditDelete.Size = new System.Drawing.Size(180, 22);
            this.mnuEditDelete.Text = "&Delete All";
            // 
            // mnuEditDeleteBUnits
            // 
            this.mnuEditDeleteBUnits.Name = "mnuEditDeleteBUnits";
            this.mnuEditDeleteBUnits.Size = new System.Drawing.Size(180, 22);
            this.mnuEditDeleteBUnits.Text = "&Base Units";
            // 
            // mnuEditDeleteWUnits
            // 
            this.mnuEditDeleteWUnits.Name = "mnuEditDeleteWUnits";
            this.mnuEditDeleteWUnits.Size = new System.Drawing.Size(180, 22);
            this.mnuEditDeleteWUnits.Text = "&Wall Units";
            // 
            // mnuEditDeleteWorktops
            // 
            this.mnuEditDeleteWorktops.Name = "mnuEditDeleteWorktops";
            this.mnuEditDeleteWorktops.Size = new System.Drawing.Size(180, 22);
            this.mnuEditDeleteWorktops.Text = "W&orktops";
            // 
            // mnuEditDeleteCornice
            // 
            this.mnuEditDeleteCornice.Name = "mnuEditDeleteCornice";
            this.mnuEditDeleteCornice.Size = new System.Drawing.Size(180, 22);
            this.mnuEditDeleteCornice.Text = "&Cornice";
            // 
            // mnuEditDeleteLights
            // 
            this.mnuEditDeleteLights.Name = "mnuEditDeleteLights";
            this.mnuEditDeleteLights.Size = new System.Drawing.Size(180, 22);
            this.mnuEditDeleteLights.Text = "&Lights";
            // 
            // mnuEditDeleteSuite
            // 
            this.mnuEditDeleteSuite.Name = "mnuEditDeleteSuite";
            this.mnuEditDeleteSuite.Size = new System.Drawing.Size(180, 22);
            this.mnuEditDeleteSuite.Text = "&Suite";
            // 
            // mnuEditDeleteContents
            // 
            this.mnuEditDeleteContents.Name = "mnuEditDeleteContents";
            this.mnuEditDeleteContents.Size = new System.Drawing.Size(180, 22);
            this.mnuEditDeleteContents.Text = "&Entire Contents";
            // 
            // mnuView
            // 
            this.mnuView.Name = "mnuView";
            this.mnuView.Size = new System.Drawing.Size(44, 20);
            this.mnuView.Text = "&View";
            // 
            // mnuViewZoomAll
            // 
            this.mnuViewZoomAll.Name = "mnuViewZoomAll";
            this.mnuViewZoomAll.Size = new System.Drawing.Size(180, 22);
            this.mnuViewZoomAll.Text = "Zoom &All";
            // 
            // mnuView3D
            // 
            this.mnuView3D.Name = "mnuView3D";
            this.mnuView3D.ShortcutKeyDisplayString = "F5";
            this.mnuView3D.Size = new System.Drawing.Size(180, 22);
            this.mnuView3D.Text = "&3D View...";
            // 
            // mnuViewOptions
            // 
            this.mnuViewOptions.Name = "mnuViewOptions";
            this.mnuViewOptions.Size = new System.Drawing.Size(180, 22);
            this.mnuViewOptions.Text = "&Options...";
            // 
            // mnuTools
            // 
            this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuToolsPrice, this.mnuToolsCosts, this.mnuToolsCustom, this.mnuToolsExport });
            this.mnuTools.Name = "mnuTools";
            this.mnuTools.Size = new System.Drawing.Size(48, 20);
            this.mnuTools.Text = "&Tools";
            // 
            // mnuToolsPrice
            // 
            this.mnuToolsPrice.Name = "mnuToolsPrice";
            this.mnuToolsPrice.Size = new System.Drawing.Size(180, 22);
            this.mnuToolsPrice.Text = "&Price List...";
            // 
            // mnuToolsCosts
            // 
            this.mnuToolsCosts.Name = "mnuToolsCosts";
            this.mnuToolsCosts.Size = new System.Drawing.Size(180, 22);
            this.mnuToolsCosts.Text = "&Costs...";
            // 
            // mnuToolsCustom
            // 
            this.mnuToolsCustom.Name = "mnuToolsCustom";
            this.mnuToolsCustom.Size = new System.Drawing.Size(180, 22);
            this.mnuToolsCustom.Text = "C&ustomise Unit List...";
            // 
            // mnuToolsExport
            // 
            this.mnuToolsExport.Name = "mnuToolsExport";
            this.mnuToolsExport.Size = new System.Drawing.Size(180, 22);
            this.mnuToolsExport.Text = "&Export Schedule...";
            // 
            // mnuHelp
            // 
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(44, 20);
            this.mnuHelp.Text = "&Help";
            // 
            // mnuHelpContents
            // 
            this.mnuHelpContents.Name = "mnuHelpContents";
            this.mnuHelpContents.ShortcutKeyDisplayString = "F1";
            this.mnuHelpContents.Size = new System.Drawing.Size(180, 22);
            this.mnuHelpContents.Text = "&Contents";
            // 
            // mnuHelpAbout
            // 
            this.mnuHelpAbout.Name = "mnuHelpAbout";
            this.mnuHelpAbout.Size = new System.Drawing.Size(180, 22);
            this.mnuHelpAbout.Text = "&About...";
            // 
            // mnuDebug
            // 
            this.mnuDebug.Name = "mnuDebug";
            this.mnuDebug.Size = new System.Drawing.Size(54, 20);
            this.mnuDebug.Text = "&Debug";
            // 
            // ImageList1
            // 
            this.ImageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ImageList1.ImageSize = new System.Drawing.Size(32, 32);
            this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
            // One blank placeholder picture per toolbar image index; slot 10 (Costs) is drawn
            // with the currency symbol by DisplayCurrencySymbol.
            for (int i = 0; i < 16; i++)
            {
                this.ImageList1.Images.Add(new System.Drawing.Bitmap(32, 32));
            }
            // 
            // ToolBar1
            // 
            this.ToolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.ToolBar1.ButtonSize = new System.Drawing.Size(56, 52);
            this.ToolBar1.Divider = true;
            this.ToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ToolBar1.DropDownArrows = true;
            this.ToolBar1.ImageList = this.ImageList1;
            this.ToolBar1.Location = new System.Drawing.Point(0, 24);
            this.ToolBar1.Name = "ToolBar1";
            this.ToolBar1.ShowToolTips = true;
            this.ToolBar1.Size = new System.Drawing.Size(1016, 54);
            this.ToolBar1.TabIndex = 1;
            this.ToolBar1.Wrappable = false;
            // 
            // butNew
            // 
            this.butNew.ImageIndex = 0;
            this.butNew.Name = "butNew";
            this.butNew.Tag = "New";
            this.butNew.Text = "New";
            this.butNew.ToolTipText = "New design";
            // 
            // Open
            // 
            this.Open.ImageIndex = 1;
            this.Open.Name = "Open";
            this.Open.Tag = "Open";
            this.Open.Text = "Open";
            this.Open.ToolTipText = "Open a design";
            // 
            // Save
            // 
            this.Save.ImageIndex = 2;
            this.Save.Name = "Save";
            this.Save.Tag = "Save";
            this.Save.Text = "Save";
            this.Save.ToolTipText = "Save the design";
            // 
            // Separator
            // 
            this.Separator.Name = "Separator";
            this.Separator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // ZoomAll
            // 
            this.ZoomAll.ImageIndex = 3;
            this.ZoomAll.Name = "ZoomAll";
            this.ZoomAll.Tag = "ZoomAll";
            this.ZoomAll.Text = "Zoom All";
            this.ZoomAll.ToolTipText = "Zoom to show the whole room";
            // 
            // Zoom
            // 
            this.Zoom.ImageIndex = 4;
            this.Zoom.Name = "Zoom";
            this.Zoom.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.Zoom.Tag = "Zoom";
            this.Zoom.Text = "Zoom";
            this.Zoom.ToolTipText = "Zoom in or out";
            // 
            // butSelect
            // 
            this.butSelect.ImageIndex = 5;
            this.butSelect.Name = "butSelect";
            this.butSelect.Pushed = true;
            this.butSelect.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.butSelect.Tag = "Select";
            this.butSelect.Text = "Select";
            this.butSelect.ToolTipText = "Select items";
            // 
            // Worktop
            // 
            this.Worktop.ImageIndex = 6;
            this.Worktop.Name = "Worktop";
            this.Worktop.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.Worktop.Tag = "Worktop";
            this.Worktop.Text = "Worktop";
            this.Worktop.ToolTipText = "Draw a worktop";
            // 
            // Cornice
            // 
            this.Cornice.ImageIndex = 7;
            this.Cornice.Name = "Cornice";
            this.Cornice.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.Cornice.Tag = "Cornice";
            this.Cornice.Text = "Cornice";
            this.Cornice.ToolTipText = "Draw a cornice";
            // 
            // Align
            // 
            this.Align.ImageIndex = 8;
            this.Align.Name = "Align";
            this.Align.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.Align.Tag = "Align";
            this.Align.Text = "Align";
            this.Align.ToolTipText = "Align a unit";
            // 
            // MoveGrid
            // 
            this.MoveGrid.ImageIndex = 9;
            this.MoveGrid.Name = "MoveGrid";
            this.MoveGrid.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.MoveGrid.Tag = "MoveGrid";
            this.MoveGrid.Text = "Move Grid";
            this.MoveGrid.ToolTipText = "Move the grid";
            // 
            // GridSize
            // 
            this.GridSize.ImageIndex = 11;
            this.GridSize.Name = "GridSize";
            this.GridSize.Tag = "SizeGrid";
            this.GridSize.Text = "Grid Size";
            this.GridSize.ToolTipText = "Set the grid size";
            // 
            // Options
            // 
            this.Options.ImageIndex = 12;
            this.Options.Name = "Options";
            this.Options.Tag = "Options";
            this.Options.Text = "Options";
            this.Options.ToolTipText = "Options";
            // 
            // Costs
            // 
            this.Costs.ImageIndex = 10;
            this.Costs.Name = "Costs";
            this.Costs.Tag = "Cost";
            this.Costs.Text = "Costs";
            this.Costs.ToolTipText = "Costs";
            // 
            // View3D
            // 
            this.View3D.ImageIndex = 13;
            this.View3D.Name = "View3D";
            this.View3D.Tag = "View3D";
            this.View3D.Text = "3D";
            this.View3D.ToolTipText = "3D view";
            // 
            // ViewPlanner
            // 
            this.ViewPlanner.ImageIndex = 14;
            this.ViewPlanner.Name = "ViewPlanner";
            this.ViewPlanner.Tag = "ViewPlanner";
            this.ViewPlanner.Text = "Planner";
            this.ViewPlanner.ToolTipText = "Planner view";
            // 
            // butHelp
            // 
            this.butHelp.ImageIndex = 15;
            this.butHelp.Name = "butHelp";
            this.butHelp.Tag = "Help";
            this.butHelp.Text = "Help";
            this.butHelp.ToolTipText = "Help";
            // 
            // butZoomAll
            // 
            this.butZoomAll.ImageIndex = 3;
            this.butZoomAll.Name = "butZoomAll";
            this.butZoomAll.Tag = "ZoomAll";
            this.butZoomAll.Text = "Zoom All";
            this.butZoomAll.ToolTipText = "Zoom to show the whole room";
            // 
            // butZoom
            // 
            this.butZoom.ImageIndex = 4;
            this.butZoom.Name = "butZoom";
            this.butZoom.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.butZoom.Tag = "Zoom";
            this.butZoom.Text = "Zoom";
            this.butZoom.ToolTipText = "Zoom in or out";
            // 
            // butWorktop
            // 
            this.butWorktop.ImageIndex = 6;
            this.butWorktop.Name = "butWorktop";
            this.butWorktop.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.butWorktop.Tag = "Worktop";
            this.butWorktop.Text = "Worktop";
            this.butWorktop.ToolTipText = "Draw a worktop";
            // 
            // butCornice
            // 
            this.butCornice.ImageIndex = 7;
            this.butCornice.Name = "butCornice";
            this.butCornice.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.butCornice.Tag = "Cornice";
            this.butCornice.Text = "Cornice";
            this.butCornice.ToolTipText = "Draw a cornice";
            // 
            // butAlign
            // 
            this.butAlign.ImageIndex = 8;
            this.butAlign.Name = "butAlign";
            this.butAlign.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.butAlign.Tag = "Align";
            this.butAlign.Text = "Align";
            this.butAlign.ToolTipText = "Align a unit";
            // 
            // butMoveGrid
            // 
            this.butMoveGrid.ImageIndex = 9;
            this.butMoveGrid.Name = "butMoveGrid";
            this.butMoveGrid.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.butMoveGrid.Tag = "MoveGrid";
            this.butMoveGrid.Text = "Move Grid";
            this.butMoveGrid.ToolTipText = "Move the grid";
            // 
            // butGridSize
            // 
            this.butGridSize.ImageIndex = 11;
            this.butGridSize.Name = "butGridSize";
            this.butGridSize.Tag = "SizeGrid";
            this.butGridSize.Text = "Grid Size";
            this.butGridSize.ToolTipText = "Set the grid size";
            // 
            // SizeGrid
            // 
            this.SizeGrid.ImageIndex = 11;
            this.SizeGrid.Name = "SizeGrid";
            this.SizeGrid.Tag = "SizeGrid";
            this.SizeGrid.Text = "Grid Size";
            this.SizeGrid.ToolTipText = "Set the grid size";
            // 
            // butOptions
            // 
            this.butOptions.ImageIndex = 12;
            this.butOptions.Name = "butOptions";
            this.butOptions.Tag = "Options";
            this.butOptions.Text = "Options";
            this.butOptions.ToolTipText = "Options";
            // 
            // butCosts
            // 
            this.butCosts.ImageIndex = 10;
            this.butCosts.Name = "butCosts";
            this.butCosts.Tag = "Cost";
            this.butCosts.Text = "Costs";
            this.butCosts.ToolTipText = "Costs";
            // 
            // Cost
            // 
            this.Cost.ImageIndex = 10;
            this.Cost.Name = "Cost";
            this.Cost.Tag = "Cost";
            this.Cost.Text = "Costs";
            this.Cost.ToolTipText = "Costs";
            // 
            // Help_
            // 
            this.Help_.ImageIndex = 15;
            this.Help_.Name = "Help_";
            this.Help_.Tag = "Help";
            this.Help_.Text = "Help";
            this.Help_.ToolTipText = "Help";
            // 
            // StatusStrip
            // 
            this.StatusStrip.AutoSize = false;
            this.StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.ToolStripStatusLabel1 });
            this.StatusStrip.Location = new System.Drawing.Point(0, 684);
            this.StatusStrip.Name = "StatusStrip";
            this.StatusStrip.Size = new System.Drawing.Size(1016, 22);
            this.StatusStrip.TabIndex = 2;
            // 
            // ToolStripStatusLabel1
            // 
            this.ToolStripStatusLabel1.Name = "ToolStripStatusLabel1";
            this.ToolStripStatusLabel1.Size = new System.Drawing.Size(1001, 17);
            this.ToolStripStatusLabel1.Spring = true;
            this.ToolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // contentSplit
            // 
            this.contentSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.contentSplit.Location = new System.Drawing.Point(208, 78);
            this.contentSplit.Name = "contentSplit";
            this.contentSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // contentSplit.Panel1
            // 
            this.contentSplit.Panel1.Controls.Add(this.display);
            this.contentSplit.Panel1.Controls.Add(this.scrB);
            this.contentSplit.Panel1.Controls.Add(this.scrR);
            // 
            // contentSplit.Panel2
            // 
            this.contentSplit.Panel2.Controls.Add(this.txtConsole);
            this.contentSplit.Panel2Collapsed = true;
            this.contentSplit.Size = new System.Drawing.Size(808, 606);
            this.contentSplit.SplitterDistance = 480;
            this.contentSplit.TabIndex = 3;
            // 
            // display
            // 
            this.display.BackColor = System.Drawing.Color.White;
            this.display.Location = new System.Drawing.Point(0, 0);
            this.display.Name = "display";
            this.display.Size = new System.Drawing.Size(791, 589);
            this.display.TabIndex = 0;
            this.display.TabStop = false;
            // 
            // scrB
            // 
            this.scrB.LargeChange = 1000;
            this.scrB.Location = new System.Drawing.Point(0, 589);
            this.scrB.Maximum = 15000;
            this.scrB.Minimum = -5000;
            this.scrB.Name = "scrB";
            this.scrB.Size = new System.Drawing.Size(791, 17);
            this.scrB.SmallChange = 100;
            this.scrB.TabIndex = 1;
            // 
            // scrR
            // 
            this.scrR.LargeChange = 1000;
            this.scrR.Location = new System.Drawing.Point(791, 0);
            this.scrR.Maximum = 15000;
            this.scrR.Minimum = -5000;
            this.scrR.Name = "scrR";
            this.scrR.Size = new System.Drawing.Size(17, 589);
            this.scrR.SmallChange = 100;
            this.scrR.TabIndex = 2;
            // 
            // txtConsole
            // 
            this.txtConsole.BackColor = System.Drawing.Color.Black;
            this.txtConsole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtConsole.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtConsole.ForeColor = System.Drawing.Color.Lime;
            this.txtConsole.Location = new System.Drawing.Point(0, 0);
            this.txtConsole.Multiline = true;
            this.txtConsole.Name = "txtConsole";
            this.txtConsole.ReadOnly = true;
            this.txtConsole.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtConsole.Size = new System.Drawing.Size(808, 96);
            this.txtConsole.TabIndex = 0;
            this.txtConsole.Visible = false;
            // 
            // picLogo
            // 
            this.picLogo.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.picLogo.Location = new System.Drawing.Point(8, 615);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(160, 48);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLogo.TabIndex = 4;
            this.picLogo.TabStop = false;
            // 
            // fraEditMode
            // 
            this.fraEditMode.Controls.Add(this.rboNormalMode);
            this.fraEditMode.Controls.Add(this.rboLightMode);
            this.fraEditMode.Location = new System.Drawing.Point(4, 82);
            this.fraEditMode.Name = "fraEditMode";
            this.fraEditMode.Size = new System.Drawing.Size(200, 22);
            this.fraEditMode.TabIndex = 5;
            // 
            // rboNormalMode
            // 
            this.rboNormalMode.AutoSize = true;
            this.rboNormalMode.Checked = true;
            this.rboNormalMode.Location = new System.Drawing.Point(3, 2);
            this.rboNormalMode.Name = "rboNormalMode";
            this.rboNormalMode.Size = new System.Drawing.Size(49, 17);
            this.rboNormalMode.TabIndex = 0;
            this.rboNormalMode.TabStop = true;
            this.rboNormalMode.Text = "Units";
            this.rboNormalMode.UseVisualStyleBackColor = true;
            // 
            // rboLightMode
            // 
            this.rboLightMode.AutoSize = true;
            this.rboLightMode.Location = new System.Drawing.Point(100, 2);
            this.rboLightMode.Name = "rboLightMode";
            this.rboLightMode.Size = new System.Drawing.Size(68, 17);
            this.rboLightMode.TabIndex = 1;
            this.rboLightMode.Text = "Lighting";
            this.rboLightMode.UseVisualStyleBackColor = true;
            // 
            // cboUnitType
            // 
            this.cboUnitType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboUnitType.Location = new System.Drawing.Point(4, 108);
            this.cboUnitType.MaxDropDownItems = 20;
            this.cboUnitType.Name = "cboUnitType";
            this.cboUnitType.Size = new System.Drawing.Size(200, 21);
            this.cboUnitType.TabIndex = 6;
            // 
            // txtSearch
            // 
            this.txtSearch.ForeColor = System.Drawing.Color.Gray;
            this.txtSearch.Location = new System.Drawing.Point(4, 134);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(172, 20);
            this.txtSearch.TabIndex = 7;
            this.txtSearch.Text = "Quick Search";
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(178, 133);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(26, 22);
            this.btnClear.TabIndex = 8;
            this.btnClear.Text = "X";
            this.ToolTip1.SetToolTip(this.btnClear, "Clear the search");
            this.btnClear.UseVisualStyleBackColor = true;
            // 
            // lstUnits
            // 
            this.lstUnits.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.lstUnits.HideSelection = false;
            this.lstUnits.LargeImageList = this.ilUnits;
            this.lstUnits.Location = new System.Drawing.Point(4, 159);
            this.lstUnits.MultiSelect = false;
            this.lstUnits.Name = "lstUnits";
            this.lstUnits.Size = new System.Drawing.Size(200, 318);
            this.lstUnits.TabIndex = 9;
            this.lstUnits.UseCompatibleStateImageBehavior = false;
            // 
            // ilUnits
            // 
            this.ilUnits.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilUnits.ImageSize = new System.Drawing.Size(64, 64);
            this.ilUnits.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.lblDescription.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDescription.Location = new System.Drawing.Point(4, 481);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(200, 40);
            this.lblDescription.TabIndex = 10;
            this.lblDescription.Text = "Place your cursor over a unit in the list above to view its description";
            // 
            // fraShow
            // 
            this.fraShow.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.fraShow.Controls.Add(this.chkShowGrid);
            this.fraShow.Controls.Add(this.chkShowDims);
            this.fraShow.Controls.Add(this.chkShowWorktops);
            this.fraShow.Controls.Add(this.chkShowLights);
            this.fraShow.Location = new System.Drawing.Point(4, 525);
            this.fraShow.Name = "fraShow";
            this.fraShow.Size = new System.Drawing.Size(200, 86);
            this.fraShow.TabIndex = 11;
            this.fraShow.TabStop = false;
            this.fraShow.Text = "Show";
            // 
            // chkShowGrid
            // 
            this.chkShowGrid.AutoSize = true;
            this.chkShowGrid.Checked = true;
            this.chkShowGrid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowGrid.Location = new System.Drawing.Point(10, 20);
            this.chkShowGrid.Name = "chkShowGrid";
            this.chkShowGrid.Size = new System.Drawing.Size(45, 17);
            this.chkShowGrid.TabIndex = 0;
            this.chkShowGrid.Text = "Grid";
            this.chkShowGrid.UseVisualStyleBackColor = true;
            // 
            // chkShowDims
            // 
            this.chkShowDims.AutoSize = true;
            this.chkShowDims.Checked = true;
            this.chkShowDims.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowDims.Location = new System.Drawing.Point(100, 20);
            this.chkShowDims.Name = "chkShowDims";
            this.chkShowDims.Size = new System.Drawing.Size(80, 17);
            this.chkShowDims.TabIndex = 1;
            this.chkShowDims.Text = "Dimensions";
            this.chkShowDims.UseVisualStyleBackColor = true;
            // 
            // chkShowWorktops
            // 
            this.chkShowWorktops.AutoSize = true;
            this.chkShowWorktops.Checked = true;
            this.chkShowWorktops.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowWorktops.Location = new System.Drawing.Point(10, 50);
            this.chkShowWorktops.Name = "chkShowWorktops";
            this.chkShowWorktops.Size = new System.Drawing.Size(72, 17);
            this.chkShowWorktops.TabIndex = 2;
            this.chkShowWorktops.Text = "Worktops";
            this.chkShowWorktops.UseVisualStyleBackColor = true;
            // 
            // chkShowLights
            // 
            this.chkShowLights.AutoSize = true;
            this.chkShowLights.Checked = true;
            this.chkShowLights.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowLights.Location = new System.Drawing.Point(100, 50);
            this.chkShowLights.Name = "chkShowLights";
            this.chkShowLights.Size = new System.Drawing.Size(54, 17);
            this.chkShowLights.TabIndex = 3;
            this.chkShowLights.Text = "Lights";
            this.chkShowLights.UseVisualStyleBackColor = true;
            // 
            // mnuAdd
            // 
            this.mnuAdd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuAddUnit, this.mnuAddCustom });
            this.mnuAdd.Name = "mnuAdd";
            this.mnuAdd.Size = new System.Drawing.Size(181, 48);
            // 
            // mnuAddUnit
            // 
            this.mnuAddUnit.Name = "mnuAddUnit";
            this.mnuAddUnit.Size = new System.Drawing.Size(180, 22);
            this.mnuAddUnit.Text = "Add";
            // 
            // mnuAddCustom
            // 
            this.mnuAddCustom.Name = "mnuAddCustom";
            this.mnuAddCustom.Size = new System.Drawing.Size(180, 22);
            this.mnuAddCustom.Text = "Add Custom Size...";
            // 
            // mnuUnit
            // 
            this.mnuUnit.Name = "mnuUnit";
            this.mnuUnit.Size = new System.Drawing.Size(181, 26);
            // 
            // mnuUnitAddWorktop
            // 
            this.mnuUnitAddWorktop.Name = "mnuUnitAddWorktop";
            this.mnuUnitAddWorktop.Size = new System.Drawing.Size(180, 22);
            this.mnuUnitAddWorktop.Text = "Add Worktop";
            // 
            // mnuUnitDeleteWorktop
            // 
            this.mnuUnitDeleteWorktop.Name = "mnuUnitDeleteWorktop";
            this.mnuUnitDeleteWorktop.Size = new System.Drawing.Size(180, 22);
            this.mnuUnitDeleteWorktop.Text = "Remove Worktop";
            // 
            // mnuUnitAddLight
            // 
            this.mnuUnitAddLight.Name = "mnuUnitAddLight";
            this.mnuUnitAddLight.Size = new System.Drawing.Size(180, 22);
            this.mnuUnitAddLight.Text = "Add Downlight";
            // 
            // mnuUnitDeleteLight
            // 
            this.mnuUnitDeleteLight.Name = "mnuUnitDeleteLight";
            this.mnuUnitDeleteLight.Size = new System.Drawing.Size(180, 22);
            this.mnuUnitDeleteLight.Text = "Remove Downlight";
            // 
            // mnuUnitHinge
            // 
            this.mnuUnitHinge.Name = "mnuUnitHinge";
            this.mnuUnitHinge.Size = new System.Drawing.Size(180, 22);
            this.mnuUnitHinge.Text = "Change Hinge Side";
            // 
            // mnuUnitHeight
            // 
            this.mnuUnitHeight.Name = "mnuUnitHeight";
            this.mnuUnitHeight.Size = new System.Drawing.Size(180, 22);
            this.mnuUnitHeight.Text = "Height...";
            // 
            // mnuUnitRotate
            // 
            this.mnuUnitRotate.Name = "mnuUnitRotate";
            this.mnuUnitRotate.Size = new System.Drawing.Size(180, 22);
            this.mnuUnitRotate.Text = "Rotate...";
            // 
            // mnuUnitDelete
            // 
            this.mnuUnitDelete.Name = "mnuUnitDelete";
            this.mnuUnitDelete.Size = new System.Drawing.Size(180, 22);
            this.mnuUnitDelete.Text = "Delete";
            // 
            // mnuUnitProperties
            // 
            this.mnuUnitProperties.Name = "mnuUnitProperties";
            this.mnuUnitProperties.Size = new System.Drawing.Size(180, 22);
            this.mnuUnitProperties.Text = "Properties...";
            // 
            // mnuWall
            // 
            this.mnuWall.Name = "mnuWall";
            this.mnuWall.Size = new System.Drawing.Size(181, 26);
            // 
            // mnuWallAddDoor
            // 
            this.mnuWallAddDoor.Name = "mnuWallAddDoor";
            this.mnuWallAddDoor.Size = new System.Drawing.Size(180, 22);
            this.mnuWallAddDoor.Text = "Add Door...";
            // 
            // mnuWallAddWindow
            // 
            this.mnuWallAddWindow.Name = "mnuWallAddWindow";
            this.mnuWallAddWindow.Size = new System.Drawing.Size(180, 22);
            this.mnuWallAddWindow.Text = "Add Window...";
            // 
            // mnuWallAddTiles
            // 
            this.mnuWallAddTiles.Name = "mnuWallAddTiles";
            this.mnuWallAddTiles.Size = new System.Drawing.Size(180, 22);
            this.mnuWallAddTiles.Text = "Add Tiles...";
            // 
            // mnuWallDeleteDoors
            // 
            this.mnuWallDeleteDoors.Name = "mnuWallDeleteDoors";
            this.mnuWallDeleteDoors.Size = new System.Drawing.Size(180, 22);
            this.mnuWallDeleteDoors.Text = "Delete Doors";
            // 
            // mnuWallDeleteWindows
            // 
            this.mnuWallDeleteWindows.Name = "mnuWallDeleteWindows";
            this.mnuWallDeleteWindows.Size = new System.Drawing.Size(180, 22);
            this.mnuWallDeleteWindows.Text = "Delete Windows";
            // 
            // mnuWallDeleteTiles
            // 
            this.mnuWallDeleteTiles.Name = "mnuWallDeleteTiles";
            this.mnuWallDeleteTiles.Size = new System.Drawing.Size(180, 22);
            this.mnuWallDeleteTiles.Text = "Delete Tiles";
            // 
            // mnuWindow
            // 
            this.mnuWindow.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuWindowDelete, this.mnuWindowProperties });
            this.mnuWindow.Name = "mnuWindow";
            this.mnuWindow.Size = new System.Drawing.Size(181, 48);
            // 
            // mnuWindowDelete
            // 
            this.mnuWindowDelete.Name = "mnuWindowDelete";
            this.mnuWindowDelete.Size = new System.Drawing.Size(180, 22);
            this.mnuWindowDelete.Text = "Delete Window";
            // 
            // mnuWindowProperties
            // 
            this.mnuWindowProperties.Name = "mnuWindowProperties";
            this.mnuWindowProperties.Size = new System.Drawing.Size(180, 22);
            this.mnuWindowProperties.Text = "Properties...";
            // 
            // mnuLight
            // 
            this.mnuLight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuLightDelete, this.mnuLightProperties });
            this.mnuLight.Name = "mnuLight";
            this.mnuLight.Size = new System.Drawing.Size(181, 48);
            // 
            // mnuLightDelete
            // 
            this.mnuLightDelete.Name = "mnuLightDelete";
            this.mnuLightDelete.Size = new System.Drawing.Size(180, 22);
            this.mnuLightDelete.Text = "Delete Light";
            // 
            // mnuLightProperties
            // 
            this.mnuLightProperties.Name = "mnuLightProperties";
            this.mnuLightProperties.Size = new System.Drawing.Size(180, 22);
            this.mnuLightProperties.Text = "Properties...";
            // 
            // mnuSurface
            // 
            this.mnuSurface.Name = "mnuSurface";
            this.mnuSurface.Size = new System.Drawing.Size(181, 26);
            // 
            // mnuSurfaceRotate
            // 
            this.mnuSurfaceRotate.Name = "mnuSurfaceRotate";
            this.mnuSurfaceRotate.Size = new System.Drawing.Size(180, 22);
            this.mnuSurfaceRotate.Text = "Rotate...";
            // 
            // mnuSurfaceFillet
            // 
            this.mnuSurfaceFillet.Name = "mnuSurfaceFillet";
            this.mnuSurfaceFillet.Size = new System.Drawing.Size(180, 22);
            this.mnuSurfaceFillet.Text = "Radius Corner";
            // 
            // mnuSurfaceHeight
            // 
            this.mnuSurfaceHeight.Name = "mnuSurfaceHeight";
            this.mnuSurfaceHeight.Size = new System.Drawing.Size(180, 22);
            this.mnuSurfaceHeight.Text = "Height...";
            // 
            // mnuSurfaceDelete
            // 
            this.mnuSurfaceDelete.Name = "mnuSurfaceDelete";
            this.mnuSurfaceDelete.Size = new System.Drawing.Size(180, 22);
            this.mnuSurfaceDelete.Text = "Delete";
            // 
            // mnuSurfaceProperties
            // 
            this.mnuSurfaceProperties.Name = "mnuSurfaceProperties";
            this.mnuSurfaceProperties.Size = new System.Drawing.Size(180, 22);
            this.mnuSurfaceProperties.Text = "Properties...";
            // 
            // mnuCornice
            // 
            this.mnuCornice.Name = "mnuCornice";
            this.mnuCornice.Size = new System.Drawing.Size(181, 26);
            // 
            // mnuCorniceHeight
            // 
            this.mnuCorniceHeight.Name = "mnuCorniceHeight";
            this.mnuCorniceHeight.Size = new System.Drawing.Size(180, 22);
            this.mnuCorniceHeight.Text = "Height...";
            // 
            // mnuCorniceFlip
            // 
            this.mnuCorniceFlip.Name = "mnuCorniceFlip";
            this.mnuCorniceFlip.Size = new System.Drawing.Size(180, 22);
            this.mnuCorniceFlip.Text = "Flip";
            // 
            // mnuCorniceDelete
            // 
            this.mnuCorniceDelete.Name = "mnuCorniceDelete";
            this.mnuCorniceDelete.Size = new System.Drawing.Size(180, 22);
            this.mnuCorniceDelete.Text = "Delete";
            // 
            // mnuSelection
            // 
            this.mnuSelection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuSelectionRotate, this.mnuSelectionMirror, this.mnuSelectionFlip, this.mnuSelectionDelete });
            this.mnuSelection.Name = "mnuSelection";
            this.mnuSelection.Size = new System.Drawing.Size(181, 92);
            // 
            // mnuSelectionRotate
            // 
            this.mnuSelectionRotate.Name = "mnuSelectionRotate";
            this.mnuSelectionRotate.Size = new System.Drawing.Size(180, 22);
            this.mnuSelectionRotate.Text = "Rotate...";
            // 
            // mnuSelectionMirror
            // 
            this.mnuSelectionMirror.Name = "mnuSelectionMirror";
            this.mnuSelectionMirror.Size = new System.Drawing.Size(180, 22);
            this.mnuSelectionMirror.Text = "Mirror";
            // 
            // mnuSelectionFlip
            // 
            this.mnuSelectionFlip.Name = "mnuSelectionFlip";
            this.mnuSelectionFlip.Size = new System.Drawing.Size(180, 22);
            this.mnuSelectionFlip.Text = "Flip";
            // 
            // mnuSelectionDelete
            // 
            this.mnuSelectionDelete.Name = "mnuSelectionDelete";
            this.mnuSelectionDelete.Size = new System.Drawing.Size(180, 22);
            this.mnuSelectionDelete.Text = "Delete";
            // 
            // OpenFileDialog
            // 
            this.OpenFileDialog.Title = "Open";
            // 
            // SaveFileDialog
            // 
            this.SaveFileDialog.Title = "Save As";
            // 
            // frm_Display
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1016, 706);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.contentSplit);
            this.Controls.Add(this.fraEditMode);
            this.Controls.Add(this.cboUnitType);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.lstUnits);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.fraShow);
            this.Controls.Add(this.ToolBar1);
            this.Controls.Add(this.StatusStrip);
            this.Controls.Add(this.MainMenu1);
            this.MainMenuStrip = this.MainMenu1;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "frm_Display";
            this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultBounds;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.StatusStrip.ResumeLayout(false);
            this.StatusStrip.PerformLayout();
            this.contentSplit.Panel1.ResumeLayout(false);
            this.contentSplit.Panel2.ResumeLayout(false);
            this.contentSplit.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.contentSplit).EndInit();
            this.contentSplit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.display).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.picLogo).EndInit();
            this.fraEditMode.ResumeLayout(false);
            this.fraEditMode.PerformLayout();
            this.fraShow.ResumeLayout(false);
            this.fraShow.PerformLayout();
            this.mnuAdd.ResumeLayout(false);
            this.mnuWindow.ResumeLayout(false);
            this.mnuLight.ResumeLayout(false);
            this.mnuSelection.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Fits the plan area between the toolbar and the status bar. In the editor it starts right
        /// of the unit list; the viewer hides the list, so the plan takes the full width.
        /// </summary>
        private void frm_Display_Resize(object sender, System.EventArgs e)
        {
            // A minimised window has no client area to lay out.
            if (WindowState == FormWindowState.Minimized)
                return;

            // Measured from the client size and the bars' own sizes: the docked bars may not have
            // been laid out yet when Resize is raised.
            int left = modMain.IsViewer() ? 0 : lstUnits.Right + 4;
            int top = MainMenu1.PreferredSize.Height + ToolBar1.Height;
            contentSplit.SetBounds(left, top, ClientSize.Width - left, ClientSize.Height - StatusStrip.Height - top);
        }

        /// <summary>
        /// The plan fills the upper panel of the split, with its scroll bars along the right and
        /// bottom edges; the lower panel holds the debug console.
        /// </summary>
        private void contentSplit_Resize(object sender, System.EventArgs e)
        {
            // The panel sizes can still be the old ones when Resize is raised, so the upper panel
            // is measured from the split itself.
            int width = contentSplit.ClientSize.Width;
            int height = contentSplit.Panel2Collapsed ? contentSplit.ClientSize.Height : contentSplit.SplitterDistance;
            display.SetBounds(0, 0, width - scrR.Width, height - scrB.Height);
            scrR.SetBounds(display.Width, 0, scrR.Width, display.Height);
            scrB.SetBounds(0, display.Height, display.Width, scrB.Height);
        }

        internal virtual VScrollBar scrR
        {
            get
            {
                return _scrR;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_scrR != null)
                {
                    _scrR.Scroll -= scrR_Scroll;
                }

                _scrR = value;
                if (_scrR != null)
                {
                    _scrR.Scroll += scrR_Scroll;
                }
            }
        }

        internal virtual StatusStrip StatusStrip
        {
            get
            {
                return _StatusStrip;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _StatusStrip = value;
            }
        }

        internal virtual ImageList ImageList1
        {
            get
            {
                return _ImageList1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ImageList1 = value;
            }
        }

        internal virtual PictureBox picLogo
        {
            get
            {
                return _picLogo;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _picLogo = value;
            }
        }

        internal virtual MenuStrip MainMenu1
        {
            get
            {
                return _MainMenu1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _MainMenu1 = value;
            }
        }

        internal virtual ToolStripMenuItem mnuFile
        {
            get
            {
                return _mnuFile;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuFile != null)
                {
                    _mnuFile.DropDownOpening -= mnuFile_DropDownOpening;
                }

                _mnuFile = value;
                if (_mnuFile != null)
                {
                    _mnuFile.DropDownOpening += mnuFile_DropDownOpening;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuDownloadCode
        {
            get
            {
                return _mnuDownloadCode;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuDownloadCode != null)
                {
                    _mnuDownloadCode.Click -= DownloadCode;
                }

                _mnuDownloadCode = value;
                if (_mnuDownloadCode != null)
                {
                    _mnuDownloadCode.Click += DownloadCode;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuFileNew
        {
            get
            {
                return _mnuFileNew;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuFileNew != null)
                {
                    _mnuFileNew.Click -= mnuFileNew_Click;
                }

                _mnuFileNew = value;
                if (_mnuFileNew != null)
                {
                    _mnuFileNew.Click += mnuFileNew_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuFileOpen
        {
            get
            {
                return _mnuFileOpen;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuFileOpen != null)
                {
                    _mnuFileOpen.Click -= mnuFileOpen_Click;
                }

                _mnuFileOpen = value;
                if (_mnuFileOpen != null)
                {
                    _mnuFileOpen.Click += mnuFileOpen_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuFileSave
        {
            get
            {
                return _mnuFileSave;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuFileSave != null)
                {
                    _mnuFileSave.Click -= mnuFileSave_Click;
                }

                _mnuFileSave = value;
                if (_mnuFileSave != null)
                {
                    _mnuFileSave.Click += mnuFileSave_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuFileSaveAs
        {
            get
            {
                return _mnuFileSaveAs;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuFileSaveAs != null)
                {
                    _mnuFileSaveAs.Click -= mnuFileSaveAs_Click;
                }

                _mnuFileSaveAs = value;
                if (_mnuFileSaveAs != null)
                {
                    _mnuFileSaveAs.Click += mnuFileSaveAs_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuFilePrintSetup
        {
            get
            {
                return _mnuFilePrintSetup;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuFilePrintSetup = value;
            }
        }

        internal virtual ToolStripMenuItem mnuFilePrint
        {
            get
            {
                return _mnuFilePrint;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuFilePrint = value;
            }
        }

        internal virtual ToolStripMenuItem mnuFileCustomer
        {
            get
            {
                return _mnuFileCustomer;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuFileCustomer != null)
                {
                    _mnuFileCustomer.Click -= mnuFileCustomer_Click;
                }

                _mnuFileCustomer = value;
                if (_mnuFileCustomer != null)
                {
                    _mnuFileCustomer.Click += mnuFileCustomer_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuFileExport
        {
            get
            {
                return _mnuFileExport;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuFileExport != null)
                {
                    _mnuFileExport.Click -= mnuFileExport_Click;
                }

                _mnuFileExport = value;
                if (_mnuFileExport != null)
                {
                    _mnuFileExport.Click += mnuFileExport_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuFileExit
        {
            get
            {
                return _mnuFileExit;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuFileExit != null)
                {
                    _mnuFileExit.Click -= mnuFileExit_Click;
                }

                _mnuFileExit = value;
                if (_mnuFileExit != null)
                {
                    _mnuFileExit.Click += mnuFileExit_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuEdit
        {
            get
            {
                return _mnuEdit;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuEdit != null)
                {
                    _mnuEdit.DropDownOpening -= mnuEdit_DropDownOpening;
                }

                _mnuEdit = value;
                if (_mnuEdit != null)
                {
                    _mnuEdit.DropDownOpening += mnuEdit_DropDownOpening;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuEditUndelete
        {
            get
            {
                return _mnuEditUndelete;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuEditUndelete != null)
                {
                    _mnuEditUndelete.Click -= mnuEditUndelete_Click;
                }

                _mnuEditUndelete = value;
                if (_mnuEditUndelete != null)
                {
                    _mnuEditUndelete.Click += mnuEditUndelete_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuEditDelete
        {
            get
            {
                return _mnuEditDelete;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuEditDelete = value;
            }
        }

        internal virtual ToolStripMenuItem mnuEditDeleteBUnits
        {
            get
            {
                return _mnuEditDeleteBUnits;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuEditDeleteBUnits != null)
                {
                    _mnuEditDeleteBUnits.Click -= mnuEditDeleteBUnits_Click;
                }

                _mnuEditDeleteBUnits = value;
                if (_mnuEditDeleteBUnits != null)
                {
                    _mnuEditDeleteBUnits.Click += mnuEditDeleteBUnits_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuEditDeleteWUnits
        {
            get
            {
                return _mnuEditDeleteWUnits;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuEditDeleteWUnits != null)
                {
                    _mnuEditDeleteWUnits.Click -= mnuEditDeleteWUnits_Click;
                }

                _mnuEditDeleteWUnits = value;
                if (_mnuEditDeleteWUnits != null)
                {
                    _mnuEditDeleteWUnits.Click += mnuEditDeleteWUnits_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuEditDeleteWorktops
        {
            get
            {
                return _mnuEditDeleteWorktops;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuEditDeleteWorktops != null)
                {
                    _mnuEditDeleteWorktops.Click -= mnuEditDeleteWorktops_Click;
                }

                _mnuEditDeleteWorktops = value;
                if (_mnuEditDeleteWorktops != null)
                {
                    _mnuEditDeleteWorktops.Click += mnuEditDeleteWorktops_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuEditDeleteCornice
        {
            get
            {
                return _mnuEditDeleteCornice;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuEditDeleteCornice != null)
                {
                    _mnuEditDeleteCornice.Click -= mnuEditDeleteCornice_Click;
                }

                _mnuEditDeleteCornice = value;
                if (_mnuEditDeleteCornice != null)
                {
                    _mnuEditDeleteCornice.Click += mnuEditDeleteCornice_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuEditDeleteLights
        {
            get
            {
                return _mnuEditDeleteLights;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuEditDeleteLights != null)
                {
                    _mnuEditDeleteLights.Click -= mnuEditDeleteLights_Click;
                }

                _mnuEditDeleteLights = value;
                if (_mnuEditDeleteLights != null)
                {
                    _mnuEditDeleteLights.Click += mnuEditDeleteLights_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuEditDeleteSuite
        {
            get
            {
                return _mnuEditDeleteSuite;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuEditDeleteSuite != null)
                {
                    _mnuEditDeleteSuite.Click -= mnuEditDeleteSuite_Click;
                }

                _mnuEditDeleteSuite = value;
                if (_mnuEditDeleteSuite != null)
                {
                    _mnuEditDeleteSuite.Click += mnuEditDeleteSuite_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuEditDeleteContents
        {
            get
            {
                return _mnuEditDeleteContents;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuEditDeleteContents != null)
                {
                    _mnuEditDeleteContents.Click -= mnuEditDeleteContents_Click;
                }

                _mnuEditDeleteContents = value;
                if (_mnuEditDeleteContents != null)
                {
                    _mnuEditDeleteContents.Click += mnuEditDeleteContents_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuView
        {
            get
            {
                return _mnuView;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuView = value;
            }
        }

        internal virtual ToolStripMenuItem mnuViewZoomAll
        {
            get
            {
                return _mnuViewZoomAll;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuViewZoomAll != null)
                {
                    _mnuViewZoomAll.Click -= mnuViewZoomAll_Click;
                }

                _mnuViewZoomAll = value;
                if (_mnuViewZoomAll != null)
                {
                    _mnuViewZoomAll.Click += mnuViewZoomAll_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuView3D
        {
            get
            {
                return _mnuView3D;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuView3D != null)
                {
                    _mnuView3D.Click -= mnuView3D_Click;
                }

                _mnuView3D = value;
                if (_mnuView3D != null)
                {
                    _mnuView3D.Click += mnuView3D_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuViewOptions
        {
            get
            {
                return _mnuViewOptions;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuViewOptions != null)
                {
                    _mnuViewOptions.Click -= mnuViewOptions_Click;
                }

                _mnuViewOptions = value;
                if (_mnuViewOptions != null)
                {
                    _mnuViewOptions.Click += mnuViewOptions_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuTools
        {
            get
            {
                return _mnuTools;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuTools != null)
                {
                    _mnuTools.DropDownOpening -= mnuTools_DropDownOpening;
                }

                _mnuTools = value;
                if (_mnuTools != null)
                {
                    _mnuTools.DropDownOpening += mnuTools_DropDownOpening;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuToolsPrice
        {
            get
            {
                return _mnuToolsPrice;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuToolsPrice != null)
                {
                    _mnuToolsPrice.Click -= mnuToolsPrice_Click;
                }

                _mnuToolsPrice = value;
                if (_mnuToolsPrice != null)
                {
                    _mnuToolsPrice.Click += mnuToolsPrice_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuToolsCosts
        {
            get
            {
                return _mnuToolsCosts;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuToolsCosts != null)
                {
                    _mnuToolsCosts.Click -= mnuToolsCosts_Click;
                }

                _mnuToolsCosts = value;
                if (_mnuToolsCosts != null)
                {
                    _mnuToolsCosts.Click += mnuToolsCosts_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuToolsCustom
        {
            get
            {
                return _mnuToolsCustom;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuToolsCustom != null)
                {
                    _mnuToolsCustom.Click -= mnuToolsCustom_Click;
                }

                _mnuToolsCustom = value;
                if (_mnuToolsCustom != null)
                {
                    _mnuToolsCustom.Click += mnuToolsCustom_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuToolsExport
        {
            get
            {
                return _mnuToolsExport;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuToolsExport != null)
                {
                    _mnuToolsExport.Click -= mnuToolsExport_Click;
                }

                _mnuToolsExport = value;
                if (_mnuToolsExport != null)
                {
                    _mnuToolsExport.Click += mnuToolsExport_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuHelp
        {
            get
            {
                return _mnuHelp;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuHelp = value;
            }
        }

        internal virtual ToolStripMenuItem mnuHelpContents
        {
            get
            {
                return _mnuHelpContents;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuHelpContents != null)
                {
                    _mnuHelpContents.Click -= mnuHelpContents_Click;
                }

                _mnuHelpContents = value;
                if (_mnuHelpContents != null)
                {
                    _mnuHelpContents.Click += mnuHelpContents_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuHelpAbout
        {
            get
            {
                return _mnuHelpAbout;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuHelpAbout != null)
                {
                    _mnuHelpAbout.Click -= mnuHelpAbout_Click;
                }

                _mnuHelpAbout = value;
                if (_mnuHelpAbout != null)
                {
                    _mnuHelpAbout.Click += mnuHelpAbout_Click;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuDebug
        {
            get
            {
                return _mnuDebug;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuDebug = value;
            }
        }

        internal virtual TextBox txtConsole
        {
            get
            {
                return _txtConsole;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_txtConsole != null)
                {
                    _txtConsole.DoubleClick -= txtConsole_DoubleClick;
                }

                _txtConsole = value;
                if (_txtConsole != null)
                {
                    _txtConsole.DoubleClick += txtConsole_DoubleClick;
                }
            }
        }

        internal virtual VRSplitContainer contentSplit
        {
            get
            {
                return _contentSplit;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_contentSplit != null)
                {
                    _contentSplit.Resize -= contentSplit_Resize;
                    _contentSplit.SplitterMoved -= contentSplit_SplitterMoved;
                }

                _contentSplit = value;
                if (_contentSplit != null)
                {
                    _contentSplit.Resize += contentSplit_Resize;
                    _contentSplit.SplitterMoved += contentSplit_SplitterMoved;
                }
            }
        }
    }
}
