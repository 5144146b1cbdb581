/*
 * Holds the program-wide layout, display, printing, pricing and export settings, the style name
 * tables and the user's storage folders. The constructor gives every setting a built-in default
 * and then calls Init. Init first prepares the folders under My Documents, then loads four style
 * tables that have one entry per line, and then overwrites each default with any value stored
 * under the application title's Settings section. After that, each property setter that gets a new
 * value writes it straight back under the same key, so the key strings in Init and in the setters
 * must match. Branding resources are looked up on first use and cached.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA
{
    partial class CDefaults
    {
        /// <summary>
        /// Saved as its integer value (wsSmall 0, wsMedium 1, wsFullScreen 2), so adding a member
        /// anywhere but the end changes what already saved values mean.
        /// </summary>
        public enum winsize
        {
            wsSmall,
            wsMedium,
            wsFullScreen
        };
        private int mCornWidth;
        private int mCornHeight;
        private int mWUnitDFL;      // Default width for a standard unit
        private int mLRailHeight;   // Default height for locating (warming) rails
        private int mSurfHeight;    // Default surface thickness (Worktops ...)
        private int mWorktopOverhang; // Worktop Overhang
        private int mSDFL;          //  "    "    "  "  standard  (de'fault) unit
        private int mPLHeight;      // Default kickboard height
        private short mFlags;       // Settings flags for layout
        private string mFileDirectory;  // Working Directory
        /// <summary>
        /// Root folder for user data: My Documents plus the application title, set by SetUpPaths
        /// before anything else in Init runs.
        /// </summary>
        private string mStorePath;
        private bool mShowDims;
        private short mGridX;
        private short mGridY;
        private bool mDisplayInches;
        private int mDetail3D;
        private int mAmbient;
        private int mDiffuse;
        private bool mAutoWorktop;
        private bool mUseHW;
        private bool mShow3DMsg;
        private bool mShow16BitMsg;
        private bool mfDirty;       // True if settings need to be saved
        private winsize mSize3D;
        private InitialViewType mInitialView;
        private bool mReflections;
        private bool mPrintUnitCodes;
        private bool mHighResPrinting;
        private bool mAlignCarcass;
        private bool mExportExtras;
        private bool mExportPrices;
        private bool mAddVAT;
        private float mVATRate;
        private string mCurrency;

        /// <summary>
        /// Unit codes queued by AddHandError; null until the first one is added, and null again
        /// after ShowHandErrors reports them.
        /// </summary>
        private Microsoft.VisualBasic.Collection mColHandErrors;

        /// <summary>
        /// Cached result of ClientBranding; stays null when no branding resources are found.
        /// </summary>
        private ResourceManager brandingResources;
        /// <summary>
        /// Set once ClientBranding has searched, so the search runs at most once per instance even
        /// when it found nothing.
        /// </summary>
        private bool brandingLoaded;
        /// <summary>
        /// Counter read and advanced only by the Show3DMsg getter; starts at 0 and stops at 2.
        /// </summary>
        private int av;

        /// <summary>
        /// Style tables filled by the Read methods during Init, one element per line of the
        /// matching .dat resource, in file order; the lookup methods and list builders index them
        /// directly.
        /// </summary>
        private string[] mDoorStyles;
        private string[] mHandleStyles;
        private string[] mDoorTypes;
        private string[] mViews;
        /// <summary>
        /// Saved as its integer by the InitialView setter and cast back in Init, so these explicit
        /// numbers must stay fixed.
        /// </summary>
        public enum InitialViewType
        {
            EyeLevel = 0,
            BirdsEye = 1,
            Stored = 2
        }
        /// <summary>
        /// Every default must be assigned before Init runs, because Init passes each current value
        /// as the fallback for its stored setting; a setting that was never saved keeps the value
        /// given here.
        /// </summary>
        public CDefaults()
        {
            //  Set initial values here
            mCornWidth = 40;
            mCornHeight = 40;
            mWUnitDFL = 2115;
            mLRailHeight = 75;
            mSurfHeight = 30;
            mWorktopOverhang = 40;
            mSDFL = 870;
            mPLHeight = 150;
            mFlags = 0;
            mShowDims = true;
            mGridX = 100;
            mGridY = 100;
            mDisplayInches = false;
            mDetail3D = 5;
            mAmbient = 6;
            mDiffuse = 8;
            mAutoWorktop = false;
            mUseHW = false;
            mShow3DMsg = true;
            mShow16BitMsg = true;
            mSize3D = winsize.wsMedium;
            mInitialView = InitialViewType.EyeLevel;
            mReflections = false;
            mPrintUnitCodes = true;
            mHighResPrinting = false;
            mAlignCarcass = true;
            mExportExtras = true;
            mExportPrices = false;
            mAddVAT = true;
            mVATRate = 20;
            mCurrency = "£";
            // Init can end the application if the storage folder cannot be made or a style table
            // has no lines.
            Init();
        }
        /// <summary>
        /// Sets up the folders and reads the style tables, then the saved settings: each one the
        /// setters below saved replaces the default the constructor gave it.
        /// </summary>
        private void Init()
        {
            string AppTitle = My.MyProject.Application.Info.Title;
            // Runs first so that mStorePath and mFileDirectory are set before anything else uses
            // them.
            SetUpPaths();
            // Each reader ends the application if its table is empty, so after these four calls
            // every style array has at least one element.
            ReadDoorStyles();
            ReadHandleStyles();
            ReadViews();
            ReadDoorTypes();
            // Each stored value comes back as a string that Conversions turns into the field's
            // type; stored text that does not convert makes the call throw out of the constructor.
            // The keys must match the setters', including those that differ from the property
            // name: Cornheight, RoomFlags and Inches.
            mCornWidth = Conversions.ToInteger(Interaction.GetSetting(AppTitle, "Settings", "CornWidth", Conversions.ToString(mCornWidth)));
            mCornHeight = Conversions.ToInteger(Interaction.GetSetting(AppTitle, "Settings", "Cornheight", Conversions.ToString(mCornHeight)));
            mPLHeight = Conversions.ToInteger(Interaction.GetSetting(AppTitle, "Settings", "PLHeight", Conversions.ToString(mPLHeight)));
            mSDFL = Conversions.ToInteger(Interaction.GetSetting(AppTitle, "Settings", "sDFL", Conversions.ToString(mSDFL)));
            mWUnitDFL = Conversions.ToInteger(Interaction.GetSetting(AppTitle, "Settings", "wunitDFL", Conversions.ToString(mWUnitDFL)));
            mLRailHeight = Conversions.ToInteger(Interaction.GetSetting(AppTitle, "Settings", "lRailHeight", Conversions.ToString(mLRailHeight)));
            mSurfHeight = Conversions.ToInteger(Interaction.GetSetting(AppTitle, "Settings", "surfHeight", Conversions.ToString(mSurfHeight)));
            mDetail3D = Conversions.ToInteger(Interaction.GetSetting(AppTitle, "Settings", "Detail3D", Conversions.ToString(mDetail3D)));
            mGridX = Conversions.ToShort(Interaction.GetSetting(AppTitle, "Settings", "GridX", Conversions.ToString(mGridX)));
            mGridY = Conversions.ToShort(Interaction.GetSetting(AppTitle, "Settings", "GridY", Conversions.ToString(mGridY)));
            mFlags = Conversions.ToShort(Interaction.GetSetting(AppTitle, "Settings", "RoomFlags", Conversions.ToString(mFlags)));
            mShowDims = Conversions.ToBoolean(Interaction.GetSetting(AppTitle, "Settings", "ShowDims", Conversions.ToString(mShowDims)));
            mDisplayInches = Conversions.ToBoolean(Interaction.GetSetting(AppTitle, "Settings", "Inches", Conversions.ToString(mDisplayInches)));
            mAmbient = Conversions.ToInteger(Interaction.GetSetting(AppTitle, "Settings", "Ambient", Conversions.ToString(mAmbient)));
            mDiffuse = Conversions.ToInteger(Interaction.GetSetting(AppTitle, "Settings", "Diffuse", Conversions.ToString(mDiffuse)));
            mAutoWorktop = Conversions.ToBoolean(Interaction.GetSetting(AppTitle, "Settings", "AutoWorktop", Conversions.ToString(mAutoWorktop)));
            mUseHW = Conversions.ToBoolean(Interaction.GetSetting(AppTitle, "Settings", "UseHW", Conversions.ToString(mUseHW)));
            // Enums are kept as integers and cast back without a range check, so a stored number
            // outside the enum gives an unnamed value.
            mSize3D = (winsize)Conversions.ToInteger(Interaction.GetSetting(AppTitle, "Settings", "Size3D", Conversions.ToString((int)mSize3D)));
            mInitialView = (InitialViewType)Conversions.ToInteger(Interaction.GetSetting(AppTitle, "Settings", "InitialView", Conversions.ToString((int)mInitialView)));
            mReflections = Conversions.ToBoolean(Interaction.GetSetting(AppTitle, "Settings", "Reflections", Conversions.ToString(mReflections)));
            mAddVAT = Conversions.ToBoolean(Interaction.GetSetting(AppTitle, "Settings", "AddVAT", Conversions.ToString(mAddVAT)));
            mVATRate = Conversions.ToSingle(Interaction.GetSetting(AppTitle, "Settings", "VATRate", Conversions.ToString(mVATRate)));
            // Currency is kept as plain text, so no conversion is needed.
            mCurrency = Interaction.GetSetting(AppTitle, "Settings", "Currency", mCurrency);
            mShow3DMsg = Conversions.ToBoolean(Interaction.GetSetting(AppTitle, "Settings", "Show3DMsg", Conversions.ToString(mShow3DMsg)));
            mWorktopOverhang = Conversions.ToInteger(Interaction.GetSetting(AppTitle, "Settings", "WorktopOverhang", Conversions.ToString(mWorktopOverhang)));
            mPrintUnitCodes = Conversions.ToBoolean(Interaction.GetSetting(AppTitle, "Settings", "PrintUnitCodes", Conversions.ToString(mPrintUnitCodes)));
            mHighResPrinting = Conversions.ToBoolean(Interaction.GetSetting(AppTitle, "Settings", "HighResPrinting", Conversions.ToString(mHighResPrinting)));
            mShow16BitMsg = Conversions.ToBoolean(Interaction.GetSetting(AppTitle, "Settings", "Show16BitMsg", Conversions.ToString(mShow16BitMsg)));
            mAlignCarcass = Conversions.ToBoolean(Interaction.GetSetting(AppTitle, "Settings", "AlignCarcass", Conversions.ToString(mAlignCarcass)));
            mExportExtras = Conversions.ToBoolean(Interaction.GetSetting(AppTitle, "Settings", "ExportExtras", Conversions.ToString(mExportExtras)));
            mExportPrices = Conversions.ToBoolean(Interaction.GetSetting(AppTitle, "Settings", "ExportPrices", Conversions.ToString(mExportPrices)));
        }
        /// <summary>
        /// Runs once, when the store folder is first made: the user files that earlier versions
        /// kept beside the program are copied into it.
        /// </summary>
        private void CopySettings()
        {
            // Files not present beside the program are skipped. CopyFile is called without
            // overwrite, which holds here because the store folder has only just been created.
            foreach (string name in new string[] { "Units.cst", "Lights.cst", "Extras.cst", "User.sch", "User.kpl" })
            {
                string source = modFunctions.AppPath() + @"\" + name;
                if (modFunctions.FileExists(source))
                {
                    My.MyProject.Computer.FileSystem.CopyFile(source, mStorePath + @"\" + name);
                }
            }
        }
        /// <summary>
        /// Plain flag that none of the setters here change; each setter saves its own value at
        /// once, so this only reflects what callers assign.
        /// </summary>
        public bool Dirty
        {
            get
            {
                return mfDirty;
            }
            set
            {
                mfDirty = value;
            }
        }
        public int CornWidth
        {
            get
            {
                return mCornWidth;
            }
            set
            {
                // Like every setter below, this writes to the stored settings only when the value
                // actually changes, and writes at once; assigning the current value does nothing.
                if (mCornWidth != value)
                {
                    mCornWidth = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "CornWidth", Conversions.ToString(mCornWidth));
                }
            }
        }
        public int CornHeight
        {
            get
            {
                return mCornHeight;
            }
            set
            {
                if (mCornHeight != value)
                {
                    mCornHeight = value;
                    // The key is spelt Cornheight, matching the read in Init.
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "Cornheight", Conversions.ToString(mCornHeight));
                }
            }
        }
        public int PLHeight
        {
            get
            {
                return mPLHeight;
            }
            set
            {
                if (mPLHeight != value)
                {
                    mPLHeight = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "PLHeight", Conversions.ToString(mPLHeight));
                }
            }
        }
        public int sDFL
        {
            get
            {
                return mSDFL;
            }
            set
            {
                if (mSDFL != value)
                {
                    mSDFL = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "sDFL", Conversions.ToString(mSDFL));
                }
            }
        }
        public int wUnitDFL
        {
            get
            {
                return mWUnitDFL;
            }
            set
            {
                if (mWUnitDFL != value)
                {
                    mWUnitDFL = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "wunitDFL", Conversions.ToString(mWUnitDFL));
                }
            }
        }
        public int lRailHeight
        {
            get
            {
                return mLRailHeight;
            }
            set
            {
                if (mLRailHeight != value)
                {
                    mLRailHeight = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "lRailHeight", Conversions.ToString(mLRailHeight));
                }
            }
        }
        public int surfHeight
        {
            get
            {
                return mSurfHeight;
            }
            set
            {
                if (mSurfHeight != value)
                {
                    mSurfHeight = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "surfHeight", Conversions.ToString(mSurfHeight));
                }
            }
        }
        public int Detail3D
        {
            get
            {
                return mDetail3D;
            }

            set
            {
                if (value != mDetail3D)
                {
                    mDetail3D = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "Detail3D", Conversions.ToString(mDetail3D));
                }
            }
        }
        /// <summary>
        /// Stored as a short; Init reads it back with ToShort, so a saved value outside the short
        /// range throws there.
        /// </summary>
        public short GridX
        {
            get
            {
                return mGridX;
            }

            set
            {
                if (value != mGridX)
                {
                    mGridX = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "GridX", Conversions.ToString(mGridX));
                }
            }
        }
        public short GridY
        {
            get
            {
                return mGridY;
            }

            set
            {
                if (value != mGridY)
                {
                    mGridY = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "GridY", Conversions.ToString(mGridY));
                }
            }
        }
        public short Flags
        {
            get
            {
                return mFlags;
            }
            set
            {
                if (mFlags != value)
                {
                    mFlags = value;
                    // Stored under RoomFlags, the key Init reads it from.
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "RoomFlags", Conversions.ToString(mFlags));
                }
            }
        }
        public bool ShowDims
        {
            get
            {
                return mShowDims;
            }
            set
            {
                if (mShowDims != value)
                {
                    mShowDims = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "ShowDims", Conversions.ToString(mShowDims));
                }
            }
        }
        public bool DisplayInches
        {
            get
            {
                return mDisplayInches;
            }
            set
            {
                if (mDisplayInches != value)
                {
                    mDisplayInches = value;
                    // Stored under the key Inches, not the property name.
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "Inches", Conversions.ToString(mDisplayInches));
                }
            }
        }
        public int Ambient
        {
            get
            {
                return mAmbient;
            }

            set
            {
                if (value != mAmbient)
                {
                    mAmbient = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "Ambient", Conversions.ToString(mAmbient));
                }
            }
        }
        public int Diffuse
        {
            get
            {
                return mDiffuse;
            }

            set
            {
                if (value != mDiffuse)
                {
                    mDiffuse = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "Diffuse", Conversions.ToString(mDiffuse));
                }
            }
        }
        public bool AutoWorktop
        {
            get
            {
                return mAutoWorktop;
            }
            set
            {
                if (mAutoWorktop != value)
                {
                    mAutoWorktop = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "AutoWorktop", Conversions.ToString(mAutoWorktop));
                }
            }
        }
        public bool UseHW
        {
            get
            {
                return mUseHW;
            }
            set
            {
                if (mUseHW != value)
                {
                    mUseHW = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "UseHW", Conversions.ToString(mUseHW));
                }
            }
        }
        public winsize Size3D
        {
            get
            {
                return mSize3D;
            }

            set
            {
                if (value != mSize3D)
                {
                    mSize3D = value;
                    // Saved as the enum's integer so that Init can cast it back.
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "Size3D", Conversions.ToString((int)mSize3D));
                }
            }
        }
        public InitialViewType InitialView
        {
            get
            {
                return mInitialView;
            }
            set
            {
                if (mInitialView != value)
                {
                    mInitialView = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "InitialView", Conversions.ToString((int)mInitialView));
                }
            }
        }
        public bool Reflections
        {
            get
            {
                return mReflections;
            }
            set
            {
                if (mReflections != value)
                {
                    mReflections = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "Reflections", Conversions.ToString(mReflections));
                }
            }
        }
        /// <summary>
        /// IndexerName makes this indexer appear to other .NET languages as DoorStyle instead of
        /// the default Item; C# callers still use this[index].
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("DoorStyle")]
        public string this[short index]
        {
            get
            {
                // Indexes straight into the table read from Styles.dat, so index must lie from 0
                // to MaxDoorStyleIndex or the array access throws.
                string tmp = mDoorStyles[Convert.ToInt32(index)];
                // A suffix is added when cMan reports an inset frame for this style and
                // PlainDrawer is false; a style whose line is a plain name then shows as that name
                // followed by Profiled Drawer. BuildDoorList adds the raw names without it.
                if (modMain.cMan.InsetFrame(index) && !modMain.cMan.PlainDrawer)
                {
                    tmp = tmp + " Profiled Drawer";
                }
                return tmp;
            }
        }
        public string HandleStyle(short index)
        {
            // Returns the raw line from Handles.dat; valid indexes run from 0 to
            // MaxDrawerHandleIndex.
            string tmp = mHandleStyles[Convert.ToInt32(index)];
            return tmp;
        }
        public string View(short index)
        {
            string tmp = mViews[Convert.ToInt32(index)];
            return tmp;
        }
        public string DoorType(short index)
        {
            string tmp = mDoorTypes[Convert.ToInt32(index)];
            return tmp;
        }
        public int MaxDoorStyleIndex
        {
            // UBound gives the highest index, one less than the count: 8 lines in Styles.dat give
            // 7.
            get { return Information.UBound((Array)mDoorStyles, 1); }
        }
        public int MaxDoorHandleIndex
        {
            // Leaves out the last handle line, which BuildHandleList treats as the default Cup
            // handle. With 6 handle lines UBound is 5, so door handles run from 0 to 4 while
            // MaxDrawerHandleIndex allows 0 to 5.
            get { return checked(Information.UBound((Array)mHandleStyles, 1) - 1); }
        }
        public int MaxDrawerHandleIndex
        {
            get { return Information.UBound((Array)mHandleStyles, 1); }
        }
        public int MaxViews
        {
            get { return Information.UBound((Array)mViews, 1); }
        }
        public int MaxDoorTypes
        {
            get { return Information.UBound((Array)mDoorTypes, 1); }
        }
        public bool AddVAT
        {
            get
            {
                return mAddVAT;
            }
            set
            {
                if (mAddVAT != value)
                {
                    mAddVAT = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "AddVAT", Conversions.ToString(mAddVAT));
                }
            }
        }
        public float VATRate
        {
            get
            {
                return mVATRate;
            }
            set
            {
                // An exact float comparison, so any different value, however close, is saved.
                if (mVATRate != value)
                {
                    mVATRate = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "VATRate", Conversions.ToString(mVATRate));
                }
            }
        }
        public string Currency
        {
            get
            {
                return mCurrency;
            }
            set
            {
                // CompareString with false compares in binary, so a change only in letter case
                // still counts as a change and is saved.
                if (!Operators.CompareString(mCurrency, value, false).Equals(0))
                {
                    mCurrency = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "Currency", mCurrency);
                }
            }
        }
        public bool Show3DMsg
        {
            // The getter returns true at most once per instance. With av at 0, the first read
            // returns false and sets av to 1. The second read returns mShow3DMsg and sets av to 2.
            // Every later read returns false, because av stays at 2. The setter changes only the
            // saved flag, never the counter.
            get { bool rslt = mShow3DMsg && av == 1; if (av < 2) av = checked(av + 1); return rslt; }
            set
            {
                if (mShow3DMsg != value)
                {
                    mShow3DMsg = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "Show3DMsg", Conversions.ToString(mShow3DMsg));
                }
            }
        }
        public int WorktopOverhang
        {
            get
            {
                return mWorktopOverhang;
            }
            set
            {
                if (mWorktopOverhang != value)
                {
                    mWorktopOverhang = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "WorktopOverhang", Conversions.ToString(mWorktopOverhang));
                }
            }
        }
        public bool PrintUnitCodes
        {
            get { return mPrintUnitCodes; }
            set
            {
                if (mPrintUnitCodes != value)
                {
                    mPrintUnitCodes = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "PrintUnitCodes", Conversions.ToString(mPrintUnitCodes));
                }
            }
        }
        public bool HighResPrinting
        {
            get { return mHighResPrinting; }
            set
            {
                if (mHighResPrinting != value)
                {
                    mHighResPrinting = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "HighResPrinting", Conversions.ToString(mHighResPrinting));
                }
            }
        }
        public bool Show16BitMsg
        {
            get
            {
                return mShow16BitMsg;
            }
            set
            {
                if (mShow16BitMsg != value)
                {
                    mShow16BitMsg = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "Show16BitMsg", Conversions.ToString(mShow16BitMsg));
                }
            }
        }
        public bool AlignCarcass
        {
            get
            {
                return mAlignCarcass;
            }
            set
            {
                if (mAlignCarcass != value)
                {
                    mAlignCarcass = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "AlignCarcass", Conversions.ToString(mAlignCarcass));
                }
            }
        }
        public string StorePath
        {
            get
            {
                // Read-only; fixed by SetUpPaths during construction.
                return mStorePath;
            }
        }
        public string FileDirectory
        {
            get
            {
                string tmp;
                // In the full program, a saved folder that no longer exists falls back to the
                // Designs folder under StorePath. In any other mode the field is returned as
                // SetUpPaths left it, which is null when neither IsFull nor IsViewer is true.
                if (LORDETRA.modMain.IsFull())
                {
                    if (LORDETRA.modFunctions.DirectoryExists(mFileDirectory))
                    {
                        tmp = mFileDirectory;
                    }
                    else
                    {
                        tmp = mStorePath + @"\Designs";
                    }
                }
                else
                {
                    tmp = mFileDirectory;
                }
                return tmp;
            }
            set
            {
                // Only the full program keeps a chosen folder, and only when it differs from the
                // current one in a binary comparison.
                if (LORDETRA.modMain.IsFull() && !Operators.CompareString(mFileDirectory, value, false).Equals(0))
                {
                    mFileDirectory = value;
                    // Choosing the default Designs folder deletes the stored key instead of saving
                    // the path, so SetUpPaths falls back to the folder it computes under
                    // StorePath.
                    if (Operators.CompareString(mFileDirectory, mStorePath + @"\Designs", false).Equals(0))
                    {
                        Interaction.DeleteSetting(My.MyProject.Application.Info.Title, "Settings", "FileDirectory");
                    }
                    else
                    {
                        Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "FileDirectory", mFileDirectory);
                    }
                }
            }
        }
        public String ExportFilter
        {
            // Dialog filter in the description|pattern form that Windows Forms file dialogs take;
            // it is built from ExportExt so the pattern and the extension stay in step.
            get { return "VR Kitchen archive (*." + ExportExt + ")|*." + ExportExt; }
        }
        public String ExportExt
        {
            get { return "dzk"; }
        }
        public String FileFilter
        {
            // Same description|pattern form, but the extension is written out here, so it has to
            // be kept equal to FileExt by hand.
            get { return "VR Kitchen file (*.vrk)|*.vrk"; }
        }
        public String FileExt
        {
            get { return "vrk"; }
        }
        public String HelpFile
        {
            // A path beside the program as given by AppPath; nothing checks that the file exists.
            get { return modFunctions.AppPath() + @"\VRKitchen.chm"; }
        }
        public ResourceManager ClientBranding
        {
            get
            {
                // brandingLoaded is set even when nothing is found, so later calls return the
                // cached null without searching again.
                if (!brandingLoaded)
                {
                    Assembly BrandingAssembly = null; 
                    // When Branding.dll is present, only that file is searched. If loading it
                    // throws, the error is swallowed, BrandingAssembly stays null, and the
                    // program's own assembly is not tried.
                    if (File.Exists(modFunctions.AppPath() + @"\Branding.dll"))
                    {
                        // Load customized branding resources from file
                        try 
                        { 
                            BrandingAssembly = Assembly.LoadFrom(modFunctions.AppPath() + @"\Branding.dll"); 
                        }
                        catch { }
                    }
                    else
                    {
                        // Try and load customized branding resources from this assembly
                        BrandingAssembly = GetType().Assembly;
                    }

                    // The ResourceManager is made only when the assembly carries a manifest
                    // resource named exactly Branding.resources, the name it looks up for the base
                    // name Branding.
                    if (BrandingAssembly != null && Array.Exists<string>(BrandingAssembly.GetManifestResourceNames(), ClientBrandingExists))
                    {
                        // Load client specific resources (Branding.resources), which are built into a satellite library (Branding.dll).
                        brandingResources = new ResourceManager("Branding", BrandingAssembly);
                    }
                    brandingLoaded = true;
                }
                // Return client specific branding (or null if not provided)
                return brandingResources;
            }
        }
        /// <summary>
        /// Predicate for Array.Exists; the comparison is binary, so letter case must match too.
        /// </summary>
        private bool ClientBrandingExists(string s)
        {
            return Operators.CompareString(s, "Branding.resources", false).Equals(0);
        }
        public Image ClientLogo
        {
            get
            {
                // Each access goes through ClientBranding, which after its first call only returns
                // the cache.
                if (ClientBranding == null)
                    return null;

                // Return the client logo (if provided)
                Image img = null;
                try
                {
                    // ClientLogo must be stored as a byte array of image data. A missing entry, a
                    // value of another type or bytes that are not an image all end in the catch,
                    // and the result is null.
                    using (MemoryStream memStream = new MemoryStream((byte[])ClientBranding.GetObject("ClientLogo")))
                    {
                        img = Image.FromStream(memStream);
                    }
                }
                catch { }
                return img;
            }
        }
        public string ClientName
        {
            get
            {
                // Null when there is no branding; GetString also returns null when the branding
                // has no ClientName entry.
                if (ClientBranding == null)
                    return null;

                // Return the client name (if provided)
                return ClientBranding.GetString("ClientName");
            }
        }
        public string ClientInfo
        {
            get
            {
                if (ClientBranding == null)
                    return null;

                // Return the client info (if provided)
                return ClientBranding.GetString("ClientInfo");
            }
        }
        public StringReader SrPlans
        {
            // Builds a new reader over the embedded Plans text on every call; the caller owns it.
            get { return new StringReader(My.Resources.Resources.Plans); }
        }
        public StringReader SrFaces(short DoorStyleIndex)
        {
            // Picks the FacesFR text when cMan reports an inset frame for the given door style,
            // and Faces otherwise; each call returns a new reader.
            if (modMain.cMan.InsetFrame(DoorStyleIndex))
                return new StringReader(My.Resources.Resources.FacesFR);
            else
                return new StringReader(My.Resources.Resources.Faces);
        }
        public bool ExportExtras
        {
            get { return mExportExtras; }
            set
            {
                if (mExportExtras != value)
                {
                    mExportExtras = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "ExportExtras", Conversions.ToString(mExportExtras));
                }
            }
        }
        public bool ExportPrices
        {
            get { return mExportPrices; }
            set
            {
                if (mExportPrices != value)
                {
                    mExportPrices = value;
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "ExportPrices", Conversions.ToString(mExportPrices));
                }
            }
        }
        private void ReadDoorStyles()
        {
            string Line = "";
            int i = 0;
            using (StreamReader SR = modMain.GetStyleResource("Styles.dat"))
            {
                while (!SR.EndOfStream)
                {
                    // CopyArray keeps the existing elements while the array grows by one slot per
                    // line. Starting from null, the first line gives a one-element array, and n
                    // lines give an array of n.
                    mDoorStyles = (string[])Utils.CopyArray((Array)mDoorStyles, new string[checked(i + 1)]);
                    mDoorStyles[i] = SR.ReadLine();
                    i = checked(i + 1);
                }
            }
            // A table with no lines reports the file, with an empty line text, and ends the
            // application, so the other methods can rely on at least one entry.
            if (i < 1)
            {
                modMain.ReportFileReadError("Styles.dat", Line);
                ProjectData.EndApp();
            }
        }
        public void BuildDoorList(ComboBox ctl)
        {
            ctl.Items.Clear();
            int DoorIndex = 0;
            // Combo positions equal array indexes, so a SelectedIndex can be passed straight to
            // the DoorStyle indexer.
            int end = Information.UBound((Array)mDoorStyles, 1);
            for (int i = DoorIndex; i <= end; i = checked(i + 1))
            {
                ctl.Items.Add(mDoorStyles[i]);
            }
        }
        /// <summary>
        /// Same grow-by-one reading as ReadDoorStyles, applied to Handles.dat; the last line read
        /// becomes the default Cup handle that the handle limits and BuildHandleList treat apart.
        /// </summary>
        private void ReadHandleStyles()
        {
            string Line = "";

            int i = 0;
            using (StreamReader SR = modMain.GetStyleResource("Handles.dat"))
            {
                while (!SR.EndOfStream)
                {
                    mHandleStyles = (string[])Utils.CopyArray((Array)mHandleStyles, new string[checked(i + 1)]);
                    mHandleStyles[i] = SR.ReadLine();
                    i = checked(i + 1);
                }
            }
            if (i < 1)
            {
                modMain.ReportFileReadError("Handles.dat", Line);
                ProjectData.EndApp();
            }
        }
        public void BuildHandleList(ComboBox ctl, bool fIncludeCup = true)
        {
            ctl.Items.Clear();

            // don't include the default (Cup) handle
            int end = Information.UBound((Array)mHandleStyles, 1);
            int i = 0;
            // stop is one below the last index, so the loop adds every handle but the last. With 6
            // lines, end is 5 and items 0 to 4 are added; item 5 follows only when fIncludeCup is
            // true. A one-line table makes stop -1, so the loop adds nothing.
            int stop = checked(end - 1);
            for (i = 0; i <= stop; i = checked(i + 1))
            {
                ctl.Items.Add(mHandleStyles[i]);
            }
            if (fIncludeCup)
            {
                ctl.Items.Add(mHandleStyles[end]);
            }
        }
        /// <summary>
        /// Reads Views.dat the same way; an empty file ends the application.
        /// </summary>
        private void ReadViews()
        {
            string Line = "";

            int i = 0;
            using (StreamReader SR = modMain.GetStyleResource("Views.dat"))
            {
                while (!SR.EndOfStream)
                {
                    mViews = (string[])Utils.CopyArray((Array)mViews, new string[checked(i + 1)]);
                    mViews[i] = SR.ReadLine();
                    i = checked(i + 1);
                }
            }
            if (i < 1)
            {
                modMain.ReportFileReadError("Views.dat", Line);
                ProjectData.EndApp();
            }
        }
        public void BuildViewList(ComboBox ctl)
        {
            ctl.Items.Clear();
            // AddRange takes the whole table in file order, so item positions match View indexes.
            ctl.Items.AddRange(mViews);
        }
        /// <summary>
        /// Reads Doors.dat the same way; an empty file ends the application.
        /// </summary>
        private void ReadDoorTypes()
        {
            string Line = "";

            int i = 0;
            using (StreamReader SR = modMain.GetStyleResource("Doors.dat"))
            {
                while (!SR.EndOfStream)
                {
                    mDoorTypes = (string[])Utils.CopyArray((Array)mDoorTypes, new string[checked(i + 1)]);
                    mDoorTypes[i] = SR.ReadLine();
                    i = checked(i + 1);
                }
            }
            if (i < 1)
            {
                modMain.ReportFileReadError("Doors.dat", Line);
                ProjectData.EndApp();
            }
        }
        public void BuildDoorTypeList(ComboBox ctl)
        {
            ctl.Items.Clear();
            // As with views, list positions match DoorType indexes.
            ctl.Items.AddRange((object[])mDoorTypes);
        }
        private void SetUpPaths()
        {
            string AppTitle = My.MyProject.Application.Info.Title;

            try
            {
                // If My Documents cannot be found, the message is shown and the application ends
                // before mStorePath is used.
                mStorePath = My.MyProject.Computer.FileSystem.SpecialDirectories.MyDocuments;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                Interaction.MsgBox(exception.Message, MsgBoxStyle.Critical);
                ProjectData.EndApp();
                ProjectData.ClearProjectError();
            }


            // The check avoids a doubled backslash when the special folder comes back with a
            // trailing separator, such as a drive root; either way the result is that folder
            // followed by the application title.
            if (mStorePath.EndsWith(@"\"))
            {
                mStorePath = mStorePath + AppTitle;
            }
            else
            {
                mStorePath = mStorePath + @"\" + AppTitle;
            }

            // CopySettings runs only on this branch, so the user files beside the program are
            // copied into the store once, when the folder is first created.
            if (!modFunctions.DirectoryExists(mStorePath))
            {
                try
                {
                    My.MyProject.Computer.FileSystem.CreateDirectory(mStorePath);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception exception2 = ex;
                    Interaction.MsgBox(exception2.Message, MsgBoxStyle.Critical);
                    ProjectData.EndApp();
                    ProjectData.ClearProjectError();
                }
                CopySettings();
            }
            // designPath is built in every mode, but only the full program and the viewer use it
            // below.
            string designPath = mStorePath + @"\Designs";
            if (LORDETRA.modMain.IsFull())
            {
                // A folder the user chose earlier wins; without one, the Designs folder under the
                // store is the default.
                mFileDirectory = Interaction.GetSetting(AppTitle, "Settings", "FileDirectory", designPath);
                // This runs only while the store's Designs folder is missing; once the folder
                // exists, nothing is copied again.
                if (!modFunctions.DirectoryExists(designPath))
                {
                    // Create the designs folder, and copy existing designs to new folder location.
                    My.MyProject.Computer.FileSystem.CreateDirectory(designPath);
                    // A saved path that is the program's own Designs folder, or lies inside it, is
                    // dropped so the working folder moves to the new location; for example, a
                    // saved path of the program's Designs folder plus a subfolder matches the
                    // StartsWith test.
                    if ((Operators.CompareString(mFileDirectory, modFunctions.AppPath() + @"\Designs", false) == 0) ||
                        (mFileDirectory.StartsWith(modFunctions.AppPath() + @"\Designs\")))
                    {
                        Interaction.DeleteSetting(AppTitle, "Settings", "FileDirectory");
                        mFileDirectory = designPath;
                    }
                    // The program's designs are copied into the new folder whether or not the
                    // saved path was changed.
                    CopyDesigns(designPath);

                }
            }
            else if (LORDETRA.modMain.IsViewer())
            {
                // The viewer reads designs from beside the program, yet a Designs folder under the
                // store is still created.
                mFileDirectory = modFunctions.AppPath() + @"\Designs";
                if (!modFunctions.DirectoryExists(designPath))
                {
                    My.MyProject.Computer.FileSystem.CreateDirectory(designPath);
                }
            }
            if (LORDETRA.modMain.IsFull())
            {
                // Only the full program gets a Textures folder under the store.
                string textureDirectory = mStorePath + @"\Textures";
                if (!modFunctions.DirectoryExists(textureDirectory))
                {
                    // Create the textures folder
                    My.MyProject.Computer.FileSystem.CreateDirectory(textureDirectory);
                }
            }
        }
        private void CopyDesigns(string path)
        {
            Application.UseWaitCursor = true;

            string sSource = modFunctions.AppPath() + @"\Designs";
            // The source files are listed before copying so their count can decide below whether
            // to tell the user; GetFiles lists only the top level.
            var files = My.MyProject.Computer.FileSystem.GetFiles(sSource);
            try
            {
                // Any copy failure is cleared and ignored, so a partial copy goes unreported.
                My.MyProject.Computer.FileSystem.CopyDirectory(sSource, path);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            
            // Reached whether or not the copy failed, since the catch does not rethrow.
            Application.UseWaitCursor = false;

            // The notice appears only when the source held more than five files and the user's
            // working folder is the one just filled; with five or fewer files, or a different
            // saved folder, nothing is shown.
            if (files.Count > 5 && Operators.CompareString(path, mFileDirectory, false) == 0)
            {
                string message = "Your Designs Folder is now located in:\r\n(My) Documents\\" + My.MyProject.Application.Info.Title;
                Interaction.MsgBox(message, MsgBoxStyle.Information, "Folder Location");
            }
        }
        private void CopySampleDesigns()
        {
            string FileName = "";
            using (var enumerator = My.MyProject.Computer.FileSystem.GetFiles(modFunctions.AppPath() + @"\Designs").GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    FileName = modFunctions.GetFileName(current);
                    // Taking Length minus 4 characters strips a four-character extension, so
                    // Sample.vrk gives Sample. The names are compared in binary mode, so case must
                    // match.
                    string NoExt = Strings.Left(FileName, checked(FileName.Length - 4));
                    if (Operators.CompareString(NoExt, "Sample", false) == 0 || Operators.CompareString(NoExt, "VR Showroom", false) == 0)
                    {
                        // Copies into the current working folder and overwrites any file of the
                        // same name there.
                        My.MyProject.Computer.FileSystem.CopyFile(current, mFileDirectory + @"\" + FileName, true);
                    }
                }
            }
        }
        public void AddHandError(string sCode)
        {
            // The collection is made on first use. The same code can be added more than once, and
            // each copy is reported separately.
            if (mColHandErrors == null)
                mColHandErrors = new Microsoft.VisualBasic.Collection();
            mColHandErrors.Add(sCode);
        }
        public void ShowHandErrors()
        {
            if (mColHandErrors == null)
                return;
            // One message box per queued code, in the order the codes were added.
            foreach (object item in mColHandErrors)
            {
                string sCode = Conversions.ToString(item);
                string Mess = string.Format("A handed version of {0} could not be found in you unit list.", sCode);
                Mess += "\r\nThis item was moved but not handed.";
                Interaction.MsgBox(Mess, MsgBoxStyle.Exclamation);
            }
            // Clearing the collection means a later call reports only codes added after this one.
            mColHandErrors = null;
        }
    }
}
