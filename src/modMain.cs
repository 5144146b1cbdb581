/*
 * Holds the program's shared global state and its startup path. Main logs the enabled feature set,
 * shows the trial and converter notices, checks data files and write access, builds the shared
 * objects (Def, the unit lists, Draw2D, Selection, FMain) and runs the main form until it closes.
 * Every feature check reads a dictionary that starts empty, so each feature counts as off until
 * EnableFeature sets it. Asset lookups resolve placeholder paths against the disk or, once
 * LoadFile has opened an export archive, against lower-cased zip entries. Opening, merging, saving
 * and exporting all work on the shared Room and cMan objects and show failures in message boxes
 * rather than passing exceptions on.
 */
using Ionic.Zip;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LORDETRA.IO;
using LORDETRA.IO.Base;

namespace LORDETRA
{
    internal static partial class modMain
    {
        #region "Structures"

        // app version
        public static Version version = new Version(9, 06, 0, 0);

        /// <summary>
        /// softwareType switches on this value to pick a product name; with the value set here it
        /// returns "Kitchen".
        /// </summary>
        public static uint productIdentifier = 440242131; // "Kitchen"
        public static string productName = "Kitchen";
        public static string productSuffix = "k";

        public enum AppVersion
        {
            TRIAL,
            VIEWER,
            STANDARD,
            PRO
        }

        #endregion

        #region "Constants"

        public const double PI = 3.14159265358979;
        public const string sEmpty = "";

        public const int CSEGS = 9;                          // Standard number of cylinder segments

        // Robe Width values
        public const short rfLRAIL = 1;                  // Width matches "Length" Rail to rail.
        public const short rfLEGS = 2;                  // Width matches "Length" Between Legs.
        public const short rfROBE_FILLU = 4;                  // Robe Item has filler off side.
        public const short rfROBE_FILLW = 8;                  // Full wall filler.
        public const short rfROBE_FULLHT = 16;                 // Robe Full Height
        /// <summary>
        /// rfTD175 through rfPLINTH_NONE continue the power-of-two sequence, so each rf value holds
        /// its own bit and several can be OR-ed into one short and tested with a mask.
        /// </summary>
        public const short rfTD175 = 32;
        public const short rfROBE_HANDLEH = 64;
        public const short rfBU_HANDLEH = 128;
        public const short rfBU_HANDLEM = 256;
        public const short rfPLINTH_NONE = 512;
        public static bool DebugMode = false;
        #endregion
        public static bool Printing = false;
        /// <summary>
        /// Static initializers run in textual order and DebugMode is declared above, so this starts
        /// as true while DebugMode is false.
        /// </summary>
        public static bool Encrypt = !DebugMode;
        /// <summary>
        /// These three are set while a design is read by ImportFile or MergeFile and keep the
        /// values of the last file read; the error box for a failed read shows FileAppVersion and
        /// FileAppMinorVersion.
        /// </summary>
        public static int FileFormatVersion;
        public static int FileAppVersion;
        public static int FileAppMinorVersion;
        public static frm_Display FMain;
        /// <summary>
        /// When null, assets are read from disk. LoadFile sets it when it opens an export archive
        /// and clears it when it opens a plain design file, which switches AssetExists and GetAsset
        /// between the two sources.
        /// </summary>
        public static ZipFile ArchiveAssets = null;
        public static drawClass2D Draw2D;
        public static CDefaults Def;
        public static CUnitList UnitList;
        public static CUnitList LightList;
        public static CExtrasList XList;
        public static CFaceBuilder FaceBuilder;
        public static CScene Scene;
        public static CSelection Selection;

        /// <summary>
        /// FULL is 0, PLUS is 1 and PLANNER is 2; the values only serve as dictionary keys in
        /// enabledFeatures.
        /// </summary>
        public enum Features
        {
            FULL = 0,

            // paid extras
            PLUS,
            PLANNER
        };

        /// <summary>
        /// Only EnableFeature and ClearFeatures change this map. A feature with no entry counts as
        /// disabled.
        /// </summary>
        private static Dictionary<Features, bool> enabledFeatures = new Dictionary<Features, bool>();

