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

	/// <summary>
	/// One catalogue unit as stored in the unit lists and design files. The methods read the flag
	/// bits named in modUnit and the plan name in File1.
	/// </summary>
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
		public System.Collections.Generic.List<TFinish> FinishF;
		public float offsetX;
		public float offsetY;
		public float offsetZ;

		/// <summary>
		/// The unit type is the plan name in File1 without its backslash, e.g. "\CornerPost" gives
		/// utCornerPost. Any other name is utNormal.
		/// </summary>
		public UnitTypes UType()
		{
			UnitTypes t;
			string name = (File1 ?? "").Trim().TrimStart('\\');
			if (name.Length > 0 && !char.IsDigit(name[0]) && System.Enum.TryParse("ut" + name, true, out t))
				return t;
			return UnitTypes.utNormal;
		}

		public bool SquareCorner() { return UType() == UnitTypes.utSquareCorner; }
		public bool CornerPost() { return UType() == UnitTypes.utCornerPost; }
		public bool DepthChange() { return UType() == UnitTypes.utDepthChange; }
		public bool BlindCorner() { return UType() == UnitTypes.utBlindCorner; }
		public bool ChimneyHood() { return UType() == UnitTypes.utChimneyHood; }

		public bool Hob()
		{
			return (File1 ?? "").Trim().StartsWith("\\Hob", System.StringComparison.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// A unit with no cost entries carries no cost.
		/// </summary>
		public bool CostedItem() { return Cost != null && Cost.Length > 0; }
		public bool RoomItem() { return (Flags & modUnit.ufMISC) > 0; }
		public bool SteelFinish() { return (Flags & modUnit.ufOVERRIDE_FASCIA) > 0; }
		public bool FittingFinish() { return (Flags & modUnit.ufOVERRIDE_PLINTH) > 0; }
		public bool HandShower() { return (Flags & modUnit.ufCHEST) > 0; }
		public bool LegOption() { return (Flags & modUnit.ufLEGS) > 0; }
		public bool ShowLegs() { return LegOption() & (Flags & modUnit.ufBASEU) > 0; }
		public bool ShowPlinth() { return (Flags & modUnit.ufPLINTH_NONE) == 0; }

		/// <summary>
		/// Legacy sliding doors have no separate door finishes.
		/// </summary>
		public bool isLegacySlidingDoor() { return FinishF == null || FinishF.Count == 0; }

		/// <summary>
		/// Base and wall units have doors in front of the carcass, so their overall depth adds the
		/// door thickness.
		/// </summary>
		public short OverallDepth()
		{
			if ((Flags & (modUnit.ufBASEU | modUnit.ufWALLU)) > 0)
				return (short)(Depth + 20);
			return Depth;
		}

		public int TapOptions()
		{
			if ((Flags & modUnit.ufTAP_NONE) > 0)
				return 0;
			return ((Flags & modUnit.ufTAP_MM) > 0 ? 1 : 0) + ((Flags & modUnit.ufTAP_DM) > 0 ? 1 : 0);
		}

		public int ShowerOptions()
		{
			return ((Flags & modUnit.ufSHOWER_EXPOSED) > 0 ? 1 : 0) + ((Flags & modUnit.ufSHOWER_ELECTRIC) > 0 ? 1 : 0);
		}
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
