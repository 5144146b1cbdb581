/*
 * Menu, toolbar, unit-list and backup/restore handlers for the main display form. Most handlers
 * act on the shared modMain.Selection, modMain.Draw2D and modMain.Room, and call Draw2D.Regen
 * after changing the plan. Units move from lstUnits to the drawing by drag and drop: MouseMove
 * starts a drag carrying the item's TListItem Tag, and the drop looks the unit up by RecNo in
 * currentList. Toolbar buttons are matched by their Tag string. A toggle button becomes the active
 * Draw2D command and un-pushes the others, while action buttons open dialogs, most of them skipped
 * when modMain.IsViewer() is true. Backup and restore copy the StorePath folder to or from a
 * folder named after StorePath's last name part.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.FileIO;
using LORDETRA.My;

namespace LORDETRA
{
	internal partial class frm_Display : Form
	{
		public delegate void DisableCallback(string msg);

		public delegate void LogMessageCallback(string message);

		public delegate void ShowMessageCallback(string msg, string title);

		private void mnuSelectionRotate_Click(object sender, EventArgs e)
		{
			using (frmRotate frmRotate = new frmRotate())
			{
				frmRotate.ShowDialog();
			}
		}

		private void mnuSelectionMirror_Click(object sender, EventArgs e)
		{
			modMain.Selection.Mirror();
		}

		private void mnuSelectionFlip_Click(object sender, EventArgs e)
		{
			modMain.Selection.Flip();
		}

		private void mnuSelectionDelete_Click(object sender, EventArgs e)
		{
			modMain.Draw2D.DeleteSelection();
		}

		private void mnuWallAddDoor_Click(object Sender, EventArgs e)
		{
			using (frm_AddD frm_AddD = new frm_AddD())
			{
				frm_AddD.ShowDialog();
			}
		}

		private void mnuWallAddTiles_Click(object Sender, EventArgs e)
		{
			using (frm_AddW frm_AddW = new frm_AddW())
			{
				frm_AddW frm_AddW2 = frm_AddW;
				// Add Tiles and Add Window share frm_AddW; only this path calls Init with true
				// before showing it.
				bool reg = true;
				frm_AddW2.Init(ref reg);
				frm_AddW.ShowDialog();
			}
		}

		private void mnuWallAddWindow_Click(object Sender, EventArgs e)
		{
			using (frm_AddW frm_AddW = new frm_AddW())
			{
				frm_AddW.ShowDialog();
			}
		}

		private void mnuWallDeleteDoors_Click(object Sender, EventArgs e)
		{
			// Only an OK answer removes the doors and regenerates the drawing; Cancel leaves the
			// wall and the drawing unchanged.
			if (Interaction.MsgBox("All doors in this wall will be deleted", MsgBoxStyle.OkCancel | MsgBoxStyle.Critical | MsgBoxStyle.Question, "Delete Doors") == MsgBoxResult.Ok)
			{
				modMain.Selection.Wall.RemoveDoors();
				modMain.Draw2D.Regen();
			}
		}

		private void mnuWallDeleteTiles_Click(object Sender, EventArgs e)
		{
			if (Interaction.MsgBox("All tiling on this wall will be deleted", MsgBoxStyle.OkCancel | MsgBoxStyle.Critical | MsgBoxStyle.Question, "Delete Tiling") == MsgBoxResult.Ok)
			{
				modMain.Selection.Wall.RemoveTiles();
				modMain.Draw2D.Regen();
			}
		}

		private void mnuWallDeleteWindows_Click(object Sender, EventArgs e)
		{
			if (Interaction.MsgBox("All windows in this wall will be deleted", MsgBoxStyle.OkCancel | MsgBoxStyle.Critical | MsgBoxStyle.Question, "Delete Windows") == MsgBoxResult.Ok)
			{
				modMain.Selection.Wall.RemoveWindows();
				modMain.Draw2D.Regen();
			}
		}

		private void mnuWindowDelete_Click(object Sender, EventArgs e)
		{
			modMain.Draw2D.DeleteSelection();
		}

		private void mnuLightDelete_Click(object Sender, EventArgs e)
		{
			modMain.Draw2D.DeleteSelection();
		}

		private void mnuWindowProperties_Click(object Sender, EventArgs e)
		{
			// The Properties entry reopens the dialog that matches the selected wall item:
			// frm_AddW for a CWindow, frm_AddD for any other item.
			if (modMain.Selection.WallItem is CWindow)
			{
				using (frm_AddW frm_AddW = new frm_AddW())
				{
					frm_AddW.ShowDialog();
				}
			}
			else
			{
				using (frm_AddD frm_AddD = new frm_AddD())
				{
					frm_AddD.ShowDialog();
				}
			}
		}

		private void mnuLightProperties_Click(object Sender, EventArgs e)
		{
			// The unit is passed by ref so GetUnitProperties can return edited values. The item is
			// changed and the drawing regenerated only when that call returns true.
			CItem selItem = modMain.Selection.CurrentItem;
			TUnit unit = selItem.U;
			MoveFocus();
			if (GetUnitProperties(ref unit))
			{
				selItem.Change(unit);
				modMain.Draw2D.Regen();
			}
		}

		private void lstUnits_MouseDown(object sender, MouseEventArgs e)
		{
			// Read by lstUnits_MouseMove to decide whether a move with the button held should
			// begin a drag.
			lstUnitsMouseIsDown = true;
		}

		private void lstUnits_MouseUp(object sender, MouseEventArgs e)
		{
			lstUnitsMouseIsDown = false;
		}

		private void lstUnits_MouseMove(object sender, MouseEventArgs e)
		{
			string text = "";
			ListViewItem itemAt = lstUnits.GetItemAt(e.X, e.Y);
			if (itemAt == null)
			{
				lblDescription.Text = "Place your cursor over a unit in the list above to view its description";
				return;
			}
			int index = itemAt.Index;
			// When an item has no Tag, this default TListItem is used in place of casting null.
			modMain.TListItem tListItem = default(modMain.TListItem);
			if (index >= 0)
			{
				object tag = lstUnits.Items[index].Tag;
				modMain.TListItem tListItem2;
				if (tag == null)
				{
					tListItem2 = tListItem;
				}
				else
				{
					tListItem2 = (modMain.TListItem)tag;
				}
				modMain.TListItem tListItem3 = tListItem2;
				text = tListItem3.Description;
			}
			// The tooltip is touched only when the description differs from what it already shows,
			// so hovering over one item does not keep resetting it.
			string toolTip = ToolTip1.GetToolTip(lstUnits);
			if (Operators.CompareString(text, toolTip, false) != 0)
			{
				if (Operators.CompareString(toolTip, "", false) != 0 & Operators.CompareString(text, "", false) != 0)
				{
					ToolTip1.SetToolTip(lstUnits, "");
				}
				ToolTip1.SetToolTip(lstUnits, text);
			}
			lblDescription.Text = text;
			lblDescription.Refresh();
			// A drag starts only while the button is held and an item is selected. DoDragDrop
			// returns when the drag ends, and clearing the flag stops later moves from starting
			// another drag without a new press.
			if (lstUnitsMouseIsDown & lstUnits.SelectedItems.Count != 0)
			{
				lstUnits.DoDragDrop(lstUnits.SelectedItems[0].Tag, DragDropEffects.Copy);
				lstUnitsMouseIsDown = false;
			}
		}

		/// <summary>
		/// Reads the dragged TListItem by its type and resolves the unit through currentList by
		/// RecNo. If the data is not of that type, the default item's RecNo is used for the lookup.
		/// </summary>
		private void unitListDrop(object Sender, DragEventArgs e)
		{
			modMain.TListItem tListItem = default(modMain.TListItem);
			object data = e.Data.GetData(tListItem.GetType());
			modMain.TListItem tListItem2;
			if (data == null)
			{
				tListItem2 = tListItem;
			}
			else
			{
				tListItem2 = (modMain.TListItem)data;
			}
			modMain.TListItem tListItem3 = tListItem2;
			TUnit unit = currentList.GetUnit(tListItem3.RecNo, false);
			modMain.Draw2D.AddUnit(unit);
		}

		/// <summary>
		/// Every drag over the target is given the Copy effect, matching the effect offered by
		/// DoDragDrop in lstUnits_MouseMove.
		/// </summary>
		private void unitListDrag(object Sender, DragEventArgs e)
		{
			modMain.TListItem tListItem = default(modMain.TListItem);
			object data = e.Data.GetData(tListItem.GetType());
			modMain.TListItem tListItem2;
			if (data == null)
			{
				tListItem2 = tListItem;
			}
			else
			{
				tListItem2 = (modMain.TListItem)data;
			}
			modMain.TListItem tListItem3 = tListItem2;
			e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Shows the mnuAdd context menu at the cursor, captioning its add item with the first
		/// selected unit's description, for example "Add " plus "Base Unit".
		/// </summary>
		private void lstUnits_MouseClick(object Sender, MouseEventArgs e)
		{
			if (lstUnits.SelectedItems.Count != 0)
			{
				ToolStripMenuItem toolStripMenuItem = mnuAddUnit;
				string text = "Add ";
				object tag = lstUnits.SelectedItems[0].Tag;
				modMain.TListItem tListItem = default(modMain.TListItem);
				modMain.TListItem tListItem2;
				if (tag == null)
				{
					tListItem2 = tListItem;
				}
				else
				{
					tListItem2 = (modMain.TListItem)tag;
				}
				modMain.TListItem tListItem3 = tListItem2;
				toolStripMenuItem.Text = text + tListItem3.Description;
				mnuAdd.Show(Control.MousePosition);
			}
		}

		/// <summary>
		/// Clears ModelCache, then runs the customer and room dialogs on a fresh CRoom. The current
		/// room is replaced only if the room dialog reports OK, so a cancel discards the new room,
		/// although ModelCache has already been cleared.
		/// </summary>
		private void NewRoom()
		{
			ModelCache.Clear();
			CRoom cRoom = new CRoom();
			using (frmCustomer frmCustomer = new frmCustomer(cRoom))
			{
				frmCustomer.ShowDialog();
			}
			using (frm_Room frm_Room = new frm_Room(cRoom))
			{
				frm_Room.ShowDialog();
				if (frm_Room.OK)
				{
					msFilename = "";
					SetCaption();
					// Deleted items and the selection are cleared before the room is swapped, and
					// the view is zoomed to the new room afterwards.
					modMain.Selection.ClearDeleted();
					modMain.Draw2D.KillSelection();
					modMain.Room = null;
					modMain.Room = cRoom;
					modMain.Draw2D.ZoomAll();
					ResetControls();
					modMain.Def.Dirty = true;
				}
			}
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			// Restores the gray placeholder that txtSearch_GotFocus and txtSearch_LostFocus test
			// for, then rebuilds the full list.
			txtSearch.Text = "Quick Search";
			txtSearch.ForeColor = Color.Gray;
			RefreshUnitList();
		}

		/// <summary>
		/// Rebuilds lstUnits from the master lstItems, keeping items whose Text or Description
		/// contains the lower-cased search text. An empty box or the placeholder keeps every item.
		/// </summary>
		private void txtSearch_KeyPress(object sender, EventArgs e)
		{
			string searchText = txtSearch.Text.ToLower();
			// Skips the rebuild when no filter applies and every item is already shown.
			if (lstUnits.Items.Count == lstItems.Count && (searchText.Equals("") | searchText.Equals("quick search")))
			{
				return;
			}
			lstUnits.BeginUpdate();
			lstUnits.Items.Clear();
			string text = "";
			ListViewGroup listViewGroup = null;
			List<ListViewItem>.Enumerator enumerator = lstItems.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ListViewItem current = enumerator.Current;
					modMain.TListItem tListItem = default(modMain.TListItem);
					object tag = current.Tag;
					modMain.TListItem tListItem2;
					if (tag == null)
					{
						tListItem2 = tListItem;
					}
					else
					{
						tListItem2 = (modMain.TListItem)tag;
					}
					modMain.TListItem tListItem3 = tListItem2;
					if (tListItem3.Text.ToLower().Contains(searchText) | tListItem3.Description.ToLower().Contains(searchText) | searchText.Equals("") | searchText.Equals("quick search"))
					{
						// A new group is created whenever an item's group name differs from the
						// previous kept item's. lstItems must therefore be ordered by group:
						// groups A, A, B, A give three groups. Items before the first non-empty
						// group name get no group.
						if (!text.Equals(tListItem3.Group))
						{
							listViewGroup = new ListViewGroup(tListItem3.Group);
							text = tListItem3.Group;
							lstUnits.Groups.Add(listViewGroup);
						}
						ListViewItem listViewItem = lstUnits.Items.Add(current);
						listViewItem.Group = listViewGroup;
					}
				}
			}
			finally
			{
				((IDisposable)enumerator).Dispose();
			}
			lstUnits.EndUpdate();
		}

		private void txtSearch_GotFocus(object sender, EventArgs e)
		{
			// The comparison is exact and case-sensitive, so only the untouched placeholder is
			// cleared on focus.
			if (Operators.CompareString(txtSearch.Text, "Quick Search", false) == 0)
			{
				txtSearch.Text = "";
				txtSearch.ForeColor = Color.Black;
			}
		}

		private void txtSearch_LostFocus(object sender, EventArgs e)
		{
			if (Operators.CompareString(txtSearch.Text, "", false) == 0)
			{
				txtSearch.Text = "Quick Search";
				txtSearch.ForeColor = Color.Gray;
			}
		}

		/// <summary>
		/// Takes the command line up to the first "/" switch, trims it, and strips one leading and
		/// one trailing double quote. For example, "\"my plan.kit\" /v" becomes "my plan.kit".
		/// InStr is 1-based, so num - 1 is the number of characters before the slash.
		/// </summary>
		private void GetCommandLine(ref string Filename)
		{
			string text = Interaction.Command();
			int num = Strings.InStr(text, "/");
			if (num > 0)
			{
				Filename = Strings.Trim(Strings.Left(text, num - 1));
			}
			else
			{
				Filename = Strings.Trim(text);
			}
			if (Operators.CompareString(Strings.Left(Filename, 1), "\"", false) == 0)
			{
				Filename = Strings.Right(Filename, Strings.Len(Filename) - 1);
			}
			if (Operators.CompareString(Strings.Right(Filename, 1), "\"", false) == 0)
			{
				Filename = Strings.Left(Filename, Strings.Len(Filename) - 1);
			}
		}

		private void scrB_Scroll(object Sender, ScrollEventArgs eventArgs)
		{
			// Thumb tracking and other scroll steps are ignored; the view scrolls once, when the
			// user finishes scrolling.
			switch (eventArgs.Type)
			{
			case ScrollEventType.ThumbTrack:
				break;
			case ScrollEventType.First:
				break;
			case ScrollEventType.Last:
				break;
			case ScrollEventType.EndScroll:
				modMain.Draw2D.ScrollH();
				break;
			}
		}

		private void scrR_Scroll(object Sender, ScrollEventArgs eventArgs)
		{
			switch (eventArgs.Type)
			{
			case ScrollEventType.ThumbTrack:
				break;
			case ScrollEventType.First:
				break;
			case ScrollEventType.Last:
				break;
			case ScrollEventType.EndScroll:
				modMain.Draw2D.ScrollV();
				break;
			}
		}

		/// <summary>
		/// Simulates a press of the first button whose Tag matches the key. A toggle button is
		/// pushed first so ButtonClick treats it as the active tool. An unknown key does nothing.
		/// </summary>
		public void ButtonDown(string ButtonKey)
		{
			IEnumerator enumerator = default(IEnumerator);
			try
			{
				enumerator = ToolBar1.Buttons.GetEnumerator();
				while (enumerator.MoveNext())
				{
					ToolBarButton toolBarButton = (ToolBarButton)enumerator.Current;
					if (Operators.CompareString(Conversions.ToString(toolBarButton.Tag), ButtonKey, false) == 0)
					{
						if (toolBarButton.Style == ToolBarButtonStyle.ToggleButton)
						{
							toolBarButton.Pushed = true;
						}
						ButtonClick(toolBarButton);
						break;
					}
				}
			}
			finally
			{
				if (enumerator is IDisposable)
				{
					(enumerator as IDisposable).Dispose();
				}
			}
		}

		/// <summary>
		/// Only the first button with a matching Tag is changed; an unknown key does nothing.
		/// </summary>
		public void ButtonEnable(string ButtonKey, bool Enabled)
		{
			IEnumerator enumerator = default(IEnumerator);
			try
			{
				enumerator = ToolBar1.Buttons.GetEnumerator();
				while (enumerator.MoveNext())
				{
					ToolBarButton toolBarButton = (ToolBarButton)enumerator.Current;
					if (Operators.CompareString(Conversions.ToString(toolBarButton.Tag), ButtonKey, false) == 0)
					{
						toolBarButton.Enabled = Enabled;
						break;
					}
				}
			}
			finally
			{
				if (enumerator is IDisposable)
				{
					(enumerator as IDisposable).Dispose();
				}
			}
		}

		private void ToolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// WinForms flips a toggle button's Pushed state before this event fires. A click on
			// the already-active tool therefore leaves it unpushed, so it is pushed back and no
			// command re-runs, and the active tool cannot be switched off this way.
			if (e.Button.Style == ToolBarButtonStyle.ToggleButton && !e.Button.Pushed)
			{
				e.Button.Pushed = true;
			}
			else
			{
				ButtonClick(e.Button);
			}
		}

		private void ButtonClick(ToolBarButton Button)
		{
			string command = Conversions.ToString(Button.Tag);
			string text = command;
			// These commands open dialogs or change the view, so focus is first moved off the unit
			// list.
			if (Operators.CompareString(text, "View3D", false) == 0 || Operators.CompareString(text, "Options", false) == 0 || Operators.CompareString(text, "Cost", false) == 0 || Operators.CompareString(text, "SizeGrid", false) == 0 || Operators.CompareString(text, "Align", false) == 0)
			{
				MoveFocus();
			}
			// Toggle buttons behave as a radio group: the clicked one becomes Draw2D's command and
			// every other pushed button is released.
			if (Button.Style == ToolBarButtonStyle.ToggleButton)
			{
				modMain.Draw2D.CommandName = command;
				IEnumerator enumerator = default(IEnumerator);
				try
				{
					enumerator = ToolBar1.Buttons.GetEnumerator();
					while (enumerator.MoveNext())
					{
						ToolBarButton toolBarButton = (ToolBarButton)enumerator.Current;
						if (toolBarButton != Button && toolBarButton.Pushed)
						{
							toolBarButton.Pushed = false;
						}
					}
				}
				finally
				{
					if (enumerator is IDisposable)
					{
						(enumerator as IDisposable).Dispose();
					}
				}
				HelpText(command);
				if (!modMain.IsViewer())
				{
					// Grid moving and grid sizing exclude each other, and the Worktop tool forces
					// worktops to be shown and locks the checkbox until another tool is chosen.
					if (Operators.CompareString(command, "MoveGrid", false) == 0)
					{
						ButtonEnable("SizeGrid", false);
						chkShowGrid.Enabled = false;
					}
					else
					{
						ButtonEnable("SizeGrid", true);
						chkShowGrid.Enabled = true;
					}
					if (Operators.CompareString(command, "Worktop", false) == 0)
					{
						chkShowWorktops.Checked = true;
						chkShowWorktops.Enabled = false;
					}
					else
					{
						chkShowWorktops.Enabled = true;
					}
				}
			}
			// A second dispatch runs the action commands. Toggle commands such as MoveGrid match
			// no branch here. ZoomAll, ViewPlanner and View3D also run in viewer mode, and Open
			// downloads instead of opening a file when in viewer mode.
			string text2 = command;
			if (Operators.CompareString(text2, "New", false) == 0)
			{
				if (!modMain.IsViewer())
				{
					mnuFileNew_Click(null, null);
				}
			}
			else if (Operators.CompareString(text2, "Save", false) == 0)
			{
				if (!modMain.IsViewer())
				{
					mnuFileSave_Click(null, null);
				}
			}
			else if (Operators.CompareString(text2, "Cost", false) == 0)
			{
				if (!modMain.IsViewer())
				{
					modMain.Room.ShowSchedule();
				}
			}
			else if (Operators.CompareString(text2, "SizeGrid", false) == 0)
			{
				if (!modMain.IsViewer())
				{
					using (frmGrid frmGrid = new frmGrid())
					{
						frmGrid.ShowDialog();
					}
					// WarnGridSize runs after the grid dialog closes, whatever the dialog's
					// result.
					modMain.Draw2D.WarnGridSize();
				}
			}
			else if (Operators.CompareString(text2, "Help", false) == 0)
			{
				if (!modMain.IsViewer())
				{
					Help.ShowHelp(this, modMain.Def.HelpFile);
				}
			}
			else if (Operators.CompareString(text2, "Options", false) == 0)
			{
				if (!modMain.IsViewer())
				{
					using (frmOptions frmOptions = new frmOptions())
					{
						frmOptions.ShowDialog();
					}
				}
			}
			else if (Operators.CompareString(text2, "Open", false) == 0)
			{
				if (!modMain.IsViewer())
				{
					mnuFileOpen_Click(null, null);
				}
				else
				{
					DownloadCode(null, null);
				}
			}
			else if (Operators.CompareString(text2, "ZoomAll", false) == 0)
			{
				Cursor = Cursors.WaitCursor;
				modMain.Draw2D.ZoomAll();
				Cursor = Cursors.Default;
			}
			else if (Operators.CompareString(text2, "ViewPlanner", false) == 0)
			{
				// The planner opens only when HasPlanner is true. The splash is given the view
				// form by ref before both are shown modally, one after the other.
				if (!modMain.HasPlanner())
				{
					return;
				}
				modMain.deskmetrics.TrackEvent("Planner Launched", "");
				frm_PlannerSplash frm_PlannerSplash = new frm_PlannerSplash();
				frm_PlannerView frm_PlannerView = new frm_PlannerView();
				frm_PlannerSplash.init(ref frm_PlannerView);
				frm_PlannerSplash.ShowDialog();
				frm_PlannerView.ShowDialog();
			}
			else if (Operators.CompareString(text2, "View3D", false) == 0)
			{
				using (frm_option3D frm_option3D = new frm_option3D())
				{
					frm_option3D.ShowDialog();
					// The 3D display opens only if the options dialog reports OK.
					if (frm_option3D.OK)
					{
						using (frm_Display3D frm_Display3D = new frm_Display3D())
						{
							frm_Display3D.ShowDialog();
						}
					}
				}
			}
		}

		private void display_Paint(object sender, PaintEventArgs e)
		{
			// Draws the plan with anti-aliased smoothing; no parts list is collected here, so null
			// is passed.
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
			PartsList partsList = null;
			modMain.Draw2D.Draw(e.Graphics, false, true, true, ref partsList);
		}

		private void mnuFile_DropDownOpening(object sender, EventArgs e)
		{
			if (modMain.IsFull())
			{
				// Save Selection is updated only when modMain.IsFull() is true, and then only
				// enabled for more than one selected item. Merge needs a room with at least one
				// wall.
				mnuFileSaveSelection.Enabled = modMain.Selection.Count > 1;
			}
			mnuFileMerge.Enabled = modMain.Room.Walls.Count > 0;
		}

		private void mnuTools_DropDownOpening(object sender, EventArgs e)
		{
			// Export is only ever disabled here, never re-enabled.
			if (!modMain.IsFull())
			{
				mnuToolsExport.Enabled = false;
			}
		}

		private void mnuEdit_DropDownOpening(object sender, EventArgs e)
		{
			mnuEditUndelete.Enabled = modMain.Selection.CanUnDelete;
		}

		private void mnuFileBackup_Click(object sender, EventArgs e)
		{
			// DoEvents lets pending repaints finish before the wait cursor shows. The dialog
			// starts on a removable drive if one is ready.
			Application.DoEvents();
			Cursor = Cursors.WaitCursor;
			BrowseFolderDialog.SelectedPath = GetDriveName();
			BrowseFolderDialog.Description = "Select the Backup Folder location e.g. your USB memory stick. Please note VR cannot backup directly to a CD Drive.";
			BrowseFolderDialog.ShowNewFolderButton = true;
			DialogResult dialogResult = BrowseFolderDialog.ShowDialog();
			Cursor = Cursors.Default;
			if (dialogResult == DialogResult.Cancel)
			{
				return;
			}
			// The backup lands in a subfolder named after StorePath's last name part, unless the
			// picked folder already ends with it.
			string fileName = modFunctions.GetFileName(modMain.Def.StorePath);
			string text = BrowseFolderDialog.SelectedPath;
			// DriveInfo is built from the folder the user picked, without the appended folder
			// name.
			string pickedFolder = text;
			text = GetBackupFolderName(text, fileName);
			try
			{
				DriveInfo driveInfo = new DriveInfo(pickedFolder);
				if (driveInfo.DriveType == DriveType.CDRom)
				{
					throw new global::System.Exception("VR cannot backup directly to a CD Drive.");
				}
				if (!driveInfo.IsReady)
				{
					throw new DriveNotFoundException();
				}
				// With AllDialogs the copy shows progress and overwrite prompts. With DoNothing a
				// user cancel does not throw. Any other failure, including the CD and not-ready
				// checks above, is reported in a message box.
				MyProject.Computer.FileSystem.CopyDirectory(modMain.Def.StorePath, text, UIOption.AllDialogs, UICancelOption.DoNothing);
			}
			catch (global::System.Exception ex)
			{
				ProjectData.SetProjectError(ex);
				global::System.Exception ex2 = ex;
				Interaction.MsgBox(ex2.Message, MsgBoxStyle.Critical);
				ProjectData.ClearProjectError();
			}
		}

		private void mnuFileRestore_Click(object sender, EventArgs e)
		{
			string fileName = modFunctions.GetFileName(modMain.Def.StorePath);
			string text = string.Format("Locate the {0} Folder to Restore from e.g. your USB memory stick.", fileName);
			Application.DoEvents();
			Cursor = Cursors.WaitCursor;
			BrowseFolderDialog.SelectedPath = GetDriveName();
			BrowseFolderDialog.Description = text;
			BrowseFolderDialog.ShowNewFolderButton = false;
			DialogResult dialogResult = BrowseFolderDialog.ShowDialog();
			Cursor = Cursors.Default;
			if (dialogResult == DialogResult.Cancel)
			{
				return;
			}
			string folderName = BrowseFolderDialog.SelectedPath;
			// The chosen folder gets the app folder name appended, as in backup, so either the
			// parent or the backup folder itself can be picked.
			folderName = GetBackupFolderName(folderName, fileName);
			try
			{
				MyProject.Computer.FileSystem.CopyDirectory(folderName, modMain.Def.StorePath, UIOption.AllDialogs, UICancelOption.DoNothing);
			}
			catch (global::System.Exception ex)
			{
				ProjectData.SetProjectError(ex);
				global::System.Exception ex2 = ex;
				Interaction.MsgBox(ex2.Message, MsgBoxStyle.Exclamation);
				ProjectData.ClearProjectError();
			}
			// The unit, light and extras lists are rebuilt from StorePath even when the copy
			// fails. RefreshUnitList runs after the unit and light lists are replaced.
			modMain.UnitList = new CUnitList("Units");
			modMain.LightList = new CUnitList("Lights");
			RefreshUnitList();
			modMain.XList = new CExtrasList();
		}

		/// <summary>
		/// Appends AppTitle unless the path already ends with it, adding a backslash if needed. For
		/// example, with "Data", "E:\" becomes "E:\Data", "E:\Backups" becomes "E:\Backups\Data",
		/// and "E:\Data" is returned unchanged.
		/// </summary>
		private string GetBackupFolderName(string FolderName, string AppTitle)
		{
			if (!FolderName.EndsWith(AppTitle))
			{
				if (!FolderName.EndsWith("\\"))
				{
					FolderName += "\\";
				}
				FolderName += AppTitle;
			}
			return FolderName;
		}

		/// <summary>
		/// Returns the first ready removable drive. Otherwise it returns the first ready drive, or
		/// "" if none is ready. With C: fixed, D: a CD drive without a disc and E: removable, it
		/// returns "E:\".
		/// </summary>
		private string GetDriveName()
		{
			DriveInfo[] drives = DriveInfo.GetDrives();
			string text = "";
			DriveInfo[] array = drives;
			for (int i = 0; i < array.Length; i = checked(i + 1))
			{
				DriveInfo driveInfo = array[i];
				if (driveInfo.IsReady)
				{
					if (Operators.CompareString(text, "", false) == 0)
					{
						text = driveInfo.Name;
					}
					if (driveInfo.DriveType == DriveType.Removable)
					{
						return driveInfo.Name;
					}
				}
			}
			return text;
		}

		private void MoveFocus()
		{
			// Focus moves only from a focused unit list outside viewer mode. DoEvents lets the
			// focus change take effect before the caller opens a dialog.
			if (!modMain.IsViewer() && lstUnits.Focused && display.CanFocus)
			{
				display.Focus();
				Application.DoEvents();
			}
		}
	}
}
