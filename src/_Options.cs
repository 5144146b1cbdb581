namespace LORDETRA
{

	/// <summary>
	/// Spacing, reflection, rotation and brick fields are shorts, so each holds values from -32768
	/// to 32767.
	/// </summary>
	public struct TFinish
	{
		public int Colour;
		public string Texture;
		public short SpacingX;
		public short SpacingY;
		public short Reflects;
		public short Rotated;
		public short BrickTile;
		public string Name;
	}

	public struct TExtra
	{
		public string Code;
		public string Description;
		public float Cost;
		public bool FixedCost;
	}

	/// <summary>
	/// Members have implicit values 0 and 1; reordering them changes any stored integer.
	/// </summary>
	public enum CameraType : int
	{
		CT_CENTER_BASED,
		CT_FREE
	}

	public struct POINTAPI
	{
		public int X;
		public int Y;
	}

	public struct Plane3D
	{
		public double a;
		public double B;
		public double c;
		public double D;
	}

	public struct Point2D
	{
		public double X;
		public double Y;
	}

	public struct Point3D
	{
		public float X;
		public float Y;
		public float Z;
	}

	public enum ShowerTypes : int
	{
		stNone,
		stConcealed,
		stExposed,
		stElectric,
		stPanel1,
		stPanel2
	}

	public enum TapTypes : int
	{
		ttNone,
		ttMonoMixer,
		ttTwinTaps,
		ttDeckMixer,
		ttSquareTap,
		ttSquareLoop,
		ttSquareMixer,
		ttRoundLoop
	}

	/// <summary>
	/// cPts is kept separately from P, so code should not assume it equals P.Length.
	/// </summary>
	public struct TPolylineF
	{
		public int cPts;
		public System.Drawing.PointF[] P;
	}

	public enum UnitTypes : int
	{
		utNormal,
		utBlindCorner,
		utSquareCorner,
		utDepthChange,
		utDiagCornerSink,
		utFixedSink,
		utSlope,
		utCornerPost,
		utSplashback,
		utChimneyHood,
		utQuadrant,
		utMantle,
		utSlopedUnit
	}

	/// <summary>
	/// The first sixteen members take implicit values 0 to 15, while the named material colours
	/// start at 999, so inserting a member above colSTEEL shifts every later implicit value.
	/// </summary>
	public enum colType : int
	{
		colCEILING,
		colBASE,
		colWORKTOP,
		colFLOOR,
		colWALL,
		colAPP,
		colDOOR,
		colTILE,
		colOVEN,
		colUDOOR,
		colUHANDLE,
		colPLINTH,
		colRAIL,
		colCORNICE,
		colSPOTLIGHT,
		colDOWNLIGHT,
		/// <summary>
		/// Values from 999 upward are fixed explicitly and stay stable when the lower list changes.
		/// </summary>
		colSTEEL = 999,
		colWHITE = 1000,
		colWICKER = 1001,
		colGLASS = 1002,
		colBRICK = 1003,
		colBASEX = 1004,
		colGRAY = 1005,
		colBLACK = 1006,
		colBOARD = 1007,
		colSOCKETS = 1008,
		colRADIATOR = 1009,
		colBEAR = 1010,
		colBED = 1011,
		colCURTAINS = 1012
	}

}
