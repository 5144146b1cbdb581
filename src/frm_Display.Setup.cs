/*
 * Sets up the main design window at load time and supplies the helpers it uses to show menus, help
 * text, captions and cursors. The load handler reads the viewer, trial, Plus, planner and debug
 * checks in modMain to decide which menus, toolbar buttons and side-panel controls exist and which
 * are enabled. It then initialises the 2D drawing object and picks how the first design arrives: a
 * splash-screen choice, a file named on the command line, or the viewer's design file beside the
 * program. The context-menu methods read modMain.Selection and adjust their items before showing a
 * popup at the mouse, and mInitialized keeps grid changes from acting before load has run.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LORDETRA.My;

namespace LORDETRA
{
	internal partial class frm_Display : System.Windows.Forms.Form
	{
		/// <summary>
		/// The setter detaches CheckedChanged from the previous checkbox, stores the new one, then
		/// attaches the handler to it, so only the current control raises
		/// chkShowDims_CheckedChanged. Assigning null leaves no handler attached, and Synchronized
		/// locks the form instance while the swap happens.
		/// </summary>
		public virtual System.Windows.Forms.CheckBox chkShowDims
		{
			get
			{
				return _chkShowDims;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_chkShowDims != null)
				{
					_chkShowDims.CheckedChanged -= chkShowDims_CheckedChanged;
				}

				_chkShowDims = value;
				if (_chkShowDims != null)
				{
					_chkShowDims.CheckedChanged += chkShowDims_CheckedChanged;
				}
			}
		}

		/// <summary>
		/// Same detach-then-attach pattern as chkShowDims, here for Click, so replacing the menu
		/// item moves the handler to the new instance.
		/// </summary>
		internal virtual System.Windows.Forms.ToolStripMenuItem mnuFileBackup
		{
			get
			{
				return _mnuFileBackup;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_mnuFileBackup != null)
				{
					_mnuFileBackup.Click -= mnuFileBackup_Click;
				}

				_mnuFileBackup = value;
				if (_mnuFileBackup != null)
				{
					_mnuFileBackup.Click += mnuFileBackup_Click;
				}
			}
		}

		internal virtual System.Windows.Forms.ToolStripMenuItem mnuFileRestore
		{
			get
			{
				return _mnuFileRestore;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_mnuFileRestore != null)
				{
					_mnuFileRestore.Click -= mnuFileRestore_Click;
				}

				_mnuFileRestore = value;
				if (_mnuFileRestore != null)
				{
					_mnuFileRestore.Click += mnuFileRestore_Click;
				}
			}
		}

		/// <summary>
		/// A plain stored reference with no event wiring; the toolbar button properties below have
		/// the same shape and are placed into ToolBar1 during load.
		/// </summary>
		internal virtual System.Windows.Forms.FolderBrowserDialog BrowseFolderDialog
		{
			get
			{
				return _BrowseFolderDialog;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_BrowseFolderDialog = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton butSelect
		{
			get
			{
				return _butSelect;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_butSelect = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton butHelp
		{
			get
			{
				return _butHelp;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_butHelp = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton ZoomAll
		{
			get
			{
				return _ZoomAll;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ZoomAll = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton Zoom
		{
			get
			{
				return _Zoom;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Zoom = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton Worktop
		{
			get
			{
				return _Worktop;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Worktop = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton Cornice
		{
			get
			{
				return _Cornice;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Cornice = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton Align
		{
			get
			{
				return _Align;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Align = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton MoveGrid
		{
			get
			{
				return _MoveGrid;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_MoveGrid = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton GridSize
		{
			get
			{
				return _GridSize;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_GridSize = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton Options
		{
			get
			{
				return _Options;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Options = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton Costs
		{
			get
			{
				return _Costs;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Costs = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton View3D
		{
			get
			{
				return _View3D;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_View3D = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton ViewPlanner
		{
			get
			{
				return _ViewPlanner;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ViewPlanner = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton Open
		{
			get
			{
				return _Open;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Open = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton Save
		{
			get
			{
				return _Save;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Save = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton butNew
		{
			get
			{
				return _butNew;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_butNew = value;
			}
		}

		internal virtual System.Windows.Forms.ToolBarButton Separator
		{
			get
			{
				return _Separator;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Separator = value;
			}
		}

		/// <summary>
		/// Runs once when the form loads: it configures the UI for the edition in use, initialises
		/// drawing, then obtains a design. The order matters, because later steps call Show and
		/// Draw2D.Init and may load a file into the controls configured here.
		/// </summary>
		private void frm_Display_Load(object Sender, EventArgs e)
		{
			SetListMode(modMain.newUnitList);

			string sDesign = "";

			// Set early so chkShowGrid_CheckedChanged, which returns at once while this is false,
			// responds to changes from here on.
			mInitialized = true;

			// Download-by-code is shown only in the viewer; every editing item below takes the
			// opposite visibility.
			mnuDownloadCode.Visible = modMain.IsViewer();

			mnuFileOpen.Visible = !modMain.IsViewer();
			mnuFileNew.Visible = !modMain.IsViewer();
			mnuFileSave.Visible = !modMain.IsViewer();
			mnuFileSaveAs.Visible = !modMain.IsViewer();
			mnuFilePrintSetup.Visible = !modMain.IsViewer();
			mnuFilePrint.Visible = !modMain.IsViewer();
			mnuFileCustomer.Visible = !modMain.IsViewer();
			mnuFileExport.Visible = !modMain.IsViewer();

			mnuEditUndelete.Visible = !modMain.IsViewer();
			mnuEditDeleteSuite.Visible = !modMain.IsViewer();
			mnuEditDeleteBUnits.Visible = !modMain.IsViewer();
			mnuEditDeleteWUnits.Visible = !modMain.IsViewer();
			mnuEditDeleteWorktops.Visible = !modMain.IsViewer();
			mnuEditDeleteCornice.Visible = !modMain.IsViewer();
			mnuEditDeleteLights.Visible = !modMain.IsViewer();
			mnuEditDeleteContents.Visible = !modMain.IsViewer();
			mnuEditDelete.Visible = !modMain.IsViewer();
			mnuEdit.Visible = !modMain.IsViewer();

			mnuToolsExport.Visible = !modMain.IsViewer();
			mnuToolsCosts.Visible = !modMain.IsViewer();
			mnuToolsCustom.Visible = !modMain.IsViewer();
			mnuToolsPrice.Visible = !modMain.IsViewer();
			mnuTools.Visible = !modMain.IsViewer();

			fraEditMode.Visible = !modMain.IsViewer();
			rboNormalMode.Visible = !modMain.IsViewer();
			rboLightMode.Visible = !modMain.IsViewer();
			cboUnitType.Visible = !modMain.IsViewer();
			lstUnits.Visible = !modMain.IsViewer();
			chkShowLights.Visible = !modMain.IsViewer();
			chkShowWorktops.Visible = !modMain.IsViewer();
			lblDescription.Visible = !modMain.IsViewer();
			txtSearch.Visible = !modMain.IsViewer();
			btnClear.Visible = !modMain.IsViewer();
			chkShowGrid.Visible = !modMain.IsViewer();
			fraShow.Visible = !modMain.IsViewer();

			mnuAddUnit.Visible = !modMain.IsViewer();
			mnuAddCustom.Visible = !modMain.IsViewer();
			mnuUnit.Visible = !modMain.IsViewer();
			mnuUnitAddWorktop.Visible = !modMain.IsViewer();
			mnuUnitDeleteWorktop.Visible = !modMain.IsViewer();
			mnuUnitAddLight.Visible = !modMain.IsViewer();
			mnuUnitDeleteLight.Visible = !modMain.IsViewer();
			mnuUnitHinge.Visible = !modMain.IsViewer();
			mnuUnitHeight.Visible = !modMain.IsViewer();
			mnuUnitRotate.Visible = !modMain.IsViewer();
			mnuUnitDelete.Visible = !modMain.IsViewer();
			mnuUnitProperties.Visible = !modMain.IsViewer();
			mnuWall.Visible = !modMain.IsViewer();
			mnuWallAddDoor.Visible = !modMain.IsViewer();
			mnuWallAddWindow.Visible = !modMain.IsViewer();
			mnuWallAddTiles.Visible = !modMain.IsViewer();
			mnuWallDeleteDoors.Visible = !modMain.IsViewer();
			mnuWallDeleteWindows.Visible = !modMain.IsViewer();
			mnuWallDeleteTiles.Visible = !modMain.IsViewer();
			mnuWindowDelete.Visible = !modMain.IsViewer();
			mnuWindowProperties.Visible = !modMain.IsViewer();
			mnuLightDelete.Visible = !modMain.IsViewer();
			mnuLightProperties.Visible = !modMain.IsViewer();
			mnuSurface.Visible = !modMain.IsViewer();
			mnuSurfaceRotate.Visible = !modMain.IsViewer();
			mnuSurfaceHeight.Visible = !modMain.IsViewer();
			mnuSurfaceDelete.Visible = !modMain.IsViewer();
			mnuCornice.Visible = !modMain.IsViewer();
			mnuCorniceHeight.Visible = !modMain.IsViewer();
			mnuCorniceFlip.Visible = !modMain.IsViewer();
			mnuCorniceDelete.Visible = !modMain.IsViewer();
			mnuSelectionRotate.Visible = !modMain.IsViewer();
			mnuSelectionDelete.Visible = !modMain.IsViewer();
			mnuSurfaceFillet.Visible = !modMain.IsViewer();
			mnuSelectionMirror.Visible = !modMain.IsViewer();
			mnuSelectionFlip.Visible = !modMain.IsViewer();
			mnuSurfaceProperties.Visible = !modMain.IsViewer();

			mnuFileSaveSelection.Visible = !modMain.IsViewer();
			mnuFileMerge.Visible = !modMain.IsViewer();

			// Menus and toolbar are filled here rather than fixed: the viewer gets File, View,
			// Help and Debug with a short toolbar, while the editor also gets Edit, Tools, the
			// context menus and the full toolbar.
			if (modMain.IsViewer())
			{
				MainMenu1.Items.AddRange(new ToolStripItem[] { mnuFile, mnuView, mnuHelp, mnuDebug });

				mnuFile.DropDownItems.AddRange(new ToolStripItem[] { mnuDownloadCode, new ToolStripSeparator(), mnuFileExit });

				mnuView.DropDownItems.AddRange(new ToolStripItem[] { mnuViewZoomAll, mnuView3D });

				mnuHelp.DropDownItems.AddRange(new ToolStripItem[] { mnuHelpAbout });

				ToolBar1.Buttons.AddRange(new ToolBarButton[] { Open, Separator, ZoomAll, Zoom, butSelect, Separator, View3D });
			}
			else
			{
				MainMenu1.Items.AddRange(new ToolStripItem[] { mnuFile, mnuEdit, mnuView, mnuTools, mnuHelp, mnuDebug });

				mnuView.DropDownItems.AddRange(new ToolStripItem[] { mnuViewZoomAll, mnuView3D, new ToolStripSeparator(), mnuViewOptions });

				mnuHelp.DropDownItems.AddRange(new ToolStripItem[] { mnuHelpContents, mnuHelpAbout });

				mnuUnit.Items.AddRange(new ToolStripItem[] { mnuUnitAddWorktop, mnuUnitDeleteWorktop, mnuUnitAddLight, mnuUnitDeleteLight, mnuUnitHinge, mnuUnitHeight, mnuUnitRotate, mnuUnitDelete, mnuUnitProperties });

				mnuWall.Items.AddRange(new ToolStripItem[] { mnuWallAddDoor, mnuWallAddWindow, mnuWallAddTiles, mnuWallDeleteDoors, mnuWallDeleteWindows, mnuWallDeleteTiles });

				mnuSurface.Items.AddRange(new ToolStripItem[] { mnuSurfaceRotate, mnuSurfaceFillet, mnuSurfaceHeight, mnuSurfaceDelete, mnuSurfaceProperties });

				mnuCornice.Items.AddRange(new ToolStripItem[] { mnuCorniceHeight, mnuCorniceFlip, mnuCorniceDelete });

				ToolBar1.Buttons.AddRange(new ToolBarButton[] { butNew, Open, Save, Separator, ZoomAll, Zoom, butSelect, Worktop, Cornice, Align, MoveGrid, Separator, GridSize, Options, Costs, View3D, ViewPlanner, Separator, butHelp });

				// The two File menus differ only in mnuFileExport, which is included when Plus is
				// present.
				if (modMain.HasPlus())
				{
					mnuFile.DropDownItems.AddRange(new ToolStripItem[] {
						mnuFileNew,
						mnuFileOpen,
						new ToolStripSeparator(),
						mnuFileSave,
						mnuFileSaveAs,
						new ToolStripSeparator(),
						mnuFileSaveSelection,
						mnuFileMerge,
						mnuFileExport,
						new ToolStripSeparator(),
						mnuFilePrintSetup,
						mnuFilePrint,
						new ToolStripSeparator(),
						mnuFileBackup,
						mnuFileRestore,
						new ToolStripSeparator(),
						mnuFileCustomer,
						new ToolStripSeparator(),
						mnuFileExit
					});
				}
				else
				{
					mnuFile.DropDownItems.AddRange(new ToolStripItem[] {
						mnuFileNew,
						mnuFileOpen,
						new ToolStripSeparator(),
						mnuFileSave,
						mnuFileSaveAs,
						new ToolStripSeparator(),
						mnuFileSaveSelection,
						mnuFileMerge,
						new ToolStripSeparator(),
						mnuFilePrintSetup,
						mnuFilePrint,
						new ToolStripSeparator(),
						mnuFileBackup,
						mnuFileRestore,
						new ToolStripSeparator(),
						mnuFileCustomer,
						new ToolStripSeparator(),
						mnuFileExit
					});
				}
			}

			// Trial builds keep save, backup, restore and print visible but disabled.
			mnuFileSave.Enabled = !modMain.IsTrial();
			mnuFileSaveAs.Enabled = !modMain.IsTrial();
			mnuFileSaveSelection.Enabled = !modMain.IsTrial();
			mnuFileBackup.Enabled = !modMain.IsTrial();
			mnuFileRestore.Enabled = !modMain.IsTrial();
			mnuFilePrint.Enabled = !modMain.IsTrial();

			// Get the display settings
			chkShowDims.Checked = modMain.Def.ShowDims;

			display.AllowDrop = true;

			// This overrides the visibility set for mnuFileExport earlier, so export depends only
			// on Plus from here on.
			mnuFileExport.Enabled = modMain.HasPlus();
			mnuFileExport.Visible = modMain.HasPlus();

			ViewPlanner.Visible = modMain.HasPlanner();

			if (modMain.DebugMode)
			{
				SetupDebugTools();
			}
			else
			{
				mnuDebug.Visible = false;
			}

			SetCaption();

			picLogo.Image = modMain.LogoImage();

			// SetChildIndex to 0 brings picLogo to the front of the form's z-order, above the
			// controls just configured.
			if (modMain.IsViewer())
			{
				SetupClientBrandng();
				Controls.SetChildIndex(picLogo, 0);
			}

			ToolStripManager.VisualStylesEnabled = false;

			if (!modMain.IsViewer())
			{
				modFunctions.SetTab(lstUnits, 200);

				// The light or unit catalogue is chosen from the edit-mode radio buttons before
				// the type list is built from it.
				if (rboLightMode.Checked)
				{
					currentList = modMain.LightList;
				}
				else
				{
					currentList = modMain.UnitList;
				}

				RefreshUnitTypeList();

				// Setting the index raises SelectedIndexChanged, which calls RefreshUnitList; the
				// combo needs at least one entry from RefreshUnitTypeList, or index 0 is out of
				// range.
				cboUnitType.SelectedIndex = 0;
			}

			HelpText("Select");

			Show();

			// Initialise the Draw object (this needs to be done after the scroll bars are displayed!)
			modMain.Draw2D.Init(scrB, scrR, display);

			// Paints the shown form straight away, before the possibly slow splash dialog or file
			// load below.
			Refresh();

			if (modMain.IsViewer())
			{
				// Only the viewer looks for a design file named "Design." plus the export
				// extension in the program folder; in the editor sDesign stays empty here.
				sDesign = modFunctions.AppPath() + "\\Design." + modMain.Def.ExportExt;
			}

			// This will load the pre-defined design if it exists (only for Viewer), otherwise show the main form maximised.
			// Only the viewer will load an existing design on startup
			if (!File.Exists(sDesign) & Interaction.Command() == "")
			{
				// Reached when sDesign names no existing file and no command line was passed.
				// File.Exists returns false for an empty path, so the editor comes here whenever
				// it starts without an argument.
				using (var frm = new frm_Splash())
				{
					// ShowDialog blocks until the splash closes; DoEvents then lets pending
					// messages, such as repaints, run before the chosen action starts.
					frm.ShowDialog();
					Application.DoEvents();
					if (frm.ExitProgram)
					{
						// Posted, so the form is not closed inside its own Load, which Mono does not allow.
						BeginInvoke(new MethodInvoker(Close));
					}
					else if (frm.LoadExisting)
					{
						// The choice to open an existing design goes through the normal open
						// dialog.
						DialogFileOpen(false);
					}
					else if (frm.LoadDownloaded & modMain.IsViewer())
					{
						// A downloaded design is loaded only in the viewer; on success the
						// controls, file name, caption and branding are refreshed together so they
						// match the new room.
						sDesign = frm.LoadFile;
						if (modMain.LoadFile(sDesign))
						{
							ResetControls();
							msFilename = sDesign;
							SetCaption();
							UpdateClientBranding();
						}
					}
					else if (!modMain.IsViewer())
					{
						// The editor falls back to a new room when the splash returns none of the
						// other choices.
						NewRoom();
					}
				}
			}
			else
			{
				// Reached when the viewer's design file exists or a command line was given. The
				// command line is read only when no design path was set above, so the viewer's
				// file takes precedence.
				if (sDesign == "")
					GetCommandLine(ref sDesign);

				LogMessage("Attempting to load design..." + sDesign);
				// A failed load leaves msFilename and the caption unchanged.
				if (modFunctions.FileExists(sDesign))
				{
					if (modMain.LoadFile(sDesign))
					{
						msFilename = sDesign;
						SetCaption();
						if (modMain.IsViewer())
						{
							UpdateClientBranding();
						}
					}
				}
				else if (!modMain.IsViewer())
				{
					// In the editor a missing file still starts a new room, and the requested name
					// is kept in msFilename so the caption shows it.
					NewRoom();
					msFilename = sDesign;
					SetCaption();
				}
			}
		}

		/// <summary>
		/// Renders the current currency symbol into the image list.
		/// </summary>
		public void Init(bool debugMode)
		{
			DisplayCurrencySymbol();
		}

		/// <summary>
		/// Only the message value 256 is checked; any other message, or a key not listed, goes to
		/// the base class so normal shortcuts still work.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (msg.Msg == 256)
			{
				// Delete removes the drawing selection only in the editor and not while the search
				// box has focus, so typing Delete in the search text still edits the text.
				if (!modMain.IsViewer() && keyData == Keys.Delete && !txtSearch.Focused)
				{
					modMain.Draw2D.DeleteSelection();
					return true;
				}
				else if (keyData == Keys.F1)
				{
					Help.ShowHelp(this, modMain.Def.HelpFile);
					return true;
				}
				else if (keyData == Keys.F5)
				{
					// F5 takes the same path as pressing the View3D toolbar button.
					ButtonDown("View3D");
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Maps a tool name to the hint shown in the status bar. A name with no case, or "Select"
		/// in the viewer, leaves the text empty and clears the previous hint; null is treated as an
		/// empty name.
		/// </summary>
		public void HelpText(string sCommand)
		{
			// Set help based on location of mouse
			string sHelp = "";

			switch (sCommand ?? "")
			{
				case "Select":
					{
						if (!modMain.IsViewer())
						{
							sHelp = "Right-click on a wall to add windows or doors. Left-click on an item and hold the button down to drag it. Right-click on an item for a menu.";
						}

						break;
					}

				case "Zoom":
					{
						sHelp = "Left-click to zoom in, Right-click to zoom out.";
						break;
					}

				case "Worktop":
					{
						sHelp = "Draw the outline of the worktop, right-click after the last point.";
						break;
					}

				case "Cornice":
					{
						sHelp = "Draw the inner edge of the cornice (in a clockwise direction), right-click after the last point.";
						break;
					}

				case "View3D":
					{
						sHelp = "Click on camera position followed by target.";
						break;
					}

				case "MoveGrid":
					{
						sHelp = "Click on a point which you want the grid to pass through.";
						break;
					}

				case "Align":
					{
						sHelp = "Click on a corner or edge of the unit you want to align.";
						break;
					}

				case "Target":
					{
						sHelp = "Click on a corner or edge of the target";
						break;
					}

				case "Add":
					{
						sHelp = "Move the unit to the required position, hold the Shift key down if you don't want the unit to rotate to the nearest wall, drop by clicking the mouse.";
						break;
					}

				case "Fillet":
					{
						sHelp = "Drag a corner of the worktop to create a radius.";
						break;
					}
			}

			// Assumes the status strip has at least one item; item 0 is the one used for hints.
			StatusStrip.Items[0].Text = sHelp;
		}

		/// <summary>
		/// Called after a design is loaded so the view starts in select mode, and in the editor
		/// with worktops shown.
		/// </summary>
		private void ResetControls()
		{
			if (!modMain.IsViewer())
			{
				chkShowWorktops.Checked = true;
			}

			ButtonDown("Select");
		}

		/// <summary>
		/// InputBox returns an empty string on cancel, so cancelling does nothing. The code is
		/// upper-cased and joined with the export extension from a new CDefaults to form the
		/// download file name. The progress dialog performs the download, and a success loads its
		/// temporary file.
		/// </summary>
		private void DownloadCode(object sender, EventArgs e)
		{
			string sCode = Interaction.InputBox("Enter your personal code", "Download Using Code");
			sCode = sCode.ToUpper();
			if ((sCode ?? "") != "")
			{
				using (var dlg = new frmProgress("http://downloads.example/" + sCode + "." + new CDefaults().ExportExt))
				{
					dlg.ShowDialog();
					if (dlg.Success)
					{
						modMain.LoadFile(dlg.tempFileName);
					}
					else
					{
						MessageBox.Show("Download Failed!" + "\r\n" + "\r\n" + "Please check your code is correct and that you have access to the internet.", "Download Failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
			}
		}

		/// <summary>
		/// The branding panel is created only when Def.ClientBranding is set, placed at 20,20
		/// inside the drawing surface, and filled from the defaults plus the room's customer name
		/// before it lays itself out.
		/// </summary>
		private void SetupClientBrandng()
		{
			if (modMain.Def.ClientBranding is object)
			{
				clientBranding = new ClientBrandingControl();
				clientBranding.Left = 20;
				clientBranding.Top = 20;
				display.Controls.Add(clientBranding);
				clientBranding.ClientName = modMain.Def.ClientName;
				clientBranding.ClientInfo = modMain.Def.ClientInfo;
				clientBranding.ClientLogo = modMain.Def.ClientLogo;
				clientBranding.CustName = modMain.Room.CustomerName;
				clientBranding.UpdateLayout();
			}
		}

		/// <summary>
		/// Does nothing unless SetupClientBrandng created the panel; otherwise it shows the newly
		/// loaded room's customer name.
		/// </summary>
		private void UpdateClientBranding()
		{
			if (clientBranding is object)
			{
				clientBranding.CustName = modMain.Room.CustomerName;
				clientBranding.UpdateLayout();
			}
		}

		/// <summary>
		/// Builds the title from the application title and version, appending the file name in
		/// brackets when one is set; for example, with msFilename "C:\Designs\Kitchen.x" the
		/// caption ends in "[" followed by what GetFileName returns for that path and "]".
		/// </summary>
		private void SetCaption()
		{
			string sCaption = MyProject.Application.Info.Title + " " + modMain.VersionName();
			if (Strings.Len(msFilename) > 0)
			{
				sCaption = sCaption + " [" + modFunctions.GetFileName(msFilename) + "]";
			}

			Text = sCaption;
		}

		/// <summary>
		/// Loads the cursor from an embedded resource whose name is "VR." followed by sCursor; a
		/// missing resource yields a null stream for the Cursor constructor.
		/// </summary>
		public void SetCursor(string sCursor)
		{
			display.Cursor = new Cursor(GetType().Assembly.GetManifestResourceStream("VR." + sCursor));
		}

		/// <summary>
		/// Draws the currency text centred on a 32 by 32 bitmap, with the font size in pixels set
		/// by the symbol's length: one character gives 36, two give 20, and any other length keeps
		/// 16. For example "€" is drawn at 36, "kr" at 20 and "CHF" at 16. The drawing rectangle
		/// starts one pixel down.
		/// </summary>
		public void DisplayCurrencySymbol()
		{
			// Create a bitmap
			var bmpCurrency = new System.Drawing.Bitmap(32, 32);
			using (var G = Graphics.FromImage(bmpCurrency))
			{
				G.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

				float sizefactor = 16;
				if ((modMain.Def.Currency ?? "").Length == 1)
				{
					sizefactor = 36;
				}

				if ((modMain.Def.Currency ?? "").Length == 2)
				{
					sizefactor = 20;
				}

				var r = new RectangleF(0, 1, bmpCurrency.Width, bmpCurrency.Height);
				var font = new Font("Times New Roman", sizefactor, GraphicsUnit.Pixel);
				var stringFormat = new StringFormat();
				stringFormat.Alignment = StringAlignment.Center;
				stringFormat.LineAlignment = StringAlignment.Center;
				G.DrawString(modMain.Def.Currency, font, new SolidBrush(Color.Black), r, stringFormat);
			}

			// Replaces image 10 in ImageList1, so whatever uses that index shows the new symbol.
			ImageList1.Images[10] = bmpCurrency;
		}

		public void ShowSelectionMenu()
		{
			mnuSelection.Show(MousePosition);
		}

		/// <summary>
		/// Reads the selected item and shows only the actions it supports, enabling add or delete
		/// according to whether it already has a worktop or downlight. For a code ending " LH" or "
		/// RH", such as "B600 LH", the hinge item is relabelled "Change Handle Side".
		/// </summary>
		public void ShowUnitMenu()
		{
			CItem I = modMain.Selection.CurrentItem;

			mnuUnitHinge.Visible = I.FlipHinge;
			mnuUnitHinge.Enabled = I.FlipHinge;
			if (I.Code.EndsWith(" LH") | I.Code.EndsWith(" RH"))
			{
				mnuUnitHinge.Text = "Change Handle Side";
			}

			mnuUnitAddWorktop.Visible = I.BaseUnit;
			mnuUnitDeleteWorktop.Visible = I.BaseUnit;

			mnuUnitAddWorktop.Enabled = !I.Worktop;
			mnuUnitDeleteWorktop.Enabled = I.Worktop;

			mnuUnitAddLight.Visible = I.CanLight;
			mnuUnitDeleteLight.Visible = I.CanLight;

			mnuUnitAddLight.Enabled = !I.DownLight;
			mnuUnitDeleteLight.Enabled = I.DownLight;

			mnuUnit.Show(MousePosition);
		}

		/// <summary>
		/// Each delete action for the selected wall is enabled only when that wall has at least one
		/// door, window or tile.
		/// </summary>
		public void ShowWallMenu()
		{
			CWall W = modMain.Selection.Wall;

			mnuWallDeleteDoors.Enabled = W.Doors.Count > 0;
			mnuWallDeleteWindows.Enabled = W.Windows.Count > 0;
			mnuWallDeleteTiles.Enabled = W.Tiles.Count > 0;

			mnuWall.Show(MousePosition);
		}

		/// <summary>
		/// One menu serves both doors and windows; its delete label follows the type of the
		/// selected wall item.
		/// </summary>
		public void ShowWindowMenu()
		{
			if (modMain.Selection.WallItem is CDoor)
			{
				mnuWindowDelete.Text = "Delete Door";
			}
			else
			{
				mnuWindowDelete.Text = "Delete Window";
			}

			mnuWindow.Show(MousePosition);
		}

		/// <summary>
		/// Lets pending messages run before the list opens.
		/// </summary>
		private void cboUnitType_DropDown(object sender, EventArgs e)
		{
			Application.DoEvents();
		}

		private void cboUnitType_SelectedIndexChanged(object Sender, EventArgs e)
		{
			RefreshUnitList();
		}

		/// <summary>
		/// Ignored until load has set mInitialized. The grid's visibility and grid snapping both
		/// follow the checkbox, then the drawing is regenerated.
		/// </summary>
		private void chkShowGrid_CheckedChanged(object Sender, EventArgs e)
		{
			if (mInitialized == false)
			{
				return;
			}

			bool isShowing = chkShowGrid.Checked;
			modMain.Draw2D.WarnGridSize();

			// MoveGrid is enabled only while the grid is shown and Grid.TooSmall is false;
			// WarnGridSize is called first, before that flag is read.
			ButtonEnable("MoveGrid", isShowing & !modMain.Draw2D.Grid.TooSmall);

			// Enable/disable snap
			modMain.SnapMan.SnapGrid = isShowing;
			modMain.Draw2D.Grid.Visible = isShowing;
			modMain.Draw2D.Regen();
		}
	}
}
