// Compile-only declarations for gaps that open issues still have to write (see DEVELOPERS.md).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LORDETRA
{
    // Issue 4: the unit record.
    public struct TUnit
    {
        public string Code;
        public string UserCode;
        public string Description;
        public string File1;
        public string Face1;
        public string Face2;
        public short Width;
        public short Depth;
        public short Height;
        public short ExtraDim;
        public short ExtraDim2;
        public short ExtraDim3;
        public short TapOption;
        public short ShowerOption;
        public short DoorStyleIndex;
        public float Price;
        public int Flags;
        public float[] Cost;
        public TFinish Finish;
        public List<TFinish> FinishF;
        public float offsetX;
        public float offsetY;
        public float offsetZ;
        public bool SquareCorner() { throw new NotImplementedException(); }
        public bool Hob() { throw new NotImplementedException(); }
        public bool ChimneyHood() { throw new NotImplementedException(); }
        public bool CostedItem() { throw new NotImplementedException(); }
        public bool SteelFinish() { throw new NotImplementedException(); }
        public bool FittingFinish() { throw new NotImplementedException(); }
        public bool HandShower() { throw new NotImplementedException(); }
        public bool CornerPost() { throw new NotImplementedException(); }
        public bool DepthChange() { throw new NotImplementedException(); }
        public bool BlindCorner() { throw new NotImplementedException(); }
        public bool ShowLegs() { throw new NotImplementedException(); }
        public bool ShowPlinth() { throw new NotImplementedException(); }
        public bool LegOption() { throw new NotImplementedException(); }
        public bool isLegacySlidingDoor() { throw new NotImplementedException(); }
        public bool RoomItem() { throw new NotImplementedException(); }
        public short OverallDepth() { throw new NotImplementedException(); }
        public int ShowerOptions() { throw new NotImplementedException(); }
        public int TapOptions() { throw new NotImplementedException(); }
        public UnitTypes UType() { throw new NotImplementedException(); }
    }

    // Issue 4: vector maths.
    public class Vec2
    {
        public float X;
        public float Y;
        public Vec2() { throw new NotImplementedException(); }
        public Vec2(float x, float y) { throw new NotImplementedException(); }
        public void rotate(float theta) { throw new NotImplementedException(); }
        public static Vec2 operator *(Vec2 v, float s) { throw new NotImplementedException(); }
        public static Vec2 operator +(Vec2 a, Vec2 b) { throw new NotImplementedException(); }
    }

    // Issue 4.
    public class Vec3
    {
        public float X;
        public float Y;
        public float Z;
        public Vec3() { throw new NotImplementedException(); }
        public Vec3(float x, float y, float z) { throw new NotImplementedException(); }
        public Vec3(Vec3 v) { throw new NotImplementedException(); }
        public float dot(ref Vec3 v) { throw new NotImplementedException(); }
        public float magnitude() { throw new NotImplementedException(); }
        public void normalise() { throw new NotImplementedException(); }
        public void rotateY(float theta, Vec3 centre) { throw new NotImplementedException(); }
        public PointF toPoint() { throw new NotImplementedException(); }
        public static Vec3 operator -(Vec3 a, Vec3 b) { throw new NotImplementedException(); }
        public static Vec3 operator +(Vec3 a, Vec3 b) { throw new NotImplementedException(); }
        public static Vec3 operator *(Vec3 v, float s) { throw new NotImplementedException(); }
    }

    // Issue 4.
    public class Polygon
    {
        public Polygon() { throw new NotImplementedException(); }
        public void addLine(ref Line line) { throw new NotImplementedException(); }
        public bool internalTest(Vec3 point) { throw new NotImplementedException(); }
    }

    // Issue 4.
    public class Plane
    {
        public Plane(ref Vec3 a, ref Vec3 b, ref Vec3 c) { throw new NotImplementedException(); }
        public bool lineIntersect(ref Line line, ref Vec3 point, ref float t) { throw new NotImplementedException(); }
    }

    // Issue 6.
    internal class CLightSource : CPoint
    {
        public enum LightTypeEnum
        {
            LS_THREEPOINT,
            ltDOWNLIGHT,
            ltFASCIA
        }
        public int Colour;
        public LightTypeEnum LightType;
        public Point3D Direction;
        public bool IsSpotLight;
        public bool IsDownLight;
        public void Init(float X, float Y, float Z, int colour, LightTypeEnum lightType) { throw new NotImplementedException(); }
    }

    // Issue 4.
    internal class CLight : CItem
    {
        public void Init(TUnit U) { throw new NotImplementedException(); }
        public void FileRead(LORDETRA.IO.UnitEntry entry, TUnit U) { throw new NotImplementedException(); }
        public override string Code { get { throw new NotImplementedException(); } }
        public override string UserCode { get { throw new NotImplementedException(); } }
        public override bool Selected { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public override int Top { get { throw new NotImplementedException(); } }
        public override short Datum { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public override void Create3D() { throw new NotImplementedException(); }
        public override void Draw(Graphics g, [Optional, DefaultParameterValue(null)] ref DrawingDimensions drawingDimensions, [Optional, DefaultParameterValue(null)] ref PartsList partsList, string category = "") { throw new NotImplementedException(); }
        public override void DrawSlice(Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, ref PartsList partsList, string category) { throw new NotImplementedException(); }
        public override double orientation() { throw new NotImplementedException(); }
        public override void RotateAt(double rotation, float X, float Y) { throw new NotImplementedException(); }
        public override void DragBy(float dx, float dy) { throw new NotImplementedException(); }
        public override void Mirror(float XC) { throw new NotImplementedException(); }
        public override void Flip(float YC) { throw new NotImplementedException(); }
        public override bool Snap(ref float dx, ref float dy, ref float xSnap, ref float ySnap) { throw new NotImplementedException(); }
        public override RectangleF BoundingBox() { throw new NotImplementedException(); }
        public override bool InRectangle(RectangleF R) { throw new NotImplementedException(); }
        public override bool OnMe(float X, float Y, [Optional, DefaultParameterValue(false)] bool BBOnly) { throw new NotImplementedException(); }
        public override CItem Clone { get { throw new NotImplementedException(); } }
    }

    // Issue 4: the plan drawing.
    internal partial class CUnit
    {
        public override void Draw(Graphics g, [Optional, DefaultParameterValue(null)] ref DrawingDimensions drawingDimensions, [Optional, DefaultParameterValue(null)] ref PartsList partsList, string category = "") { throw new NotImplementedException(); }
        public override void DrawSlice(Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, ref PartsList partsList, string category) { throw new NotImplementedException(); }
    }

    // Issue 4: the plan drawing.
    public partial class CWorkTop
    {
        public override void Draw(Graphics g, [Optional, DefaultParameterValue(null)] ref DrawingDimensions drawingDimensions, [Optional, DefaultParameterValue(null)] ref PartsList partsList, string category = "") { throw new NotImplementedException(); }
        public override void DrawSlice(Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, ref PartsList partsList, string category) { throw new NotImplementedException(); }
    }

    // Issue 4: the plan drawing.
    internal partial class CModel
    {
        public override void Draw(Graphics g, [Optional, DefaultParameterValue(null)] ref DrawingDimensions drawingDimensions, [Optional, DefaultParameterValue(null)] ref PartsList partsList, string category = "") { throw new NotImplementedException(); }
        public override void DrawSlice(Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, ref PartsList partsList, string category) { throw new NotImplementedException(); }
    }

    // Issue 4: the plan drawing.
    public partial class CHobSink
    {
        public override void Draw(Graphics g, [Optional, DefaultParameterValue(null)] ref DrawingDimensions drawingDimensions, [Optional, DefaultParameterValue(null)] ref PartsList partsList, string category = "") { throw new NotImplementedException(); }
        public override void DrawSlice(Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, ref PartsList partsList, string category) { throw new NotImplementedException(); }
    }

    // Issue 4: the plan drawing.
    public partial class CCornice
    {
        public override void Draw(Graphics g, [Optional, DefaultParameterValue(null)] ref DrawingDimensions drawingDimensions, [Optional, DefaultParameterValue(null)] ref PartsList partsList, string category = "") { throw new NotImplementedException(); }
        public override void DrawSlice(Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, ref PartsList partsList, string category) { throw new NotImplementedException(); }
    }

    // Issue 7.
    internal static class modInput
    {
        public static bool CheckDim(Control ctl, int mmLower, int mmUpper, float inLower, float inUpper, string name, ref int value) { throw new NotImplementedException(); }
        public static bool CheckDimKey(char key) { throw new NotImplementedException(); }
        public static bool CheckFloatKey(char key, bool allowNegative) { throw new NotImplementedException(); }
        public static bool CheckIntKey(char key, bool allowNegative) { throw new NotImplementedException(); }
        public static bool CheckTextKey(char key, string text, int maxLength) { throw new NotImplementedException(); }
        public static bool CheckNum(Control ctl, int lower, int upper, string name) { throw new NotImplementedException(); }
        public static bool CheckText(Control ctl, int maxLength, string name, bool required) { throw new NotImplementedException(); }
        public static bool GetDim(Control ctl, ref int value) { throw new NotImplementedException(); }
        public static void OutputDim(Control ctl, int value) { throw new NotImplementedException(); }
    }

    // Issue 7.
    internal class InputBox : Form
    {
        public string Value;
        public InputBox(string title, string prompt) { throw new NotImplementedException(); }
        public static DialogResult GetValue(string title, string prompt, ref string value) { throw new NotImplementedException(); }
    }

    // Issue 7.
    internal class frm_AddD : Form
    {
    }

    // Issue 7.
    internal class frm_AddW : Form
    {
        public void Init(ref bool fTiles) { throw new NotImplementedException(); }
    }

    // Issue 6.
    internal class frm_option3D : Form
    {
        public bool OK;
    }

    // Issue 7.
    public class frm_PlannerSplash : Form
    {
        public void init(ref frm_PlannerView view) { throw new NotImplementedException(); }
        public void updateLoadStatus(string status, int progress) { throw new NotImplementedException(); }
        public void setProgressBarMaximum(int maximum) { throw new NotImplementedException(); }
    }

    // Issue 3.
    internal class frm_Splash : Form
    {
        public bool ExitProgram;
        public bool LoadExisting;
        public bool LoadDownloaded;
        public string LoadFile;
    }

    // Issue 3.
    internal class frmAbout : Form
    {
    }

    // Issue 7.
    internal class frmCloudExport : Form
    {
        public Label lblDetailedStatus;
        public void SetStatus(string status) { throw new NotImplementedException(); }
        public void SetProgress(int value, int maximum) { throw new NotImplementedException(); }
    }

    // Issue 7.
    internal class frmColorPicker : Form
    {
        public int Color;
    }

    // Issue 7.
    internal class frmCustomer : Form
    {
        public bool OK;
        public frmCustomer() { throw new NotImplementedException(); }
        public frmCustomer(CRoom room) { throw new NotImplementedException(); }
    }

    // Issue 7.
    internal class frmPercent : Form
    {
        public bool OK;
        public float Percent;
    }

    // Issue 7.
    internal class frmProperties : Form
    {
        public bool OK;
        public TUnit U;
        public void Init(ref TUnit unit, ref int mode) { throw new NotImplementedException(); }
    }

    // Issue 7.
    internal class frmSelectUnit : Form
    {
        public bool OK;
        public int RecordNumber;
        public void Init(CUnitList list, int index) { throw new NotImplementedException(); }
    }
}

namespace LORDETRA.ObjReader
{
    // Issue 4: the OBJ and MTL reader.
    public interface IObjItem
    {
    }

    // Issue 4.
    public class ObjPoint
    {
        public double[] Normal;
        public double[] TexCoord;
        public double[] Vertex;
    }

    // Issue 4.
    public class ObjFace : IObjItem
    {
        public ObjPoint[] Points;
    }

    // Issue 4.
    public class ObjMaterial : IObjItem
    {
        public string Title;
        public float[] Diffuse;
        public float[] Ambient;
        public float[] Specular;
    }

    // Issue 4.
    public class ObjGroup
    {
        public List<IObjItem> Items;
    }

    // Issue 4.
    public class ObjModelReader
    {
        public ResourceAssetDelegate AssetHandler;
        public bool DebugMode;
        public List<ObjGroup> Groups;
        public ObjModelReader(Stream stream) { throw new NotImplementedException(); }
        public void parse() { throw new NotImplementedException(); }
        public void Close() { throw new NotImplementedException(); }
    }
}

namespace LORDETRA
{
    // Issue 3: the main window's designer part.
    internal partial class frm_Display
    {
        private void InitializeComponent() { throw new NotImplementedException(); }
        private void frm_Display_Resize(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void contentSplit_Resize(object sender, EventArgs e) { throw new NotImplementedException(); }
        internal virtual VScrollBar scrR { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual StatusStrip StatusStrip { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ImageList ImageList1 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual PictureBox picLogo { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuDownloadCode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFileOpen { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFileExit { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFile { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFileNew { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFileSave { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFileSaveAs { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFilePrintSetup { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFilePrint { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFileCustomer { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFileExport { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditUndelete { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditDeleteSuite { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditDeleteBUnits { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditDeleteWUnits { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditDeleteWorktops { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditDeleteCornice { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditDeleteLights { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditDeleteContents { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditDelete { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEdit { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuToolsExport { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuToolsCosts { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuToolsCustom { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuToolsPrice { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuTools { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuHelpContents { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuViewOptions { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuViewZoomAll { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuView3D { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuView { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuHelpAbout { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuHelp { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuDebug { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual MenuStrip MainMenu1 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual TextBox txtConsole { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual VRSplitContainer contentSplit { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    }

    // Issue 4.
    public abstract partial class CItem
    {
        public static class iFlags
        {
            public const int HobSink = modUnit.ufHOBSINK;
            public const int Light = modUnit.ufLIGHT;
            public const int Model = modUnit.ufMODEL;
            public const int MobileMarker = modUnit.ufMobileMarker;
        }
    }

    // Issue 4.
    public partial class CHobSink
    {
        private enum UnitFlags
        {
            ufIN_WORKTOP,
            ufBOX_IS_SINK,
            ufSPLASHBACK
        }
        private enum FaceFlags
        {
            f1_MOVELASTIF_NOTINTERSECTED
        }
        public void Resize() { throw new NotImplementedException(); }
    }

    // Issue 4.
    public partial class CRoom
    {
        public void Draw(Graphics g, bool showDetailedDims, ref DrawingDimensions dimensions, bool drawDims, ref PartsList partsList) { throw new NotImplementedException(); }
        public void DrawSlice(Graphics g, SliceLine sliceLine, ref DrawingDimensions dimensions, ref PartsList partsList) { throw new NotImplementedException(); }
        public void DrawAfter(Graphics g, bool fLights) { throw new NotImplementedException(); }
        public int FindWorktopLevel(float X, float Y) { throw new NotImplementedException(); }
        public int FindBathLevel(float X, float Y) { throw new NotImplementedException(); }
        public int FindRailLevel(float X, float Y) { throw new NotImplementedException(); }
        public void CalculateExtents() { throw new NotImplementedException(); }
    }

    // Issue 4.
    partial class drawClass2D
    {
        public void ZoomAll() { throw new NotImplementedException(); }
        private double UnitRotation(float X, float Y) { throw new NotImplementedException(); }
    }

    // Issue 4.
    public partial class CSelection
    {
        public void Drag(float X, float Y, double angle, bool ctrl = false) { throw new NotImplementedException(); }
    }

    // Issue 6.
    internal partial class COpenGL
    {
        public void Update() { throw new NotImplementedException(); }
        private CDib CreateEnhancedDib(int w, int h, bool fAccum, ref Label statusLabel, ref bool cubemap) { throw new NotImplementedException(); }
    }

    // Issue 6.
    internal partial class CPolygon
    {
        public static class Flag
        {
            public const short Noise = 1;
            public const short Invisibe = 2;
            public const short Clean = 4;
            public const short Wall = 8;
            public const short Tile = 16;
        }
        public void DrawMask(bool fInvert = false) { throw new NotImplementedException(); }
        private void CalcTexCoordsAB() { throw new NotImplementedException(); }
        private void CalcTexCoordsC() { throw new NotImplementedException(); }
        private void DrawTexturedTriangles() { throw new NotImplementedException(); }
        private void SetupBumps(Point3D lightPos) { throw new NotImplementedException(); }
        private Point3D TextureOrigin() { throw new NotImplementedException(); }
    }

    // Issue 6.
    public partial class CItemDef
    {
        private void BuildStripItemV(Point3D[] bv, Point3D[] tv, bool fHand, bool ShowReflections, bool flag) { throw new NotImplementedException(); }
    }

    // Issue 6.
    partial class CUnitQ
    {
        private void GetCurve(ref PointF[] P, ref Point3D[] N, ref float[] S, int segments, bool fConvex, bool fFront) { throw new NotImplementedException(); }
    }

    // Issue 6.
    internal partial class frm_Display3D
    {
        private void frm_Display3D_Resize(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void cmdPrint_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void cmdCopy_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void cmdSave_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
    }

    // Issue 8.
    partial class Licensing
    {
        public bool EnableSoftware(string code, int R, bool store) { throw new NotImplementedException(); }
    }

    // Issue 8.
    internal static partial class modMain
    {
        private static bool CheckFiles() { throw new NotImplementedException(); }
        private static bool CheckAccessRights() { throw new NotImplementedException(); }
    }

    // Issue 8.
    public partial class CUnitList
    {
        public void Save() { throw new NotImplementedException(); }
        public void CancelEdit() { throw new NotImplementedException(); }
    }

    // Issue 8.
    public partial class CExtrasList
    {
        public void Save() { throw new NotImplementedException(); }
        public void CancelEdit() { throw new NotImplementedException(); }
    }

    // Issue 8.
    internal partial class frmSchedule
    {
        private void cmdPrint_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
    }

    // Issue 8.
    partial class frmOptions
    {
        private void LoadSettings(bool fDefaults) { throw new NotImplementedException(); }
    }

    // Issue 8.
    internal partial class frmRotate
    {
        private void Rotate() { throw new NotImplementedException(); }
    }

    // Issue 8.
    internal partial class frm_Room
    {
        private void DrawWalls(Graphics g) { throw new NotImplementedException(); }
    }

    // Issue 8.
    internal partial class frm_Colour
    {
        public frm_Colour(colType type, TFinish finish, int styleIndex, bool fDefaults) { throw new NotImplementedException(); }
    }

    // Issue 8.
    sealed partial class modFunctions
    {
        public static double ArcSin(double x) { throw new NotImplementedException(); }
        public static void CentreForm(Form form) { throw new NotImplementedException(); }
    }
}

namespace LORDETRA.IO
{
    // Issue 8.
    public partial class PlannerPreviewComponentEntry
    {
        public PlannerPreviewComponentEntry(PlannerPreviewComponent component) { throw new NotImplementedException(); }
        public PlannerPreviewComponentEntry(ref System.Xml.XmlReader reader) { throw new NotImplementedException(); }
    }

    // Issue 8.
    public partial class ImagePreviewComponentEntry
    {
        public ImagePreviewComponentEntry(ImagePreviewComponent component) { throw new NotImplementedException(); }
        public ImagePreviewComponentEntry(ref System.Xml.XmlReader reader) { throw new NotImplementedException(); }
    }

    // Issue 8.
    public partial class LabelPreviewComponentEntry
    {
        public LabelPreviewComponentEntry(LabelPreviewComponent component) { throw new NotImplementedException(); }
        public LabelPreviewComponentEntry(ref System.Xml.XmlReader reader) { throw new NotImplementedException(); }
    }

    // Issue 8.
    public partial class LinePointPreviewComponentEntry
    {
        public LinePointPreviewComponentEntry(LinePointPreviewComponent component, List<LinePointPreviewComponent> points) { throw new NotImplementedException(); }
        public LinePointPreviewComponentEntry(ref System.Xml.XmlReader reader) { throw new NotImplementedException(); }
    }
}
