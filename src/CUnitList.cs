/*
 * Reads and edits unit catalogue files through UnitsFile, using a default ".dat" file in the
 * application folder and, when one exists, a custom ".cst" file in the store folder. Each file has
 * a header listing categories, and each category is a run of consecutive records that starts at
 * StartRec. Most methods open the current path again, read or change records, and call Save on the
 * UnitsFile before they return. They fill WinForms list, combo and grid controls, adjust costs,
 * and find the left- or right-handed counterpart of a unit. An edit starts with BeginEdit, which
 * moves all writes onto a temporary copy until Save or CancelEdit is called.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LORDETRA.IO;
using LORDETRA.My;

namespace LORDETRA
{
    /// <summary>
    /// Holds only file paths and edit state; every method opens the file at the current path again
    /// rather than keeping a reader open.
    /// </summary>
    [OptionText]
    public class CUnitList
    {
        /// <summary>
        /// Path that reads and writes use by default: the default file, the custom file once one
        /// exists, or the temporary working copy during an edit.
        /// </summary>
        private string mUnitFile;

        /// <summary>
        /// Default catalogue path, AppPath\&lt;prefix&gt;.dat; the fDefault parameters read from it
        /// whatever mUnitFile holds.
        /// </summary>
        private string mUnitFileD;

        /// <summary>
        /// Custom catalogue path, StorePath\&lt;prefix&gt;.cst; it may not exist yet, and Save
        /// creates it by copying.
        /// </summary>
        private string mUnitFileC;

        /// <summary>
        /// Second temporary copy taken by BeginEdit, made at the same moment as the working copy.
        /// </summary>
        private string mTempBackup;

        /// <summary>
        /// Base file name shared by the .dat, .cst and .bak paths.
        /// </summary>
        private string listPrefix;

        /// <summary>
        /// True between BeginEdit and Save or CancelEdit; Save copies nothing while it is false.
        /// </summary>
        private bool mIsEdited;

        public const string UNIT_LIST = "Units";

        public const string LIGHT_LIST = "Lights";

        /// <summary>
        /// Draws one item into a 64x64 thumbnail, scaled so that the item's longer side plus a 10%
        /// margin fills the bitmap.
        /// </summary>
        private Bitmap RenderToBMP(ref CItem Hs)
        {
            RectangleF rectangleF = Hs.BoundingBox();
            float width = rectangleF.Width;
            rectangleF = Hs.BoundingBox();
            float height = rectangleF.Height;
            // Uses the larger side for both axes, so the item keeps its proportions and the
            // thumbnail stays square.
            if (width > height)
            {
                height = width;
            }
            else
            {
                width = height;
            }
            // For example, a 200 x 100 bounding box gives size 200, margin 20 and scale 64/220,
            // about 0.29, so the item spans about 58 of the 64 pixels.
            float num1 = width * 0.1f;
            Bitmap bitmap = new Bitmap(64, 64);
            Graphics graphic = Graphics.FromImage(bitmap);
            // Moves the origin to the bitmap centre, so item coordinates around zero are drawn in
            // the middle.
            graphic.TranslateTransform(32f, 32f);
            Graphics single = graphic;
            float width1 = 64f / (width + num1);
            float height1 = 64f / (height + num1);
            single.ScaleTransform(width1, height1);
            // Clears the selection so the thumbnail is drawn the way an unselected item looks.
            Hs.Selected = false;
            DrawingDimensions dimensions = null;
            PartsList partsList = null;
            Hs.Draw(graphic, ref dimensions, ref partsList, "");
            return bitmap;
        }

        /// <summary>
        /// Returns category titles in header order; their positions are the index values that
        /// BuildUnitList expects.
        /// </summary>
        public List<string> getCategoryList(bool fDefault = false)
        {
            List<string> strs = new List<string>();
            string str = (!fDefault ? this.mUnitFile : this.mUnitFileD);
            UnitsFile unitsFile = new UnitsFile(str);
            CUnitList.THeader header = unitsFile.Header;
            // Walks the whole Categories array, while most other loops in this class stop at
            // NumTypes.
            int length = (int)header.Categories.Length - 1;
            for (int i = 0; i <= length; i = checked(i + 1))
            {
                strs.Add(header.Categories[i].Title);
            }
            return strs;
        }

        /// <summary>
        /// Finds the category holding a unit by reading every record of every category in turn,
        /// comparing UserCode without regard to case.
        /// </summary>
        public string getCategory(string userCode, bool fDefault = false)
        {
            string str = (!fDefault ? this.mUnitFile : this.mUnitFileD);
            UnitsFile unitsFile = new UnitsFile(str);
            CUnitList.THeader header = unitsFile.Header;
            int startRec = 0;
            int length = (int)header.Categories.Length - 1;
            for (int i = 0; i <= length; i = checked(i + 1))
            {
                startRec = header.Categories[i].StartRec;
                int numItems = header.Categories[i].NumItems;
                // The records of a category are consecutive, so the record number goes up by one
                // for each item, starting at StartRec.
                for (int j = 1; j <= numItems; j = checked(j + 1))
                {
                    TUnit tUnit = unitsFile.ReadUnit(startRec);
                    if (Operators.CompareString(tUnit.UserCode, userCode, true) == 0)
                    {
                        return header.Categories[i].Title;
                    }
                    startRec = checked(startRec + 1);
                }

            }
            // An empty string means that no category holds the code.
            return "";
        }

        /// <summary>
        /// Fills a grouped ListView with one category's units, drawing a thumbnail for each when an
        /// ImageList is given; the image key and the item's Tag both carry the record number.
        /// </summary>
        public void BuildUnitList(ListView ctl, int index, ImageList imageList = null, bool fDefault = false)
        {

            // The thumbnail drawing may change the document's Dirty flag, so the value from before
            // the build is restored at the end.
            bool dirty = modMain.Def.Dirty;
            string str = (!fDefault ? this.mUnitFile : this.mUnitFileD);
            bool flag = imageList != null;
            UnitsFile unitsFile = new UnitsFile(str);
            try
            {
                ctl.BeginUpdate();
                // Items, groups and images are cleared first, so the image keys, which are record
                // numbers, are unique for this build.
                ctl.Items.Clear();
                ctl.Groups.Clear();
                ctl.ShowGroups = true;
                if (flag)
                {
                    imageList.Images.Clear();
                }
                CUnitList.THeader header = unitsFile.Header;
                modMain.LogMessage(string.Concat(new string[]
                {
                    "Loading list for ",
                    str,
                    "... Version ",
                    header.FileVersion.ToString()
                }));
                int startRec = header.Categories[index].StartRec;
                // Stays null until the first item needs a group; it is then created with the
                // category title.
                ListViewGroup listViewGroup = null;
                ctl.ShowGroups = true;
                int numItems = header.Categories[index].NumItems;
                for (int i = 1; i <= numItems; i = checked(i + 1))
                {
                    TUnit tUnit = unitsFile.ReadUnit(startRec);
                    // A record whose UserCode starts with "-" is a sub-heading: it opens a new
                    // group titled by its Description and is not listed itself. An empty UserCode
                    // counts as an ordinary item.
                    if (tUnit.UserCode.Length <= 0 || Operators.CompareString(tUnit.UserCode.Substring(0, 1), "-", true) != 0)
                    {
                        if (listViewGroup == null)
                        {
                            listViewGroup = ctl.Groups.Add(header.Categories[index].Title, header.Categories[index].Title);
                        }
                        // The list item keeps the record number and the group header, so later
                        // edits can find the record again.
                        modMain.TListItem tListItem = new modMain.TListItem(Strings.Trim(tUnit.UserCode), Strings.Trim(tUnit.Description), startRec, listViewGroup.Header);
                        ListViewItem listViewItem = new ListViewItem
                        {
                            Text = Strings.Trim(tUnit.UserCode)
                        };
                        if (flag)
                        {
                            CHobSink cHobSink;
                            Bitmap flag1;
                            // The flag bits are tested in a fixed order: ufHOBSINK, then ufLIGHT, then
                            // ufMODEL, then ufMobileMarker. The first bit that is set picks the item class
                            // used for the thumbnail. A record with several of these bits set is
                            // drawn by the first class in that order.
                            if ((tUnit.Flags & modUnit.ufHOBSINK) <= 0)
                            {
                                if ((tUnit.Flags & modUnit.ufLIGHT) <= 0)
                                {
                                    if ((tUnit.Flags & modUnit.ufMODEL) <= 0)
                                    {
                                        if ((tUnit.Flags & modUnit.ufMobileMarker) <= 0)
                                        {
                                            if (Operators.CompareString(tUnit.File1, "\\Quadrant", true) != 0)
                                            {
                                                CUnit cUnit = new CUnit();
                                                cUnit.Init(tUnit);
                                                CItem cItem = cUnit;
                                                flag1 = this.RenderToBMP(ref cItem);
                                            }
                                            else
                                            {
                                                CUnitQ cUnitQ = new CUnitQ();
                                                cUnitQ.Init(tUnit);
                                                CItem cItem1 = cUnitQ;
                                                flag1 = this.RenderToBMP(ref cItem1);
                                            }
                                        }
                                        else
                                        {
                                            CMobileMarker cMobileMarker = new CMobileMarker();
                                            cMobileMarker.Init(tUnit);
                                            CItem cItem2 = cMobileMarker;
                                            flag1 = this.RenderToBMP(ref cItem2);
                                        }
                                    }
                                    else
                                    {
                                        CModel cModel = new CModel();
                                        cModel.Init(tUnit);
                                        CItem cItem3 = cModel;
                                        flag1 = this.RenderToBMP(ref cItem3);
                                    }
                                }
                                else
                                {
                                    CLight cLight = new CLight();
                                    cLight.Init(tUnit);
                                    CItem cItem4 = cLight;
                                    flag1 = this.RenderToBMP(ref cItem4);
                                }
                            }
                            else
                            {
                                cHobSink = new CHobSink();
                                cHobSink.Init(tUnit);
                                CItem cItem5 = cHobSink;
                                flag1 = this.RenderToBMP(ref cItem5);
                            }
                            Bitmap bitmap = flag1;
                            // Keyed by the record number, e.g. record 42 is stored as "42", and
                            // the ListView item points at it through ImageKey.
                            imageList.Images.Add(startRec.ToString(), bitmap);
                            listViewItem.ImageKey = startRec.ToString();
                        }
                        listViewItem.Tag = tListItem;
                        listViewItem.Group = listViewGroup;
                        ctl.Items.Add(listViewItem);
                    }
                    else
                    {
                        // Items after this heading go into this group until the next heading.
                        listViewGroup = ctl.Groups.Add(tUnit.UserCode, tUnit.Description);
                    }
                    startRec = checked(startRec + 1);
                }
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                Exception exception = exception1;
                // A read failure is reported against the custom file if it exists, else the
                // default, even when fDefault chose the default file.
                modMain.ReportFileReadError(this.BaseFile(), exception.Message);
                ProjectData.ClearProjectError();
            }
            finally
            {
                unitsFile = null;
                // Runs on success and on failure, so the control never stays in BeginUpdate.
                ctl.EndUpdate();
            }

            modMain.Def.Dirty = dirty;
        }

        /// <summary>
        /// Fills a plain ListBox with one category's units. Unlike the ListView overload, it adds
        /// every record, including "-" headings, and draws no images.
        /// </summary>
        public void BuildUnitList(ListBox ctl, int index, bool fDefault = false)
        {
            string str = (!fDefault ? this.mUnitFile : this.mUnitFileD);
            UnitsFile unitsFile = new UnitsFile(str);
            try
            {
                ctl.BeginUpdate();
                ctl.Items.Clear();
                CUnitList.THeader header = unitsFile.Header;
                modMain.LogMessage(string.Concat(new string[]
                {
                    "Loading list for ",
                    str,
                    "... Version ",
                    header.FileVersion.ToString()
                }));
                int startRec = header.Categories[index].StartRec;
                int numItems = header.Categories[index].NumItems;
                for (int i = 1; i <= numItems; i = checked(i + 1))
                {
                    TUnit tUnit = unitsFile.ReadUnit(startRec);
                    modMain.TListItem tListItem = new modMain.TListItem(Strings.Trim(tUnit.UserCode), Strings.Trim(tUnit.Description), startRec);
                    ctl.Items.Add(tListItem);
                    startRec = checked(startRec + 1);
                }
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                Exception exception = exception1;
                modMain.ReportFileReadError(this.BaseFile(), exception.Message);
                ProjectData.ClearProjectError();
            }
            finally
            {
                unitsFile = null;
                ctl.EndUpdate();
            }
        }

        /// <summary>
        /// Fills a combo box with one entry per category, each holding the category's first record
        /// number, always from the current file.
        /// </summary>
        public void BuildUnitTypeList(ComboBox ctl)
        {
            UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
            try
            {
                ctl.BeginUpdate();
                ctl.Items.Clear();
                CUnitList.THeader header = unitsFile.Header;
                int numTypes = header.NumTypes - 1;
                for (int i = 0; i <= numTypes; i = checked(i + 1))
                {
                    string str = Strings.Trim(header.Categories[i].Title);
                    // The "Mobile App" category is shown only when HasPlus returns true. The
                    // non-short-circuit "|" calls HasPlus for every category.
                    if (Operators.CompareString(str, "Mobile App", true) != 0 | modMain.HasPlus())
                    {
                        ctl.Items.Add(new modMain.TListItem(str, "", header.Categories[i].StartRec));
                    }
                }
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                Exception exception = exception1;
                modMain.ReportFileReadError(this.BaseFile(), exception.Message);
                ProjectData.ClearProjectError();
            }
            finally
            {
                ctl.EndUpdate();
            }
        }

        /// <summary>
        /// Fills a combo box with every category except those at indexes 2, 4 and 6, so combo
        /// positions 2, 3 and 4 match categories 3, 5 and 7.
        /// </summary>
        public void BuildUnitTypeListC(ComboBox ctl, string list = "")
        {
            UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
            try
            {
                ctl.BeginUpdate();
                ctl.Items.Clear();
                CUnitList.THeader header = unitsFile.Header;
                int numTypes = header.NumTypes - 1;
                for (int i = 0; i <= numTypes; i = checked(i + 1))
                {
                    if (i != 2 & i != 4 & i != 6)
                    {
                        ctl.Items.Add(new modMain.TListItem(Strings.Trim(header.Categories[i].Title), "", header.Categories[i].StartRec));
                    }
                }
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                Exception exception = exception1;
                modMain.ReportFileReadError(this.BaseFile(), exception.Message);
                ProjectData.ClearProjectError();
            }
            finally
            {
                ctl.EndUpdate();
            }
        }

        /// <summary>
        /// Sets up the paths for a list and checks file versions. If a custom file exists, it
        /// becomes the current file and gains any category found in the default file but missing
        /// from it. A version check failure throws out of the constructor.
        /// </summary>
        public CUnitList(string list)
        {
            checked
            {
                this.listPrefix = list;
                this.mUnitFileD = string.Concat(modFunctions.AppPath(), "\\", this.listPrefix, ".dat");
                this.mUnitFile = this.mUnitFileD;
                // Checks the default file while mUnitFile still points at it, before the custom
                // file can replace it.
                this.CheckVersion();
                this.mUnitFileC = string.Concat(modMain.Def.StorePath, "\\", this.listPrefix, ".cst");
                if (modFunctions.FileExists(this.mUnitFileC))
                {
                    this.mUnitFile = this.mUnitFileC;
                    this.CheckVersion();
                    UnitsFile unitsFile = new UnitsFile(this.mUnitFileD);
                    UnitsFile unitsFile1 = new UnitsFile(this.mUnitFileC);
                    List<int> nums = new List<int>();
                    CUnitList.THeader header = unitsFile.Header;
                    int numTypes = header.NumTypes - 1;
                    // Compares titles without regard to case. For example, default titles A, B, C
                    // against custom titles A, C leave nums = [1], so only B is copied.
                    for (int i = 0; i <= numTypes; i++)
                    {
                        bool flag = false;
                        CUnitList.THeader header1 = unitsFile1.Header;
                        int numTypes1 = header1.NumTypes - 1;
                        for (int j = 0; j <= numTypes1; j++)
                        {
                            CUnitList.THeader header2 = unitsFile.Header;
                            string title = header2.Categories[i].Title;
                            CUnitList.THeader header3 = unitsFile1.Header;
                            if (Operators.CompareString(title, header3.Categories[j].Title, true) == 0)
                            {
                                flag = true;
                                break;
                            }
                        }
                        if (!flag)
                        {
                            nums.Add(i);
                        }
                    }
                    // When every default category is already present, the custom file is left
                    // unchanged.
                    if (nums.Count != 0)
                    {
                        modMain.LogMessage("Augmenting CST");
                        foreach (int num in nums)
                        {
                            string str = "  Adding: ";
                            CUnitList.THeader header4 = unitsFile.Header;
                            modMain.LogMessage(string.Concat(str, header4.Categories[num].Title));
                            CUnitList.THeader header5 = unitsFile.Header;
                            int startRec = header5.Categories[num].StartRec;
                            UnitsFile unitsFile2 = unitsFile1;
                            CUnitList.THeader header6 = unitsFile.Header;
                            string title1 = header6.Categories[num].Title;
                            CUnitList.THeader header7 = unitsFile.Header;
                            // AddCategory returns the record number where the new category starts
                            // in the custom file; unit k of the default category goes to that
                            // start plus k.
                            int num1 = unitsFile2.AddCategory(title1, header7.Categories[num].NumItems);
                            int numItems = checked(header5.Categories[num].NumItems - 1);
                            for (int k = 0; k <= numItems; k++)
                            {
                                unitsFile1.AddUnit(unitsFile.ReadUnit(startRec + k), (long)checked(num1 + k));
                            }
                            // Saves after each added category, so categories already copied stay
                            // in the file if a later one fails.
                            unitsFile1.Save();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Throws when the current file's FileVersion is below 11, which stops construction.
        /// </summary>
        private void CheckVersion()
        {
            UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
            CUnitList.THeader header = unitsFile.Header;
            if (header.FileVersion < 11)
            {
                throw new Exception(string.Concat("Unexpected file version for ", this.mUnitFile));
            }
        }

        /// <summary>
        /// Opens the file again for each call; RecNo is a record number across the whole file, not
        /// a position inside a category.
        /// </summary>
        internal TUnit GetUnit(int RecNo, bool fDefault = false)
        {
            string str = (!fDefault ? this.mUnitFile : this.mUnitFileD);
            UnitsFile unitsFile = new UnitsFile(str);
            TUnit tUnit = unitsFile.ReadUnit(RecNo);
            return tUnit;
        }

        /// <summary>
        /// Writes to whatever file is current, which is the working copy while an edit is open.
        /// </summary>
        internal void PutUnit(int RecNo, TUnit U)
        {
            UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
            unitsFile.ReplaceUnit(U, (long)RecNo);
            unitsFile.Save();
        }

        /// <summary>
        /// Takes two temporary copies of the current file and makes one of them the working file,
        /// so that PutUnit, AddUnit, RemoveUnit, MoveUp, MoveDown and the cost methods change only
        /// the copy.
        /// </summary>
        public void BeginEdit()
        {
            string str = modFunctions.GetTempFile();
            this.mTempBackup = modFunctions.GetTempFile();
            FileSystem.FileCopy(this.mUnitFile, str);
            FileSystem.FileCopy(this.mUnitFile, this.mTempBackup);
            this.mUnitFile = str;
            this.mIsEdited = true;
        }

        /// <summary>
        /// Keeps the working copy as the custom file, which this instance then uses.
        /// </summary>
        public void Save()
        {
            // Without a prior BeginEdit, nothing is copied and the current path is kept.
            if (this.mIsEdited)
            {
                FileSystem.FileCopy(this.mUnitFile, this.mUnitFileC);
                this.mUnitFile = this.mUnitFileC;
                this.mIsEdited = false;
            }
        }

        /// <summary>
        /// Drops the working copy and goes back to the file in use before BeginEdit.
        /// </summary>
        public void CancelEdit()
        {
            // The custom file if it exists on disk, otherwise the default file.
            this.mUnitFile = this.BaseFile();
            this.mIsEdited = false;
        }

        /// <summary>
        /// Inserts into the category given by iType at NewRecNo and saves at once.
        /// </summary>
        internal void AddUnit(TUnit UNew, int NewRecNo, int iType)
        {
            UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
            unitsFile.Insert(UNew, NewRecNo, iType);
            unitsFile.Save();
        }

        /// <summary>
        /// Removes the record from category iType and saves at once.
        /// </summary>
        public void RemoveUnit(int RecNo, int iType)
        {
            UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
            unitsFile.RemoveUnit(RecNo, iType);
            unitsFile.Save();
        }

        private void UpdateUnitList(int currentVersion)
        {
            this.UpdateVersionNumber();
        }

        /// <summary>
        /// Stamps the header of the current file with the running application's major and minor
        /// version numbers.
        /// </summary>
        private void UpdateVersionNumber()
        {
            string str = modFunctions.GetTempFile();
            FileSystem.FileCopy(this.mUnitFile, str);
            UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
            checked
            {
                try
                {
                    CUnitList.THeader header = unitsFile.Header;
                    header.FileVersion = 10;
                    header.VerMajor = (short)MyProject.Application.Info.Version.Major;
                    header.VerMinor = (short)MyProject.Application.Info.Version.Minor;
                    unitsFile.SetHeader(header);
                    int numTypes = header.NumTypes - 1;
                    for (int i = 0; i <= numTypes; i++)
                    {
                        int numItems = header.Categories[i].NumItems;
                        for (int j = 1; j <= numItems; j++)
                        {
                            unitsFile.AddUnit(unitsFile.ReadUnit(j), (long)j);
                        }
                    }
                }
                catch (Exception exception1)
                {
                    ProjectData.SetProjectError(exception1);
                    Exception exception = exception1;
                    unitsFile.Save();
                    modMain.ReportFileReadError(this.BaseFile(), exception.Message);
                    FileSystem.Kill(str);
                    // A failure ends the whole application after the error has been reported.
                    ProjectData.EndApp();
                    ProjectData.ClearProjectError();
                }
                finally
                {
                    unitsFile.Save();
                    FileSystem.FileCopy(str, this.mUnitFile);
                    FileSystem.Kill(str);
                }
            }

        }

        /// <summary>
        /// Swaps a record with the one before it: both are read before either is written, so
        /// neither is lost. For example, RecNo 5 exchanges records 4 and 5. The caller must keep
        /// RecNo - 1 inside the same category.
        /// </summary>
        public void MoveUp(int RecNo)
        {
            UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
            int recNo = checked(RecNo - 1);
            TUnit tUnit = unitsFile.ReadUnit(recNo);
            TUnit tUnit1 = unitsFile.ReadUnit(RecNo);
            unitsFile.ReplaceUnit(tUnit1, (long)checked(RecNo - 1));
            unitsFile.ReplaceUnit(tUnit, (long)RecNo);
            unitsFile.Save();
        }

        /// <summary>
        /// Swaps a record with the one after it, in the same read-both-then-write order as MoveUp;
        /// RecNo + 1 must be a valid record.
        /// </summary>
        public void MoveDown(int RecNo)
        {
            UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
            TUnit tUnit = unitsFile.ReadUnit(RecNo);
            int recNo = checked(RecNo + 1);
            TUnit tUnit1 = unitsFile.ReadUnit(recNo);
            unitsFile.ReplaceUnit(tUnit1, (long)RecNo);
            unitsFile.ReplaceUnit(tUnit, (long)checked(RecNo + 1));
            unitsFile.Save();
        }

        /// <summary>
        /// Copies the default file over the current path, first saving any custom file as
        /// &lt;prefix&gt;.bak in the store folder, which replaces an earlier backup.
        /// </summary>
        public void RestoreDefaults()
        {
            if (modFunctions.FileExists(this.mUnitFileC))
            {
                FileSystem.FileCopy(this.mUnitFileC, string.Concat(modMain.Def.StorePath, "\\", this.listPrefix, ".bak"));
            }
            FileSystem.FileCopy(this.mUnitFileD, this.mUnitFile);
        }

        /// <summary>
        /// Fills a cost grid for one category: a code column and 26 price columns, Cost[0] to
        /// Cost[25]. Index is passed through ConvertIndex first.
        /// </summary>
        public void BuildCostGrid(ref DataGridView Grid, int Index)
        {

            // 27 slots: index 0 is the user code and 1 to 26 are the price groups; the array is
            // filled again for each row.
            string[] strArrays = new string[26 + 1];
            this.ConvertIndex(ref Index);
            Grid.Rows.Clear();
            UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
            checked
            {
                try
                {
                    CUnitList.THeader header = unitsFile.Header;
                    int startRec = header.Categories[Index].StartRec;
                    int numItems = header.Categories[Index].NumItems;
                    int num = 1;
                    int num1 = numItems;
                    for (int i = num; i <= num1; i++)
                    {
                        TUnit tUnit = unitsFile.ReadUnit(startRec + (i - 1));
                        strArrays[0] = tUnit.UserCode;
                        int num2 = 0;
                        do
                        {
                            // Items that are not costed show "N/A" in every price column.
                            if (tUnit.CostedItem())
                            {
                                strArrays[1 + num2] = modFunctions.Format2DP(tUnit.Cost[num2]);
                            }
                            else
                            {
                                strArrays[1 + num2] = "N/A";
                            }
                            num2 = num2 + 1;
                        }
                        while (num2 <= 25);
                        int num3 = Grid.Rows.Add(strArrays);
                        // Rows for items that are not costed are made read-only and drawn in the
                        // control colour, even when selected, so they look disabled.
                        if (!tUnit.CostedItem())
                        {
                            DataGridViewRow item = Grid.Rows[num3];
                            item.ReadOnly = true;
                            item.DefaultCellStyle.BackColor = SystemColors.Control;
                            item.DefaultCellStyle.SelectionBackColor = SystemColors.Control;
                            item.DefaultCellStyle.SelectionForeColor = SystemColors.ControlText;
                        }
                    }
                }
                catch (Exception exception1)
                {
                    ProjectData.SetProjectError(exception1);
                    Exception exception = exception1;
                    modMain.ReportFileReadError(this.BaseFile(), exception.Message);
                    ProjectData.ClearProjectError();
                }
            }
        }

        /// <summary>
        /// Finds the first record whose trimmed UserCode matches without regard to case, searching
        /// the whole file from record 1, and returns its cost for the given price group.
        /// </summary>
        public float Price(string UserCode, int ordPriceGroup)
        {
            UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
            try
            {
                CUnitList.THeader header = unitsFile.Header;
                int num = 1;
                int num1 = unitsFile.UnitsCount();
                for (int i = num; i <= num1; i = checked(i + 1))
                {
                    TUnit tUnit = unitsFile.ReadUnit(i);
                    if (Operators.CompareString(Strings.Trim(tUnit.UserCode), Strings.Trim(UserCode), true) == 0)
                    {
                        return tUnit.Cost[ordPriceGroup];
                    }
                }
            }
            catch (Exception exception1)
            {
                // Any exception is cleared and 0 is returned, the same result as a code that is
                // not found.
                ProjectData.SetProjectError(exception1);
                ProjectData.ClearProjectError();
            }
            return 0f;
        }

        /// <summary>
        /// Returns false as soon as the trimmed code matches a record, without regard to case, and
        /// true when no record matches or reading fails.
        /// </summary>
        public bool CustomPrice(string UserCode)
        {
            UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
            try
            {
                CUnitList.THeader header = unitsFile.Header;
                int num = 1;
                int num1 = unitsFile.UnitsCount();
                for (int i = num; i <= num1; i = checked(i + 1))
                {
                    TUnit tUnit = unitsFile.ReadUnit(i);
                    if (Operators.CompareString(Strings.Trim(tUnit.UserCode), Strings.Trim(UserCode), true) == 0)
                    {
                        return false;
                    }
                }
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                ProjectData.ClearProjectError();
            }
            return true;
        }

        /// <summary>
        /// Recalculates price groups 1 to 25 of every unit from Cost[0], then saves the file once
        /// at the end.
        /// </summary>
        public void PropagateCosts()
        {
            UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
            checked
            {
                CUnitList.THeader header = unitsFile.Header;
                int numTypes = header.NumTypes - 1;
                for (int i = 0; i <= numTypes; i++)
                {
                    int startRec = header.Categories[i].StartRec;
                    int numItems = header.Categories[i].NumItems;
                    for (int j = 1; j <= numItems; j++)
                    {
                        TUnit tUnit = unitsFile.ReadUnit(startRec);
                        int num = 0;
                        do
                        {
                            // Group n gets Cost[0] * (1 + 0.2n), run through Format2DP and back to
                            // a float; with Cost[0] = 10, group 1 is 12, group 2 is 14 and group
                            // 25 is 60.
                            tUnit.Cost[num + 1] = Conversions.ToSingle(modFunctions.Format2DP(tUnit.Cost[0] * (1f + (float)(num + 1) * 0.2f)));
                            num = num + 1;
                        }
                        while (num <= 24);
                        unitsFile.ReplaceUnit(tUnit, (long)startRec);
                        startRec = checked(startRec + 1);
                    }
                }
                unitsFile.Save();
            }
        }

        /// <summary>
        /// The path in use now; during an edit this is the temporary working copy, not the custom
        /// file.
        /// </summary>
        public string UnitFile
        {
            get
            {
                string str = this.mUnitFile;
                return str;
            }
        }

        /// <summary>
        /// Reports whether another record already uses the code, comparing trimmed codes without
        /// regard to case.
        /// </summary>
        public bool DuplicateCode(string sCode, int OmitRecNo)
        {
            UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
            try
            {
                CUnitList.THeader header = unitsFile.Header;
                int num = 1;
                int num1 = unitsFile.UnitsCount();
                for (int i = num; i <= num1; i = checked(i + 1))
                {
                    TUnit tUnit = unitsFile.ReadUnit(i);
                    // Skipping OmitRecNo lets a record being edited keep its own code; since
                    // records start at 1, passing 0 checks every record.
                    if (i != OmitRecNo && Operators.CompareString(Strings.Trim(tUnit.UserCode), Strings.Trim(sCode), true) == 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                ProjectData.ClearProjectError();
            }
            return false;
        }

        /// <summary>
        /// Replaces U with its opposite-handed unit: the record whose Code is the partner of U's
        /// Code and whose dimensions and flags match. Returns false for codes with no partner.
        /// </summary>
        public bool GetHandedVersion(ref TUnit U)
        {
            string str = "";

            string code = U.Code;

            // Each code is paired with a partner, and every pair appears in both directions, so
            // calling twice gives back the first code.
            if (Operators.CompareString(code, "1000 CN5 LH", true) == 0)
            {
                str = "1000 CN5 RH";
            }
            else if (Operators.CompareString(code, "1000 CN5 RH", true) == 0)
            {
                str = "1000 CN5 LH";
            }
            else if (Operators.CompareString(code, "1000 CN5 L", true) == 0)
            {
                str = "1000 CN5 R";
            }
            else if (Operators.CompareString(code, "1000 CN5 R", true) == 0)
            {
                str = "1000 CN5 L";
            }
            else if (Operators.CompareString(code, "600 CN L", true) == 0)
            {
                str = "600 CN R";
            }
            else if (Operators.CompareString(code, "600 CN R", true) == 0)
            {
                str = "600 CN L";
            }
            else if (Operators.CompareString(code, "290 OE L", true) == 0)
            {
                str = "290 OE R";
            }
            else if (Operators.CompareString(code, "290 OE R", true) == 0)
            {
                str = "290 OE L";
            }
            else if (Operators.CompareString(code, "300 QL", true) == 0)
            {
                str = "300 QR";
            }
            else if (Operators.CompareString(code, "300 QR", true) == 0)
            {
                str = "300 QL";
            }
            else if (Operators.CompareString(code, "560 Q2L", true) == 0)
            {
                str = "560 Q2R";
            }
            else if (Operators.CompareString(code, "560 Q2R", true) == 0)
            {
                str = "560 Q2L";
            }
            else if (Operators.CompareString(code, "1000 SR", true) == 0)
            {
                str = "1000 SL";
            }
            else if (Operators.CompareString(code, "1000 SL", true) == 0)
            {
                str = "1000 SR";
            }
            else if (Operators.CompareString(code, "1000 SBR", true) == 0)
            {
                str = "1000 SBL";
            }
            else if (Operators.CompareString(code, "1000 SBL", true) == 0)
            {
                str = "1000 SBR";
            }
            else if (Operators.CompareString(code, "S2BDL", true) == 0)
            {
                str = "S2BDR";
            }
            else if (Operators.CompareString(code, "S2BDR", true) == 0)
            {
                str = "S2BDL";
            }
            else if (Operators.CompareString(code, "SRBDL", true) == 0)
            {
                str = "SRBDR";
            }
            else if (Operators.CompareString(code, "SRBDR", true) == 0)
            {
                str = "SRBDL";
            }
            else if (Operators.CompareString(code, "DPCH", true) == 0)
            {
                // DPCH needs no lookup: swapping Depth and ExtraDim in place gives the other hand.
                short depth = U.Depth;
                U.Depth = U.ExtraDim;
                U.ExtraDim = depth;
                return true;
            }
            else if (Operators.CompareString(code, "WC OL", true) == 0)
            {
                str = "WC OR";
            }
            else if (Operators.CompareString(code, "WC OR", true) == 0)
            {
                str = "WC OL";
            }
            else if (Operators.CompareString(code, "WC OL D", true) == 0)
            {
                str = "WC OR D";
            }
            else if (Operators.CompareString(code, "WC OR D", true) == 0)
            {
                str = "WC OL D";
            }
            else if (Operators.CompareString(code, "BATH OCL", true) == 0)
            {
                str = "BATH OCR";
            }
            else if (Operators.CompareString(code, "BATH OCR", true) == 0)
            {
                str = "BATH OCL";
            }
            else if (Operators.CompareString(code, "BATH SHL", true) == 0)
            {
                str = "BATH SHR";
            }
            else if (Operators.CompareString(code, "BATH SHR", true) == 0)
            {
                str = "BATH SHL";
            }
            else if (Operators.CompareString(code, "BATH LSL", true) == 0)
            {
                str = "BATH LSR";
            }
            else if (Operators.CompareString(code, "BATH LSR", true) == 0)
            {
                str = "BATH LSL";
            }
            else if (Operators.CompareString(code, "BATH CSL", true) == 0)
            {
                str = "BATH CSR";
            }
            else if (Operators.CompareString(code, "BATH CSR", true) == 0)
            {
                str = "BATH CSL";
            }
            else if (Operators.CompareString(code, "BATH SYL", true) == 0)
            {
                str = "BATH SYR";
            }
            else if (Operators.CompareString(code, "BATH SYR", true) == 0)
            {
                str = "BATH SYL";
            }
            else if (Operators.CompareString(code, "BATH 15 DL", true) == 0)
            {
                str = "BATH 15 DR";
            }
            else if (Operators.CompareString(code, "BATH 17 DL", true) == 0)
            {
                str = "BATH 17 DR";
            }
            else if (Operators.CompareString(code, "BATH 15 DR", true) == 0)
            {
                str = "BATH 15 DL";
            }
            else if (Operators.CompareString(code, "BATH 17 DR", true) == 0)
            {
                str = "BATH 17 DL";
            }
            else if (Operators.CompareString(code, "SHOWER WL", true) == 0)
            {
                str = "SHOWER WR";
            }
            else if (Operators.CompareString(code, "SHOWER WR", true) == 0)
            {
                str = "SHOWER WL";
            }
            else if (Operators.CompareString(code, "PANEL CL", true) == 0)
            {
                str = "PANEL CR";
            }
            else if (Operators.CompareString(code, "PANEL CR", true) == 0)
            {
                str = "PANEL CL";
            }
            else if (Operators.CompareString(code, "PANEL GCL", true) == 0)
            {
                str = "PANEL GCR";
            }
            else if (Operators.CompareString(code, "PANEL GCR", true) == 0)
            {
                str = "PANEL GCL";
            }
            else if (Operators.CompareString(code, "PANEL GDCL", true) == 0)
            {
                str = "PANEL GDCR";
            }
            else if (Operators.CompareString(code, "PANEL GDCR", true) == 0)
            {
                str = "PANEL GDCL";
            }
            else if (Operators.CompareString(code, "SCREEN SL", true) == 0)
            {
                str = "SCREEN SR";
            }
            else if (Operators.CompareString(code, "SCREEN SR", true) == 0)
            {
                str = "SCREEN SL";
            }
            else if (Operators.CompareString(code, "CSUL", true) == 0)
            {
                str = "CSUR";
            }
            else if (Operators.CompareString(code, "CSUR", true) == 0)
            {
                str = "CSUL";
            }
            else if (Operators.CompareString(code, "DTL", true) == 0)
            {
                str = "DTR";
            }
            else if (Operators.CompareString(code, "DTR", true) == 0)
            {
                str = "DTL";
            }
            else if (Operators.CompareString(code, "DR", true) == 0)
            {
                // For DR the hand is chosen by the Face1 value rather than the code.
                return this.GetHandedStableRobe(ref U);
            }
            else if (Operators.CompareString(code, "CNRL", true) == 0)
            {
                str = "CNRR";
            }
            else if (Operators.CompareString(code, "CNRR", true) == 0)
            {
                str = "CNRL";
            }
            else if (Operators.CompareString(code, "NAUL", true) == 0)
            {
                str = "NAUR";
            }
            else if (Operators.CompareString(code, "NAUR", true) == 0)
            {
                str = "NAUL";
            }
            else if (Operators.CompareString(code, "BATH SCL", true) == 0)
            {
                str = "BATH SCR";
            }
            else if (Operators.CompareString(code, "BATH SCR", true) == 0)
            {
                str = "BATH SCL";
            }
            else
            {
                // An unknown code returns false without recording a hand error.
                return false;
            }

            UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
            try
            {

                CUnitList.THeader header = unitsFile.Header;
                checked
                {
                    int num = 1;
                    int num1 = unitsFile.UnitsCount();
                    for (int i = num; i <= num1; i++)
                    {
                        TUnit tUnit = unitsFile.ReadUnit(i);
                        // Matches on Code, not UserCode, and requires SameParams, so a partner
                        // with other dimensions is not taken.
                        if (Operators.CompareString(tUnit.Code, str, true) == 0 && this.SameParams(U, tUnit))
                        {
                            // U's own Flags are kept after the whole record is replaced.
                            int flags = U.Flags;
                            U = tUnit;
                            U.Flags = flags;
                            return true;
                        }
                    }
                }
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                ProjectData.ClearProjectError();
            }
            // Reached when no partner record matches or reading fails; the user code is recorded
            // through AddHandError.
            modMain.Def.AddHandError(U.UserCode);
            return false;
        }

        /// <summary>
        /// Finds the opposite-handed DR unit by swapping between the two Face1 values, then looks
        /// for a record with that face and the same dimensions and flags.
        /// </summary>
        public bool GetHandedStableRobe(ref TUnit U)
        {
            string str = U.Face1;
            string str1;
            if (Operators.CompareString(str, "\\R2DoorSL", true) == 0)
            {
                str1 = "\\R2DoorSR";
            }
            else if (Operators.CompareString(str, "\\R2DoorSR", true) == 0)
            {
                str1 = "\\R2DoorSL";
            }
            else
            {
                // Any other face gives false without recording a hand error.
                return false;
            }
            UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
            try
            {
                CUnitList.THeader header = unitsFile.Header;
                checked
                {
                    int num = 1;
                    int num1 = unitsFile.UnitsCount();
                    for (int i = num; i <= num1; i++)
                    {
                        TUnit tUnit = unitsFile.ReadUnit(i);
                        if (Operators.CompareString(tUnit.Face1, str1, true) == 0 && this.SameParams(U, tUnit))
                        {
                            int flags = U.Flags;
                            U = tUnit;
                            U.Flags = flags;
                            return true;
                        }
                    }
                }
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                ProjectData.ClearProjectError();
            }
            // The user code is recorded through AddHandError when no matching record is found.
            modMain.Def.AddHandError(U.UserCode);
            return false;
        }

        /// <summary>
        /// Two units match only when all six dimensions and the Flags value are equal.
        /// </summary>
        private bool SameParams(TUnit U, TUnit U1)
        {
            if ((int)U.Width != (int)U1.Width || (int)U.Depth != (int)U1.Depth || (int)U.Height != (int)U1.Height || (int)U.ExtraDim != (int)U1.ExtraDim || (int)U.ExtraDim2 != (int)U1.ExtraDim2 || (int)U.ExtraDim3 != (int)U1.ExtraDim3 || U.Flags != U1.Flags)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Raises costs by Percent in one price group or in all groups, for one category or all
        /// categories, then saves once at the end.
        /// </summary>
        public void IncreaseCosts(float Percent, int CategoryIndex, int GroupIndex)
        {
            int num;
            int num1;
            checked
            {
                // A negative GroupIndex means all price groups, 0 to 25.
                if (GroupIndex >= 0)
                {
                    num = GroupIndex;
                    num1 = GroupIndex;
                }
                else
                {
                    num = 0;
                    num1 = 25;
                }
                UnitsFile unitsFile = new UnitsFile(this.mUnitFile);
                CUnitList.THeader header = unitsFile.Header;
                int num2;
                int num3;
                // A negative CategoryIndex means every category. Any other value is passed through
                // ConvertIndex, so it is read as a position in the list that BuildUnitTypeListC
                // builds.
                if (CategoryIndex < 0)
                {
                    num2 = 0;
                    num3 = header.NumTypes - 1;
                }
                else
                {
                    this.ConvertIndex(ref CategoryIndex);
                    num2 = CategoryIndex;
                    num3 = CategoryIndex;
                }
                int num4 = num2;
                int num5 = num3;
                for (int i = num4; i <= num5; i++)
                {
                    int startRec = header.Categories[i].StartRec;
                    int numItems = header.Categories[i].NumItems;
                    for (int j = 1; j <= numItems; j++)
                    {
                        TUnit tUnit = unitsFile.ReadUnit(startRec);
                        int num6 = num;
                        for (int k = num6; k <= num1; k++)
                        {
                            // For example, a cost of 10 with Percent 5 becomes 10.5; a negative
                            // Percent lowers the cost.
                            tUnit.Cost[k] = Conversions.ToSingle(modFunctions.Format2DP(tUnit.Cost[k] + tUnit.Cost[k] * Percent / 100f));
                        }
                        unitsFile.ReplaceUnit(tUnit, (long)startRec);
                        startRec = checked(startRec + 1);
                    }
                }
                unitsFile.Save();
            }
        }

        /// <summary>
        /// Maps positions 2, 3 and 4 to categories 3, 5 and 7. The order of the tests matters: 3 is
        /// converted before 2, so 2 becomes 3 and is not then changed to 5. Other values are left
        /// unchanged.
        /// </summary>
        private void ConvertIndex(ref int index)
        {
            if (index == 3)
            {
                index = 5;
            }
            if (index == 2)
            {
                index = 3;
            }
            if (index == 4)
            {
                index = 7;
            }
        }

        /// <summary>
        /// Custom file if it exists on disk, otherwise the default file; used for error reports and
        /// by CancelEdit.
        /// </summary>
        private string BaseFile()
        {
            return Conversions.ToString(Interaction.IIf(modFunctions.FileExists(this.mUnitFileC), this.mUnitFileC, this.mUnitFileD));
        }

        /// <summary>
        /// Header read from a units file through UnitsFile.Header and written back with SetHeader.
        /// </summary>
        public struct THeader
        {
            public short VerMajor;

            public short VerMinor;

            /// <summary>
            /// CheckVersion rejects any file whose value is below 11.
            /// </summary>
            public short FileVersion;

            /// <summary>
            /// Number of categories that most loops walk, from 0 to NumTypes - 1.
            /// </summary>
            public int NumTypes;

            /// <summary>
            /// One entry per category, in display order.
            /// </summary>
            public CUnitList.TUnitSet[] Categories;
        }

        /// <summary>
        /// One category: a title and a run of consecutive records.
        /// </summary>
        public struct TUnitSet
        {
            public string Title;

            /// <summary>
            /// Record number of the category's first unit; its units take NumItems consecutive
            /// records from there.
            /// </summary>
            public int StartRec;

            public int NumItems;
        }
    }
}
