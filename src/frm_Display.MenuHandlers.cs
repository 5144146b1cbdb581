/*
 * Handles the main display form's checkbox, mode, mouse and menu events by turning each into calls
 * on the shared modMain objects (Room, Def, Selection, Draw2D), and most edits end with a
 * Draw2D.Regen() redraw. The two mode radios point currentList at either the unit or the light
 * catalogue, and that list then fills the type combo and the unit list; lstItems keeps a copy of
 * the list rows for quick search. File commands pass through FileSave, DialogFileSave and
 * DialogFileOpen, which keep msFilename and Def.FileDirectory in step and first offer to save a
 * modified design. The item handlers read modMain.Selection.CurrentItem and use it without a null
 * check, so they need an item to be selected. LogMessage, Disable and ShowMessage use Invoke to
 * run on the UI thread when they are called from another thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA
{
    internal partial class frm_Display : Form
    {

        private void chkShowWorktops_CheckedChanged(object Sender, EventArgs e)
        {
            // Ignored until mInitialized is set, so check-state changes made while the form is
            // being set up neither write to the room nor trigger a redraw; the other option
            // handlers below use the same guard.
            if (!mInitialized)
                return;
            modMain.Room.ShowWorktops = chkShowWorktops.Checked;

            // Hiding worktops also clears them from the selection, so no hidden worktop stays
            // selected for a later delete or edit.
            if (!modMain.Room.ShowWorktops)
                modMain.Selection.ClearSelectedWorktops();

            modMain.Draw2D.Regen();
        }

        private void chkShowDims_CheckedChanged(object sender, EventArgs e)
        {
            if (!mInitialized)
                return;

            // The dimension flag is stored on Def rather than on the room.
            modMain.Def.ShowDims = chkShowDims.Checked;
            modMain.Draw2D.Regen();
        }


        private void chkShowLights_CheckedChanged(object Sender, EventArgs e)
        {
            if (!mInitialized)
                return;

            modMain.Room.ShowLights = chkShowLights.Checked;
            modMain.Draw2D.Regen();
        }


        private void rboNormalMode_CheckedChanged(object Sender, EventArgs e)
        {
            if (!mInitialized)
                return;

            // CheckedChanged fires for the radio being cleared as well as the one being set, so
            // the work runs only on the button that became checked.
            if (rboNormalMode.Checked)
            {
                // Normal mode turns back on the light, worktop, cornice and align controls that
                // light mode turns off, and returns the tool to Select.
                modMain.Draw2D.EditMode = drawClass2D.EditModeType.Normal;
                chkShowLights.Enabled = true;
                Worktop.Enabled = true;
                Cornice.Enabled = true;
                Align.Enabled = true;
                ButtonDown("Select");
                modMain.Draw2D.Regen();
                // The order matters here: currentList must be swapped before the type list is
                // rebuilt, and the type combo set to index 0 before RefreshUnitList reads
                // SelectedIndex.
                currentList = modMain.UnitList;
                RefreshUnitTypeList();
                cboUnitType.SelectedIndex = 0;
                RefreshUnitList();
            }
        }


        private void rboLightMode_CheckedChanged(object Sender, EventArgs e)
        {
            if (!mInitialized)
                return;

            if (rboLightMode.Checked)
            {
                // Mirror of normal mode: the controls that don't apply to lights are disabled and
                // the light catalogue becomes the current list.
                modMain.Draw2D.EditMode = drawClass2D.EditModeType.Lights;
                chkShowLights.Enabled = false;
                Worktop.Enabled = false;
                Cornice.Enabled = false;
                Align.Enabled = false;
                ButtonDown("Select");
                modMain.Draw2D.Regen();
                // Same order as in normal mode: list first, then types, then index 0, then units.
                currentList = modMain.LightList;
                RefreshUnitTypeList();
                cboUnitType.SelectedIndex = 0;
                RefreshUnitList();
            }
        }


        private void RefreshUnitTypeList()
        {
            // Fills cboUnitType from whichever catalogue currentList points at, so callers must
            // set currentList first.
            currentList.BuildUnitTypeList(cboUnitType);
        }


        private void RefreshUnitList()
        {
            // Resets the search box to its grey placeholder text, so quick search starts again
            // from the full list after every rebuild.
            txtSearch.Text = "Quick Search";
            txtSearch.ForeColor = System.Drawing.Color.Gray;

            // Rebuilds lstUnits for the type chosen in cboUnitType, taking the item images from
            // ilUnits.
            currentList.BuildUnitList(lstUnits, cboUnitType.SelectedIndex, ilUnits, false);
            // keep a copy of the list items for the quick search feature

            lstItems.Clear();
            // lstItems is cleared first, so repeated refreshes never pile up duplicate rows in the
            // search copy.
            foreach (ListViewItem lstItem in lstUnits.Items)
                lstItems.Add(lstItem);
        }


        private void display_MouseDown(object sender, MouseEventArgs e)
        {
            // Mouse events on the drawing surface are forwarded to Draw2D together with the
            // current modifier keys, so the drawing class decides what each gesture does.
            modMain.Draw2D.MouseDown(e.Button, ModifierKeys, e.X, e.Y);
        }

        private void display_MouseMove(object Sender, MouseEventArgs e)
        {
            modMain.Draw2D.MouseMove(e.Button, ModifierKeys, e.X, e.Y);
        }

        private void display_MouseUp(object Sender, MouseEventArgs e)
        {
            modMain.Draw2D.MouseUp(e.Button, ModifierKeys, e.X, e.Y);
        }

        private void SetupDebugTools()
        {
            // Sends Console output into txtConsole, so anything written with Console.Write shows
            // up in the debug pane.
            TextWriter _writer = new TextBoxStreamWriter(txtConsole);
            Console.SetOut(_writer);

            // Adds three commands to the debug menu at run time, with a separator after the first,
            // then reveals the console by expanding the split container's second panel.
            var debugTool = new ToolStripMenuItem();
            debugTool.Text = "Execute Command";
            mnuDebug.DropDownItems.Add(debugTool);
            debugTool.Click += mnuDebugExecute_Click;

            mnuDebug.DropDownItems.Add(new ToolStripSeparator());

            var debugFileVersInfo = new ToolStripMenuItem();
            debugFileVersInfo.Text = "File Version";
            mnuDebug.DropDownItems.Add(debugFileVersInfo);
            debugFileVersInfo.Click += mnuDebugFileVersion_Click;

            var debugAppInfo = new ToolStripMenuItem();
            debugAppInfo.Text = "Software Info";
            mnuDebug.DropDownItems.Add(debugAppInfo);
            debugAppInfo.Click += mnuDebugSoftwareInfo_Click;

            txtConsole.Visible = true;
            contentSplit.Panel2Collapsed = false;
        }
        private void txtConsole_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the console empties it.
            txtConsole.Clear();
        }

        private void mnuDebugExecute_Click(object sender, EventArgs e)
        {
            string cmd = "";

            // cmd starts empty and is filled through the ref argument; the command is processed
            // only when the dialog returns OK.
            if (InputBox.GetValue("Execute Command", "Please enter command to execute:", ref cmd) == System.Windows.Forms.DialogResult.OK)
            {

                LogMessage("Executed command... " + cmd);
                var sCmd = cmd.ToLower();

                {
                    LogMessage("ERROR: Unknown command");
                }

            }

        }
        private void mnuDebugFileVersion_Click(object sender, EventArgs e)
        {

            // format most recent file version information

            string str = "";
            // Builds a multi-line summary from the version values modMain holds for the loaded
            // file; the application version is shown as major.minor, so values 3 and 2 print as
            // v3.2.
            str = str + "Stored using File Version " + modMain.FileFormatVersion.ToString() + Constants.vbCrLf;
            str = str + "Produced using " + My.MyProject.Application.Info.Title + " v" + modMain.FileAppVersion.ToString() + "." + modMain.FileAppMinorVersion.ToString() + Constants.vbCrLf;
            str = str + "File Modified: " + modMain.Def.Dirty.ToString() + Constants.vbCrLf;
            // A non-null ArchiveAssets marks the loaded design as an archive; otherwise it is
            // reported as a project.
            if ((modMain.ArchiveAssets != null))
                str = str + "File Type: Archive";
            else
                str = str + "File Type: Project";


            MessageBox.Show(str, "File Version", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private void mnuDebugSoftwareInfo_Click(object sender, EventArgs e)
        {

            // format software information

            string str = "";
            str = str + "Application Path: " + modFunctions.AppPath() + Constants.vbCrLf;
            // Help, settings and file-directory paths are listed only when IsViewer() is false;
            // the extensions are always shown.
            if ((modMain.IsViewer() == false))
            {
                str = str + "Help Location: " + modMain.Def.HelpFile + Constants.vbCrLf;
                str = str + "Settings Path: " + modMain.Def.StorePath + Constants.vbCrLf;
                str = str + "File Directory: " + modMain.Def.FileDirectory + Constants.vbCrLf;
            }
            str = str + "File Extension: " + modMain.Def.FileExt + Constants.vbCrLf;
            str = str + "Export Extension: " + modMain.Def.ExportExt;

            MessageBox.Show(str, "Software Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        private void frm_Display_FormClosing(object Sender, FormClosingEventArgs e)
        {
            // The save prompt appears only in the full edition and only when the design is
            // modified; a Cancel answer keeps the form open.
            if (modMain.IsFull())
            {
                if (modMain.Def.Dirty)
                {
                    MsgBoxResult result = WarningMsg();
                    if (result == MsgBoxResult.Cancel)
                        e.Cancel = true;

                    if (result == MsgBoxResult.Yes)
                    {
                        // FileSave falls back to the Save As dialog when msFilename is empty, and
                        // the user can cancel that dialog.
                        FileSave();
                        // A design still marked modified after the save, named or not, also
                        // cancels closing.
                        if (string.IsNullOrEmpty(msFilename) || modMain.Def.Dirty)
                            e.Cancel = true;
                    }
                }
            }
        }


        /// <summary>
        /// Writes one line to the debug console. From another thread it calls itself again on the
        /// UI thread through Invoke and waits for it; any exception from that call is only printed
        /// to the debug output.
        /// </summary>
        internal void LogMessage(string message)
        {
            // Check whether this control was created on a different 
            // thread and if so, using the delegate. 
            if (this.txtConsole.InvokeRequired)
            {
                try
                {
                    LogMessageCallback d = new LogMessageCallback(LogMessage);
                    this.Invoke(d, new object[] { message });
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.Print(ex.Message);
                }
            }
            else
            {
                
                // Text is appended only while DebugMode is on; otherwise the call does nothing.
                if (modMain.DebugMode)
                {
                    try
                    {
                        this.txtConsole.AppendText(message + "\r\n");
                        // Refresh and DoEvents make the new line paint at once, so messages show
                        // up even while a long task holds the UI thread.
                        txtConsole.Refresh();
                                                Application.DoEvents();
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Debug.Print(ex.Message);
                        var dummy = ex;

                    }
                }

            }
        }

        /// <summary>
        /// Runs on the UI thread like LogMessage, then hides the form, shows msg in a blocking
        /// warning box, and exits the application once the box is closed.
        /// </summary>
        internal void Disable(string msg)
        {
            // Check whether this control was created on a different 
            // thread and if so, using the delegate. 
            if (this.InvokeRequired)
            {
                DisableCallback d = new DisableCallback(Disable);
                this.Invoke(d, new object[] { msg });
            }
            else
            {
                this.Visible = false;
                ShowMessage(msg, "License Error");
                Application.Exit();
            }
        }


        /// <summary>
        /// Shows a warning box on the UI thread, passing both the message and the title along when
        /// it is called from another thread.
        /// </summary>
        internal void ShowMessage(string msg, string title = "License Error")
        {
            // Check whether this control was created on a different 
            // thread and if so, using the delegate. 
            if (this.InvokeRequired)
            {
                ShowMessageCallback d = new ShowMessageCallback(ShowMessage);
                this.Invoke(d, new object[] { msg, title });
            }
            else
            {
                MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Asks whether to save the modified design. Callers treat Cancel as stop and Yes as save
        /// first, and go on without saving for any other answer.
        /// </summary>
        private MsgBoxResult WarningMsg()
        {
            string str = "The design has been modified." + Constants.vbCrLf + "Do you want to save the changes?";
            return Interaction.MsgBox(str, MsgBoxStyle.OkCancel | MsgBoxStyle.AbortRetryIgnore | MsgBoxStyle.Critical | MsgBoxStyle.Question, null);
        }

        private void SetListMode(bool old)
        {
            // Does nothing in the viewer. Otherwise old chooses a white details list with full-row
            // selection and one column, sized by the -2 width that WinForms uses to fit the
            // header; false switches to large-icon view with the ilUnits images.
            if ((modMain.IsViewer() == false))
            {
                if (old)
                {
                    lstUnits.BackColor = System.Drawing.Color.White;
                    lstUnits.SmallImageList = null;
                    lstUnits.FullRowSelect = true;
                    lstUnits.View = View.Details;
                    lstUnits.Columns.Add("Item Column", -2, HorizontalAlignment.Left);
                }
                else
                {
                    lstUnits.BackColor = System.Drawing.SystemColors.ButtonFace;
                    lstUnits.SmallImageList = this.ilUnits;
                    lstUnits.FullRowSelect = false;
                    lstUnits.View = View.LargeIcon;
                }
            }
        }

        private void contentSplit_SplitterMoved(object Sender, SplitterEventArgs e)
        {

            // Moving the splitter reuses the resize handler, so the layout is worked out the same
            // way as when the form is resized.
            contentSplit_Resize(RuntimeHelpers.GetObjectValue(Sender), e);
        }

        private void frm_Display_FormClosed(object Sender, FormClosedEventArgs eventArgs)
        {
            // Lets Draw2D clean up once the form has closed.
            modMain.Draw2D.CleanUp();
        }


        private void mnuAddCustom_Click(object Sender, EventArgs e)
        {
            // Nothing happens without a selected catalogue row.
            if (lstUnits.SelectedIndices.Count == 0)
                return;

            ButtonDown("Select");
            // Unlike a plain add, the user edits the catalogue unit in frmProperties first, and
            // the unit is added only if the dialog is confirmed.
            MoveFocus();

            object tag = lstUnits.SelectedItems[0].Tag;
            // A row without a Tag gives a default TListItem, so RecNo falls back to 0 and that
            // record is looked up.
            modMain.TListItem LI = tag == null ? default(modMain.TListItem) : (modMain.TListItem)tag;
            int n = LI.RecNo;

            TUnit U = currentList.GetUnit(n);
            using (frmProperties f = new frmProperties())
            {
                int def = 0;
                // Init takes the unit by reference; the edited unit is read back from f.U, not
                // from U.
                f.Init(ref U, ref def);

                f.ShowDialog();
                if (f.OK)
                {
                    modMain.Draw2D.AddUnit(f.U);
                    HelpText("Add");
                }
            }
        }


        private void mnuAddUnit_Click(object Sender, EventArgs e)
        {
            if (lstUnits.SelectedIndices.Count == 0)
                return;

            ButtonDown("Select");

            // Same lookup as the custom add, but the catalogue unit goes to Draw2D as it stands,
            // with no properties dialog.
            HelpText("Add");
            object tag = lstUnits.SelectedItems[0].Tag;
            modMain.TListItem LI = tag == null ? default(modMain.TListItem) : (modMain.TListItem)tag;
            int n = LI.RecNo;

            TUnit U = currentList.GetUnit(n);
            modMain.Draw2D.AddUnit(U);
        }

        private void mnuCorniceDelete_Click(object Sender, EventArgs e)
        {
            // The cornice, surface and unit delete entries all share Draw2D.DeleteSelection.
            modMain.Draw2D.DeleteSelection();
        }


        private void mnuCorniceFlip_Click(object Sender, EventArgs e)
        {
            // Reverses the selected item and redraws; this relies on a cornice being the current
            // selection.
            modMain.Selection.CurrentItem.Reverse();
            modMain.Draw2D.Regen();
        }


        private void mnuCorniceHeight_Click(object Sender, EventArgs e)
        {
            CItem item = modMain.Selection.CurrentItem;
            using (frmInput FI = new frmInput())
            {

                string argstr = "Cornice datum";
                string argstr1 = "Height above standard";

                // hard coded values Note!! must match min and max of input2
                FI.Init(ref argstr, ref argstr1, item.Datum, -1000, 1000, -36, 36);

                FI.ShowDialog();
                // The datum is changed only when the dialog is confirmed and the value differs.
                // The dimension is narrowed to short, and the item is passed to Room.SortDatum
                // before the redraw.
                if (FI.OK && FI.Dimension != item.Datum)
                {
                    item.Datum = (short)FI.Dimension;
                    modMain.Room.SortDatum(item);
                    modMain.Draw2D.Regen();
                }
            }

        }


        private void mnuEditDeleteBUnits_Click(object Sender, EventArgs e)
        {
            // Each bulk delete asks for confirmation and calls Room.RemoveAll with its category
            // key only on OK; any other answer leaves the room untouched.
            var dialogRes = Interaction.MsgBox(My.Resources.Resources.str1182, MsgBoxStyle.OkCancel | MsgBoxStyle.Critical | MsgBoxStyle.Question, My.Resources.Resources.str1183);
            if (dialogRes == MsgBoxResult.Ok)
            {
                modMain.Room.RemoveAll("BASE");
            }
        }

        private void mnuEditDeleteContents_Click(object Sender, EventArgs e)
        {
            var dialogRes = Interaction.MsgBox(My.Resources.Resources.str1190, MsgBoxStyle.OkCancel | MsgBoxStyle.Critical | MsgBoxStyle.Question, My.Resources.Resources.str1191);
            if (dialogRes == MsgBoxResult.Ok)
            {
                modMain.Room.RemoveAll("");
            }
        }

        private void mnuEditDeleteCornice_Click(object Sender, EventArgs e)
        {
            var dialogRes = Interaction.MsgBox(My.Resources.Resources.str1188, MsgBoxStyle.OkCancel | MsgBoxStyle.Critical | MsgBoxStyle.Question, My.Resources.Resources.str1189);
            if (dialogRes == MsgBoxResult.Ok)
            {
                modMain.Room.RemoveAll("CORNICE");
            }
        }

        private void mnuEditDeleteLights_Click(object Sender, EventArgs e)
        {
            // Unlike most of the other bulk deletes, this prompt and its title are literal
            // strings, not resource strings.
            var dialogRes = Interaction.MsgBox("All wall unit lighting will be deleted", MsgBoxStyle.OkCancel | MsgBoxStyle.Critical | MsgBoxStyle.Question, "Delete All Lights");
            if (dialogRes == MsgBoxResult.Ok)
            {
                modMain.Room.RemoveAll("LIGHT");
            }
        }

        private void mnuEditDeleteSuite_Click(object Sender, EventArgs e)
        {
            var dialogRes = Interaction.MsgBox("All bathroom suite items and accessories will be deleted", MsgBoxStyle.OkCancel | MsgBoxStyle.Critical | MsgBoxStyle.Question, "Delete All Suite");
            if (dialogRes == MsgBoxResult.Ok)
            {
                modMain.Room.RemoveAll("SUITE");
            }
        }

        private void mnuEditDeleteWorktops_Click(object Sender, EventArgs e)
        {
            var dialogRes = Interaction.MsgBox(My.Resources.Resources.str1186, MsgBoxStyle.OkCancel | MsgBoxStyle.Critical | MsgBoxStyle.Question, My.Resources.Resources.str1187);
            if (dialogRes == MsgBoxResult.Ok)
            {
                modMain.Room.RemoveAll("WORKTOP");
            }
        }

        private void mnuEditDeleteWUnits_Click(object Sender, EventArgs e)
        {
            var dialogRes = Interaction.MsgBox(My.Resources.Resources.str1184, MsgBoxStyle.OkCancel | MsgBoxStyle.Critical | MsgBoxStyle.Question, My.Resources.Resources.str1185);
            if (dialogRes == MsgBoxResult.Ok)
            {
                modMain.Room.RemoveAll("WALL");
            }
        }

        private void mnuEditUndelete_Click(object Sender, EventArgs e)
        {
            // Restores what the selection object last deleted.
            modMain.Selection.UnDelete();
        }

        private void mnuFileCustomer_Click(object Sender, EventArgs e)
        {
            using (frmCustomer F = new frmCustomer(modMain.Room))
            {
                F.ShowDialog();
                // The design is marked modified only when the customer dialog is confirmed.
                if (F.OK)
                    modMain.Def.Dirty = true;
            }
        }


        private void mnuFileNew_Click(object Sender, EventArgs e)
        {
            // In the full edition a modified design must be saved or discarded first; a Cancel
            // answer leaves the current room as it is.
            if (modMain.IsFull())
            {
                if (modMain.Def.Dirty)
                {
                    MsgBoxResult rc = WarningMsg();
                    if (rc == MsgBoxResult.Cancel)
                        return;
                    if (rc == MsgBoxResult.Yes)
                    {
                        FileSave();
                        // If the design is still modified after the save, for example because the
                        // Save As dialog was cancelled, no new room is started.
                        if (modMain.Def.Dirty)
                            return;
                    }
                }

                NewRoom();
            }
            else
            {
                // Other editions have no save step and simply ask for confirmation before starting
                // a new session.
                MsgBoxResult rc = Interaction.MsgBox("Are you sure you want to start a new session?", MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question, "New Room");
                if (rc == MsgBoxResult.Yes)
                {
                    NewRoom();
                }
            }

        }


        private void mnuFileSave_Click(object Sender, EventArgs e)
        {
            FileSave();
        }


        private void mnuFileSaveAs_Click(object Sender, EventArgs e)
        {
            // Save As always shows the dialog, filled in with the current file name.
            DialogFileSave(false);
        }


        private void mnuFileSaveSelection_Click(object sender, EventArgs e)
        {
            // Saves only the selection; msFilename and the caption stay the same.
            DialogFileSave(true);
        }

        private void mnuFileExport_Click(object Sender, EventArgs e)
        {
            frmCloudExport FC = new frmCloudExport();
            // Records a tracking event, then shows the export dialog modally.
            modMain.deskmetrics.TrackEvent("Export Clicked", "");
            FC.ShowDialog();

        }


        private void mnuFileOpen_Click(object Sender, EventArgs e)
        {
            // if currently in a demo or licensed version prompt for save
            if (modMain.IsFull() && modMain.Def.Dirty)
            {
                MsgBoxResult rc = WarningMsg();
                if (rc == MsgBoxResult.Cancel)
                    return;
                if (rc == MsgBoxResult.Yes)
                {
                    // As with New, a save that leaves the design modified stops the open.
                    FileSave();
                    if (modMain.Def.Dirty)
                        return;
                }
            }
            DialogFileOpen(false);
        }


        private void mnuFileMerge_Click(object sender, EventArgs e)
        {
            // Merging keeps the current design, so there is no save prompt; the tool returns to
            // Select first.
            ButtonDown("Select");
            DialogFileOpen(true);
        }


        private void FileSave()
        {
            // With no stored name this acts as Save As; otherwise it writes the whole design to
            // msFilename.
            if (string.IsNullOrEmpty(msFilename))
            {
                DialogFileSave(false);
            }
            else
            {
                modMain.SaveFile(msFilename, false);
            }
        }


        private void DialogFileSave(bool fSelection)
        {
            // Sets up the shared dialog from Def each time, so the filter, extension and folder
            // match the current settings.
            SaveFileDialog.Filter = modMain.Def.FileFilter;
            SaveFileDialog.DefaultExt = modMain.Def.FileExt;
            SaveFileDialog.InitialDirectory = modMain.Def.FileDirectory;
            if (fSelection)
            {
                // A selection save starts with a blank name, so the design's own file is not
                // offered as the target.
                SaveFileDialog.FileName = "";
                SaveFileDialog.Title = "Save Selection";
            }
            else
            {
                SaveFileDialog.FileName = msFilename;
            }

            if (SaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string path = SaveFileDialog.FileName;
                // The folder is remembered only after SaveFile succeeds. msFilename and the
                // caption change only for a full save, so a selection save leaves the design tied
                // to its current file.
                if (modMain.SaveFile(path, fSelection))
                {
                    modMain.Def.FileDirectory = modFunctions.GetPathName(path);
                    if (!fSelection)
                    {
                        msFilename = path;
                        SetCaption();
                    }
                }
            }
        }


        private void DialogFileOpen(bool fMerge)
        {
            // set the file filter. for the viewer only the export files are displayed

            if (fMerge)
                OpenFileDialog.Title = "Merge File";

            // The viewer sees only the export filter; other editions see the design file filter.
            if (modMain.IsViewer())
            {
                OpenFileDialog.Filter = modMain.Def.ExportFilter;
            }
            else
            {
                OpenFileDialog.Filter = modMain.Def.FileFilter;
            }

            OpenFileDialog.InitialDirectory = modMain.Def.FileDirectory;
            OpenFileDialog.FileName = "";

            if (OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                // ModelCache is cleared once a file is chosen, before it is loaded or merged.
                ModelCache.Clear();
                var path = OpenFileDialog.FileName;
                if (fMerge)
                {
                    // Merging is skipped in the viewer. A successful merge updates only the
                    // default folder, never msFilename.
                    if (!modMain.IsViewer())
                    {
                        if (modMain.MergeFile(path))
                        {
                            modMain.Def.FileDirectory = modFunctions.GetPathName(path);
                        }
                    }
                }
                else if (modMain.LoadFile(path))
                {
                    // After a successful load the controls are reset and the path becomes both
                    // msFilename and the default folder; a failed load leaves the name and folder
                    // as they were.
                    ResetControls();
                    msFilename = path;
                    modMain.Def.FileDirectory = modFunctions.GetPathName(path);
                    SetCaption();
                    UpdateClientBranding();
                }
            }
        }


        private void mnuHelpAbout_Click(object Sender, EventArgs e)
        {
            using (frmAbout f = new frmAbout())
            {
                f.ShowDialog();
            }
        }


        private void mnuHelpContents_Click(object Sender, EventArgs e)
        {
            // Opens Def.HelpFile with this form as the parent.
            Help.ShowHelp(this, modMain.Def.HelpFile);
        }


        private void mnuSurfaceDelete_Click(object Sender, EventArgs e)
        {
            modMain.Draw2D.DeleteSelection();
        }


        private void mnuSurfaceProperties_Click(object Sender, EventArgs e)
        {
            // Acts only when the selection is a worktop; for anything else the click does nothing.
            if (modMain.Selection.CurrentItem is CWorkTop)
            {
                CWorkTop W = (CWorkTop)modMain.Selection.CurrentItem;
                MoveFocus();

                using (frmWorktop wt = new frmWorktop(W))
                {
                    wt.ShowDialog();
                    if (wt.OK)
                    {
                        // Thickness and the defaults flag always come from the dialog, but the
                        // finish is copied only when defaults are off, so otherwise the worktop
                        // keeps its stored finish.
                        W.Thickness = wt.Thickness;
                        W.UseDefaults = wt.UseDefaults;
                        if (!W.UseDefaults)
                        {
                            W.Finish = wt.Finish;
                        }
                        modMain.Room.SortDatum(W);
                        modMain.Draw2D.Regen();
                    }
                }
            }

        }


        private void mnuSurfaceHeight_Click(object Sender, EventArgs e)
        {
            CItem item = modMain.Selection.CurrentItem;
            using (frmInput FI = new frmInput())
            {

                string argstr = My.Resources.Resources.str1192;
                string argstr1 = My.Resources.Resources.str1193;
                // Same confirm-and-changed flow as the cornice height, with a value range of 0 to
                // 5000.
                FI.Init(ref argstr, ref argstr1, item.Datum, 0, 5000, 0f, 180f);

                FI.ShowDialog();
                if (FI.OK && FI.Dimension != item.Datum)
                {
                    item.Datum = (short)FI.Dimension;
                    modMain.Room.SortDatum(item);
                    modMain.Draw2D.Regen();
                }
            }
        }


        private void mnuSurfaceRotate_Click(object Sender, EventArgs e)
        {
            // No result is read back from the rotate dialog here.
            using (frmRotate f = new frmRotate())
            {
                f.ShowDialog();
            }
        }


        private void mnuSurfaceFillet_Click(object sender, EventArgs e)
        {
            // Sets Fillet as the pending Draw2D command and shows its help text.
            modMain.Draw2D.CommandName = "Fillet";
            HelpText("Fillet");
        }


        private void mnuToolsCosts_Click(object Sender, EventArgs e)
        {
            // Passes the Cost key to ButtonDown, as the view entries below do with theirs.
            ButtonDown("Cost");
        }


        private void mnuToolsCustom_Click(object Sender, EventArgs e)
        {
            // Records a tracking event before opening the customise dialog.
            modMain.deskmetrics.TrackEvent("Customise Unit List Opened", "");
            using (frmCustom f = new frmCustom())
            {
                f.ShowDialog();
            }
            // The unit list is rebuilt once the dialog closes, whatever the result, so catalogue
            // changes show at once; this also resets the search box.
            RefreshUnitList();
        }


        private void mnuToolsExport_Click(object Sender, EventArgs e)
        {
            // Builds the schedule for the current file name, and the export dialog opens only if
            // the schedule has exportable items.
            CSchedule CS = modMain.Room.GetSchedule(msFilename);
            if (CS.CanExport)
            {
                using (frmExportSchedule f = new frmExportSchedule(modMain.Def))
                {
                    f.Init(CS);
                    f.ShowDialog();
                }
            }
            else
            {
                MessageBox.Show("There are no exportable items with the schedule", "Schedule Export", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        private void mnuToolsPrice_Click(object Sender, EventArgs e)
        {
            modMain.deskmetrics.TrackEvent("Price List Opened", "");
            using (frmCosts f = new frmCosts())
            {
                f.ShowDialog();
            }
        }


        private void mnuUnitAddLight_Click(object Sender, EventArgs e)
        {
            // Turns on the selected unit's downlight and redraws.
            modMain.Selection.CurrentItem.DownLight = true;
            modMain.Draw2D.Regen();
        }


        private void mnuUnitAddWorktop_Click(object Sender, EventArgs e)
        {
            // After the worktop flag is set, each CHobSink in the room is passed to
            // CheckDatumForItem before the redraw; removing a worktop does the same.
            modMain.Selection.CurrentItem.Worktop = true;
            foreach (var vitem in modMain.Room.Contents)
            {
                if (vitem is CHobSink)
                    modMain.Draw2D.CheckDatumForItem(vitem, 0, 0, false);
            }
            modMain.Draw2D.Regen();
        }


        private void mnuFileExit_Click(object Sender, EventArgs e)
        {
            // Close raises FormClosing, so the save prompt there also covers this exit.
            Close();
        }


        private void mnuView3D_Click(object Sender, EventArgs e)
        {
            ButtonDown("View3D");
        }


        private void mnuViewOptions_Click(object Sender, EventArgs e)
        {
            ButtonDown("Options");
        }


        private void mnuViewZoomAll_Click(object Sender, EventArgs e)
        {
            ButtonDown("ZoomAll");
        }


        private void mnuUnitDelete_Click(object Sender, EventArgs e)
        {
            modMain.Draw2D.DeleteSelection();
        }


        private void mnuUnitDeleteLight_Click(object Sender, EventArgs e)
        {
            modMain.Selection.CurrentItem.DownLight = false;
            modMain.Draw2D.Regen();
        }


        private void mnuUnitDeleteWorktop_Click(object Sender, EventArgs e)
        {
            // Mirror of adding a worktop: clears the flag, rechecks each CHobSink datum, then
            // redraws.
            modMain.Selection.CurrentItem.Worktop = false;
            foreach (var vitem in modMain.Room.Contents)
            {
                if (vitem is CHobSink)
                    modMain.Draw2D.CheckDatumForItem(vitem, 0, 0, false);
            }

            modMain.Draw2D.Regen();
        }


        private void mnuUnitHeight_Click(object Sender, EventArgs e)
        {
            CItem item = modMain.Selection.CurrentItem;
            using (frmInput FI = new frmInput())
            {

                // The non-short-circuit | evaluates both tests, and CompareString with false makes
                // the code match case-sensitive. Matching items use floor-distance bounds from 0
                // to 3000.
                if (Operators.CompareString(item.Code, "900 DH", false) == 0 | item.ChimneyHood)
                {
                    string argstr1 = "Item datum";
                    string argstr2 = "Distance from floor";
                    FI.Init(ref argstr1, ref argstr2, item.Datum, 0, 3000, 0, 120);
                }
                // USER WALL UNIT
                else if (item.WallUnit)
                {
                    // Wall units take an offset from the standard wall-unit height, bounded from
                    // -1000 to 1000.
                    string argstr5 = "Item Datum";
                    string argstr6 = "Height above standard wall units";
                    FI.Init(ref argstr5, ref argstr6, item.Datum, -1000, 1000, -36, 36);
                    // MODEL
                }
                else
                {
                    // IIf evaluates both branches and returns object, hence the conversion; min is
                    // -1000 for a CModel and 0 otherwise, with the same 3000 maximum.
                    int min = Conversions.ToInteger(Interaction.IIf(item is CModel, -1000, 0));
                    string argstr3 = "Item datum";
                    string argstr4 = "Distance from floor";
                    FI.Init(ref argstr3, ref argstr4, item.Datum, min, 3000, 0, 120);
                }

                FI.ShowDialog();
                // As with the other height entries, the datum changes only when the dialog is
                // confirmed and the value differs, followed by SortDatum and a redraw.
                if (FI.OK && FI.Dimension != item.Datum)
                {
                    item.Datum = (short)FI.Dimension;
                    modMain.Room.SortDatum(item);
                    modMain.Draw2D.Regen();
                }
            }
        }


        private void mnuUnitHinge_Click(object Sender, EventArgs e)
        {
            // Swaps the hinge side of the selected unit and redraws.
            modMain.Selection.CurrentItem.SwapHinge();
            modMain.Draw2D.Regen();
        }


        private void mnuUnitProperties_Click(object Sender, EventArgs e)
        {
            CItem item = modMain.Selection.CurrentItem;
            // The item's U is passed to the properties dialog, and item.Change is called only when
            // GetUnitProperties reports a confirmed edit.
            TUnit U = item.U;

            MoveFocus();
            if (GetUnitProperties(ref U))
            {
                item.Change(U);
                modMain.Draw2D.Regen();
            }
        }

        /// <summary>
        /// Returns true with U replaced by the dialog's unit when confirmed; on cancel U keeps its
        /// value and false is returned. The dialog is disposed on both paths by the using block.
        /// </summary>
        private bool GetUnitProperties(ref TUnit U)
        {

            using (frmProperties f = new frmProperties())
            {
                int def = 0;
                f.Init(ref U, ref def);
                f.Text = "Properties";
                f.ShowDialog();
                if (f.OK)
                {
                    U = f.U;
                    return true;
                }
            }
            return false;

        }


        private void mnuUnitRotate_Click(object Sender, EventArgs e)
        {
            // Same as the surface rotate entry: the dialog is shown and nothing is read back here.
            using (frmRotate f = new frmRotate())
            {
                f.ShowDialog();
            }
        }
    }

}