        public static DeskMetrics.Watcher deskmetrics = new DeskMetrics.Watcher();

        public static Licensing licenseManager = new Licensing();

        #region "Application"

        /// <summary>
        /// ImportFile replaces this object with a fresh CRoom for each load and puts the previous
        /// one back if the load fails.
        /// </summary>
        public static CRoom Room = new CRoom();
        public static CStyleManager cMan = new CStyleManager();
        public static CSnap SnapMan = new CSnap();
        public static bool newUnitList = false;


        public static bool IsFull()
        {
            return HasFeature(Features.FULL);
        }


        /// <summary>
        /// As written, IsViewer returns true, so this yields false whatever features are enabled.
        /// </summary>
        public static bool IsTrial()
        {
            return ((!IsFull()) && (!IsViewer()));
        }

        public static bool HasPlanner()
        {
            return HasFeature(Features.PLANNER);
        }

        public static bool HasPlus()
        {
            return HasFeature(Features.PLUS);
        }


        public static bool IsViewer()
        {
            return true;
        }


        /// <summary>
        /// With both Plus and Planner enabled and a base name of "9.6.0", the result is "9.6.0v
        /// with Planner"; with neither, it is just the base name.
        /// </summary>
        public static string VersionName()
        {
            string Name = "";
            if (HasPlus())
                Name = "v";
            if (HasPlanner())
                Name += " with Planner";
            return BaseVersionName() + Name;
        }

        public static string BaseVersionName()
        {
            // Joins Major, Minor and Revision from the assembly information and leaves out the
            // Build number.
            return My.MyProject.Application.Info.Version.Major + "." + My.MyProject.Application.Info.Version.Minor + "." + My.MyProject.Application.Info.Version.Revision;
        }

        [STAThread()]
        public static void Main()
        {
            // Starts the usage tracker before anything else, so the feature event below and any
            // TrackError calls made during startup are recorded.
            deskmetrics.Start("YOUR_DESKMETRICS_APP_ID", productName + " - " + BaseVersionName());
            Application.EnableVisualStyles();
            // The branches are checked in order and only the first match sends an event. A build
            // with both Planner and Plus is reported once as "Planner & Plus" and not again as
            // either one alone.
            if (IsTrial())
                deskmetrics.TrackEvent("Features", "{\"Trial\" : true }");
            else if (IsViewer())
                deskmetrics.TrackEvent("Features", "{\"Viewer\" : true }");
            else if (HasPlanner() && HasPlus())
                deskmetrics.TrackEvent("Features", "{\"Planner & Plus\" : true }");
            else if (HasPlanner())
                deskmetrics.TrackEvent("Features", "{\"Planner\" : true }");
            else if (HasPlus())
                deskmetrics.TrackEvent("Features", "{\"Plus\" : true }");
            else
                deskmetrics.TrackEvent("Features", "{\"Standard\" : true }");

            if (IsTrial())
                MessageBox.Show("Note: This Trial Version has Save/Print/Export disabled\r\nand 3D renders will present with an overlaid watermark.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // The converter check runs only for full builds; a failure is tracked and shown, but
            // startup continues.
            if (IsFull() && !BaseReader.ConversionSupported())
            {
                TrackError("Converter not found");
                Interaction.MsgBox("File converter not found, previous design files cannot be opened!", MsgBoxStyle.OkOnly, "Converter Missing!");
            }
            // Viewer builds skip the data-file and access checks and never build the unit lists,
            // so UnitList, LightList and XList stay null there.
            if (!IsViewer())
            {
                if (!CheckFiles())
                    ProjectData.EndApp();
            }
            // Def has to exist before CheckAccessRights, which reads Def.StorePath, and before
            // CheckColorDepth, which reads Def.Show16BitMsg.
            Def = new CDefaults();

            if (!IsViewer() && !CheckAccessRights())
                ProjectData.EndApp();

            CheckColorDepth();
            if (!IsViewer())
            {
                UnitList = new CUnitList("Units");
                LightList = new CUnitList("Lights");
                XList = new CExtrasList();
            }
            // The drawing helper, the selection and the form are built after the checks, and in
            // that order, and FMain is built before Application.Run hands it control.
            Draw2D = new drawClass2D();
            Selection = new CSelection();
            FMain = new frm_Display();
            FMain.Init(DebugMode);

            // Blocks until the main form closes; only then is the metrics session stopped.
            Application.Run(FMain);

            deskmetrics.Stop();
        }
        #endregion

        public static void TrackError(string e)
        {
            // The text is inserted as the single key of a small JSON object whose value is true,
            // in the same shape as the feature events sent from Main.
            deskmetrics.TrackEvent("Errors", "{\"" + e + "\" : true }");
        }

        public static void LogMessage(string message)
        {
            // Messages sent before the main form exists, such as those logged during startup
            // checks, are dropped.
            if (FMain != null)
                FMain.LogMessage(message);
        }

        #region "Assets"

        public static string softwareType()
        {
            switch (productIdentifier)
            {
                case 1029359743: // Bedroom
                    return "Bedroom";

                case 440242131: // Kitchen
                    return "Kitchen";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Resolves the name the same way GetAsset does, so a true result means GetAsset will find
        /// the same archive entry or disk file.
        /// </summary>
        public static bool AssetExists(string Filename)
        {
            if (ArchiveAssets != null)
            {
                // Archive entries are looked up by their lower-cased path, so the resolved name is
                // lower-cased before the indexer is used.
                Filename = ExpandAssetPath(Filename, true).ToLower();
                return ArchiveAssets[Filename] != null;
            }
            else
            {
                Filename = ExpandAssetPath(Filename);
                return File.Exists(Filename);
            }

        }

        public static string ExpandAssetPath(String fileName, bool archivedPath = false)
        {
            // The lower-case placeholders are first rewritten in upper case, so the replacements
            // below match either spelling.
            fileName = fileName.Replace("[user_path]", "[USER_PATH]");
            fileName = fileName.Replace("[app_path]", "[APP_PATH]");
            // In archive mode the placeholders become archive-relative folders and are replaced
            // anywhere in the name. For example, "[app_path]\Wood\oak.jpg" becomes
            // "\Textures\Wood\oak.jpg" before the caller lower-cases it.
            if (archivedPath)
            {
                fileName = fileName.Replace("[USER_PATH]", @"\Textures\User");
                fileName = fileName.Replace("[APP_PATH]", @"\Textures");
            }
            else if (fileName.StartsWith("[USER_PATH]"))
                fileName = fileName.Replace("[USER_PATH]", Def.StorePath + @"\Textures");
            else if (fileName.StartsWith("[APP_PATH]"))
                fileName = fileName.Replace("[APP_PATH]", modFunctions.AppPath() + @"\Textures");
            else
                fileName = modFunctions.AppPath() + fileName;
            return fileName;
        }

        public static Stream GetAsset(string Filename)
        {
            // The asset is always copied into memory, so the caller gets a seekable stream that
            // does not keep the archive or the disk file open.
            var stream = new MemoryStream();
            if (ArchiveAssets != null)
            {
                Filename = ExpandAssetPath(Filename, true).ToLower();
                ArchiveAssets[Filename].Extract(stream);
            }
            else
            {
                Filename = ExpandAssetPath(Filename);
                using (Stream prestream = File.Open(Filename, FileMode.Open, FileAccess.Read))
                    CopyToStream(prestream, stream);
            }
            // Extraction and copying leave the position at the end of the stream, so it is rewound
            // before it is returned.
            stream.Position = 0; // return to start
            return stream;

        }

        public static void CopyToStream(Stream input, Stream output)
        {
            byte[] buffer = new byte[1024];
            int bufferSize = 1024;

            // Read returns the number of bytes it read, and that count is both written out and
            // used as the next request size; the loop ends when Read returns 0.
            while ((bufferSize = input.Read(buffer, 0, bufferSize)) != 0)
                output.Write(buffer, 0, bufferSize);
        }
        #endregion

        #region "File"
        public static bool LoadFile(string Filename)
        {
            var Raised = default(bool);
            try
            {
                // Path.GetExtension includes the leading dot, which Substring(1) strips before a
                // case-insensitive compare with the export extension. A name with no extension
                // makes Substring throw, and the catch below reports it.
                if ((string.Compare(Path.GetExtension(Filename).Substring(1), Def.ExportExt, true) == 0))
                {
                    // Trial builds do not open export archives; the method then returns false
                    // without any message.
                    if (!(IsTrial()))
                    {
                        LogMessage("Opening archive... " + Filename);
                        // ArchiveAssets stays open after the load, so textures named in the design
                        // are later read from this zip through GetAsset.
                        ArchiveAssets = new ZipFile(Filename);
                        // construct a temp filenames 
                        var ms = new MemoryStream();
                        // The design inside the archive is stored as "Design." plus the normal
                        // file extension. It is extracted to a temporary file because ImportFile
                        // reads from a path.
                        ArchiveAssets["Design." + Def.FileExt].Extract(ms);
                        ms.Position = 0; // return to start
                        var tempfilename = My.MyProject.Computer.FileSystem.GetTempFileName();
                        FileStream output = new FileStream(tempfilename, FileMode.Create);
                        byte[] buffer = ms.ToArray();
                        output.Write(buffer, 0, buffer.Length);
                        output.Close();

                        Raised = ImportFile(tempfilename);
                    }
                }
                else
                {
                    LogMessage("Opening file... " + Filename);
                    // Clearing the archive sends later asset lookups back to the disk.
                    ArchiveAssets = null;
                    Raised = ImportFile(Filename);
                }
            }

            catch (Exception ex)
            {
                TrackError("Error opening file");
                MessageBox.Show("Error opening file...\r\n\r\n" + ex.Message);
            }
            return Raised;
        }

        private static bool ImportFile(string fileName)
        {
            var Success = default(bool);
            // The current room is kept so that a failed read can restore it and leave the open
            // design as it was.
            CRoom sroom = Room;
            Room = new CRoom();
            DesignFile design = new DesignFile(fileName);
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                int fVersion = design.version.FileVersion;
                // Only file format versions 6 through 10 are accepted. Any other value is tracked
                // and thrown as "Version Error", which FileErrorMsgBox turns into the version
                // message.
                if ((fVersion < 6 | fVersion > 10))
                {
                    TrackError("Version Error - " + fVersion.ToString());
                    throw new Exception("Version Error");
                }
                FileFormatVersion = fVersion;
                FileAppVersion = design.version.Major;
                FileAppMinorVersion = design.version.Minor;

                LogMessage("App Version v" + FileAppVersion.ToString() + "." + FileAppMinorVersion.ToString() + ", File Version v" + FileFormatVersion.ToString());

                //• Read the Handle of Design File
                Room.FileRead(design, false);
                // • Read text styles
                cMan.FileRead(design, fVersion);

                // Viewer builds do not clear deleted items from the selection before the view is
                // reset and zoomed to the new room.
                if (!IsViewer())
                    Selection.ClearDeleted();
                Draw2D.KillSelection();
                Draw2D.ZoomAll();
                Success = true;
            }
            catch (Exception ex)
            {
                Room = sroom;
                Draw2D.Regen();
                FileErrorMsgBox(false, ex, FileAppVersion.ToString() + "." + FileAppMinorVersion.ToString());
            }
            finally
            {
                // The dirty flag is cleared whether the import succeeds or fails.
                Def.Dirty = false;
                Cursor.Current = Cursors.Default;
            }
            return Success;
        }
        public static bool ExportFile(string pFileName, bool pSelection, string type)
        {
            Cursor.Current = Cursors.WaitCursor;
            CRoomExport export = default;
            var success = default(bool);
            try
            {
                // The factory picks the exporter from the type string. ThreadAbortException is
                // swallowed without a message, and success then stays false.
                export = CRoomCompressedExport.Create(type, Room, cMan);
                export.FileName = pFileName;
                export.IncludeSelection = pSelection;
                success = export.Export();
            }
            catch (System.Threading.ThreadAbortException tex) { }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, "Save Export Error");
            }

            Cursor.Current = Cursors.Default;
            return success;
        }
        public static bool MergeFile(string Filename)
        {
            var Success = default(bool);
            // Unlike ImportFile, merging reads into the existing Room with the merge flag set and
            // does not save or restore the previous room on failure.
            DesignFile design = new DesignFile(Filename);
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                int fVersion = design.version.FileVersion;
                if ((fVersion < 6 | fVersion > 10))
                    throw new Exception("Version Error");
                FileFormatVersion = fVersion;
                // For format versions below 10, the file version number also stands in for the app
                // major version. From version 10 on, the major version comes from the file header.
                FileAppVersion = fVersion;
                if (FileFormatVersion >= 10)
                {
                    FileAppVersion = design.version.Major;
                }

                FileAppMinorVersion = design.version.Minor;

                //• Read the Handle of Design File
                Room.FileRead(design, true);
                Draw2D.ZoomAll();
                Success = true;
            }
            catch (Exception ex)
            {
                FileErrorMsgBox(true, ex, FileAppVersion.ToString() + "." + FileAppMinorVersion.ToString());
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return Success;
        }
        public static bool SaveFile(string pFileName, bool pSelection)
        {
            var Success = false;
            // Saving happens only in full builds; otherwise nothing is written and the method
            // returns false.
            if (IsFull())
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    CRoomExport export = new CRoomExport(Room, cMan);
                    export.FileName = pFileName;
                    export.IncludeSelection = pSelection;
                    Success = export.Export();

                    // Only saving the whole design clears the dirty flag. Saving just the
                    // selection leaves it unchanged.
                    if (!pSelection)
                        Def.Dirty = false;
                }
                catch (Exception ex)
                {
                    Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, "Save File Error");
                }
                Cursor.Current = Cursors.Default;
            }
            return Success;
        }

        public static void UnLoadSample()
        {
            Draw2D.RestoreRoom();
        }
        #endregion

        private static void FileErrorMsgBox(bool fMerge, Exception ex, string Version)
        {
            MsgBoxStyle Stype = MsgBoxStyle.Critical;
            string Title;

            if (fMerge)
                Title = "Merge File";
            else
                Title = "Open File";

            TrackError("File Error - " + ex.Message);
            string emessage;
            // is it a plans.def error
            if (Strings.InStr(ex.Message, "Plans.def", CompareMethod.Text) > 0)
                emessage = ex.Message;
            else
            {
                switch ((ex.Message ?? "").ToLowerInvariant())
                {
                    case "merge error":
                        // A "merge error" is shown with the Information icon rather than Critical,
                        // pointing the user to Merge File.
                        emessage = "This file has no walls and can only be opened using Merge File";
                        Stype = MsgBoxStyle.Information;
                        break;
                    case "version error":
                        emessage = "Version " + Version + " file cannot be opened in this version of " + My.MyProject.Application.Info.Title;
                        break;
                    default:
                        emessage = "Error reading file";
                        break;
                }
            }

            Interaction.MsgBox(emessage, Stype, Title);
        }

        public static void ReportFileReadError(string Filename, string ErrorMessage = "")
        {
            var Message = "Error reading file: " + Filename;
            if (!string.IsNullOrEmpty(ErrorMessage))
                Message += "\r\n" + ErrorMessage;
            Interaction.MsgBox(Message, MsgBoxStyle.Critical);
        }

        public static void ReportFileMissing(string Filename)
        {
            var Message = "File missing: " + Filename + "\r\nYou may have to re-install the software";
            Interaction.MsgBox(Message, MsgBoxStyle.Critical);
        }


        private static void AllowWrite(string Filename)
        {
            if (modFunctions.FileExists(Filename))
            {
                var Attrib = FileSystem.GetAttr(Filename);
                // A read-only attribute is cleared first. The file is then opened for read/write
                // and closed at once, so a file that cannot be written throws here.
                if ((Attrib & FileAttribute.ReadOnly) > 0)
                    FileSystem.SetAttr(Filename, Attrib & ~FileAttribute.ReadOnly);
                var bw = new BinaryWriter(File.Open(Filename, FileMode.Open, FileAccess.ReadWrite));
                bw.Close();
            }
        }

        /// <summary>
        /// The editor's data files must be beside the program; the first missing one is reported.
        /// </summary>
        private static bool CheckFiles()
        {
            // Files are checked in order, and only the first missing file is reported before the
            // method returns false.
            foreach (string name in new string[] { "Units.dat", "Lights.dat", "Extras.dat", "Default.sch" })
            {
                if (!modFunctions.FileExists(modFunctions.AppPath() + @"\" + name))
                {
                    ReportFileMissing(modFunctions.AppPath() + @"\" + name);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The user's files in the store path must be writable.
        /// </summary>
        private static bool CheckAccessRights()
        {
            try
            {
                // Any file that cannot be made writable throws out of AllowWrite; the message is
                // shown and false makes Main end the application. Files that do not exist are
                // skipped.
                foreach (string name in new string[] { "Units.cst", "Lights.cst", "Extras.cst", "User.sch", "User.kpl" })
                    AllowWrite(Def.StorePath + @"\" + name);
                return true;
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical);
                return false;
            }
        }

        // return colour depth disregarding multi screen
        public static int ColorDepth()
        {
            var ColorDepth = Screen.PrimaryScreen.BitsPerPixel;
            return ColorDepth;
        }

        private static void CheckColorDepth()
        {
            var ColorDepth = modMain.ColorDepth();
            // Below 16 bits the 8-bit warning is always shown. At exactly 16 bits it is shown only
            // when Def.Show16BitMsg is set, and deeper colour shows nothing.
            if ((ColorDepth < 16))
            {
                var F = new frmMessage(frmMessage.msgtype.mt8bit);
                using (F)
                    F.ShowDialog();
            }
            else if ((ColorDepth == 16))
            {
                if ((Def.Show16BitMsg))
                {
                    var F = new frmMessage(frmMessage.msgtype.mt16Bit);
                    using (F)
                        F.ShowDialog();
                }
            }
        }

        public static StreamReader GetStyleResource(string filename)
        {
            // Resource names are the file name with the "LORDETRA." prefix. A name with no
            // matching resource gives a null stream, and the StreamReader constructor throws
            // ArgumentNullException for it.
            return new StreamReader(Assembly.GetEntryAssembly().GetManifestResourceStream("LORDETRA." + filename));
        }

        public static System.Drawing.Image LogoImage()
        {
            return My.Resources.Resources.VRKitchen;
        }

        public static System.Drawing.Image SplashImage()
        {
            return My.Resources.Resources.Kitchen;
        }

        #region Features

        private static bool HasFeature(Features f)
        {
            // A feature with no dictionary entry counts as disabled.
            if (enabledFeatures.ContainsKey(f))
                return enabledFeatures[f];
            return false;
        }

        public static void ClearFeatures()
        {
            enabledFeatures.Clear();
        }

        public static void EnableFeature(Features f)
        {
            // Removing any existing entry before Add means enabling a feature twice does not throw
            // a duplicate-key exception.
            if (enabledFeatures.ContainsKey(f))
                enabledFeatures.Remove(f);
            enabledFeatures.Add(f, true);
        }
        #endregion

        /// <summary>
        /// Basic container for a list box entry
        /// </summary>
        public struct TListItem
        {
            /// <summary>
            /// ToString shows only Text and Description; RecNo and Group are carried with the entry
            /// for the code that fills and reads the list.
            /// </summary>
            public string Text;
            public string Description;
            public int RecNo;
            public string Group;

            /// <summary>
            /// Chaining to this() sets every field to its default first, so Group stays null when
            /// this overload is used.
            /// </summary>
            public TListItem(string _Text, string _Description, int _RecNo)
            : this()
            {
                Text = _Text;
                Description = _Description;
                RecNo = _RecNo;
            }
            public TListItem(string _Text, string _Description, int _RecNo, string _Group)
            : this()
            {
                Text = _Text;
                Description = _Description;
                RecNo = _RecNo;
                Group = _Group;
            }

            public override string ToString()
            {
                // With a description present, the two parts are joined by a tab, for example "Base
                // 600\tSingle door".
                if (string.IsNullOrEmpty(Description))
                    return Text;
                else
                    return Text + "\t" + Description;
            }
        }
    }
}
