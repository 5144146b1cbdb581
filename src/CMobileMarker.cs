/*
 * Places a TUnit record as a movable plan item. It reads the model's nominal width, depth and
 * height, plus any tap and shower-head positions, from Def.SrPlans. From these it builds an
 * unrotated outline rectangle, tap, snap and shower points, and loads 2D polylines scaled to the
 * unit's actual size. Rotate turns all of these arrays about the local centre and records the
 * angle in unitOrientation, so later code only adds the centre X, Y to get world coordinates.
 * Geometry must be built in the order ReadDims, Resize, Rotate; code that changes the unit, hand
 * or hinge sets the orientation to zero, rebuilds, then rotates back by the old angle. The rest
 * provides hit testing and snapping against those points, mirror and flip with handed swaps, a
 * fixed plan glyph, UnitEntry persistence and a starting floor datum chosen by code.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using LORDETRA.IO;
using static LORDETRA.modFunctions;
using static LORDETRA.modMain;

namespace LORDETRA
{
    // ******************************************** CMobileMarker *********************************************
    partial class CMobileMarker : CItem
    {

        /// <summary>
        /// Source of the actual sizes, code, model file name, flags and tap/shower option counts.
        /// Change replaces it, and HandItem may replace it with a handed version through the ref
        /// calls on UnitList and LightList.
        /// </summary>
        public TUnit mU;
        // Unit/light entry
        private float X;              // unit local datum - world coordinates of pt in 2D space
        private float Y;              // unit local datum
        /// <summary>
        /// Degrees, in step with every rotated array below: Points, Poly, Polylines, PolyShower,
        /// TapPoints, SnapPoints and LP already hold geometry turned by this angle. Change it only
        /// through Rotate, or set it to zero just before a rebuild that recreates the unrotated
        /// arrays.
        /// </summary>
        private double unitOrientation;
        /// <summary>
        /// New items get this from GetInitialDatum; loaded items get it from the saved UnitEntry.
        /// Writes through the Datum property mark the design dirty.
        /// </summary>
        private short mDatum;                   // floor datum derived from plans.def
        /// <summary>
        /// Holds the ofHAND and ofLIGHT bits and is saved with the entry. It must be set before
        /// ReadDims and Resize run, because the hand bit picks the shower position index and the
        /// ShowerSS 2D file name.
        /// </summary>
        public int mOptionFlags;

        private float mOldPrice; // On app switch to 2013 allow to restore old price. Fudge :(
        private bool mSelected; // Not persisted
        /// <summary>
        /// Resize fills the four corners as an axis-aligned rectangle of plus or minus Width/2 by
        /// plus or minus Depth/2, and Rotate then turns them. GetPoints adds X, Y to give world
        /// corners.
        /// </summary>
        private PointF[] Points; // In unit orientation, seed points from unit 2D data - maintained for unit outline for snap
        /// <summary>
        /// Set by GetSnapPointsResize to the length of SnapPoints, or to zero when no snap points
        /// are used. Snap and GetSnapPoints do nothing while it is zero.
        /// </summary>
        private int noSnapPoints;
        private int noPolyLines; // Model has a 2d or outline section
        /// <summary>
        /// Copies of chosen Points corners, taken in Resize before any rotation, so Rotate later
        /// turns them along with the outline.
        /// </summary>
        private PointF[] SnapPoints; // Snap override points for each unit
        private bool mfPoly;
        private bool mfGlazed; // Model has a 3dg section
        /// <summary>
        /// Nominal model dimensions read from plans.def. The ratios mU.Width/mWidth and
        /// mU.Depth/mDepth rescale model-space polylines and tap and shower positions to the unit's
        /// actual size.
        /// </summary>
        private short mDepth;
        private short mWidth;
        private short mHeight;
        private long mColour; // if greater than 0 then use this colour rather than the default results of the unit cost record
        /// <summary>
        /// Single-element array so it can go through the same Rotate2D call as the other point sets
        /// and stay aligned with the unit.
        /// </summary>
        private PointF[] LP; // light source & radius
        private float LRad;
        /// <summary>
        /// Bit 1: in mOptionFlags it marks the handed (flipped) variant. BaseUnit tests the same
        /// value against the unit's own Flags instead.
        /// </summary>
        private const short ofHAND = 1;
        private const int ofLIGHT = 4;
        /// <summary>
        /// First polyline of the 2D model. The outline tests in OnMe, BoundingBox and OutlinePath
        /// use it. Polylines holds any further polylines from the same file.
        /// </summary>
        private TPolylineF Poly;
        private TPolylineF[] Polylines; // One or more for each polyline in Poly
        // WC_WH and WC_CC have tank dimensions - not drawn but need for dimensions
        // fixtures list
        // tap & shower pos - z & x coords ow specific
        private struct TPosition
        {
            public float X;
            public float Y;
            /// <summary>
            /// Z is the model's depth axis and becomes the plan Y coordinate in GetTapPoints and
            /// GetShowerHeadPoints.
            /// </summary>
            public float Z;
            /// <summary>
            /// Angle in degrees, passed straight to Rotate2D.
            /// </summary>
            public float a;
        }
        /// <summary>
        /// Filled by ReadDims from the plans.def line after the dimensions, only when the unit has
        /// tap options.
        /// </summary>
        private TPosition TapPos;
        /// <summary>
        /// Two slots, one per hand. ReadDims fills as many as ShowerOptions gives, and
        /// GetShowerHeadPoints selects one with the ofHAND bit.
        /// </summary>
        private TPosition[] ShowerPos;
        private TPolylineF PolyShower; // Shower head position and orientation - tap position orientation is always the same
        /// <summary>
        /// Index 0 is the scaled tap centre; 1 and 2 are holes 85 units either side of it, used for
        /// twin-hole drawing.
        /// </summary>
        private PointF[] TapPoints;

        private CTextureManager TM; // New texturing type

        /// <summary>
        /// Allocates the fixed-size point arrays the rest of the class indexes directly. Poly,
        /// Polylines, SnapPoints and PolyShower stay unset until Resize and its helpers run.
        /// </summary>
        public CMobileMarker()
        {
            Points = new PointF[4];
            mColour = -1L;
            LP = new PointF[1];
            ShowerPos = new TPosition[2];
            TapPoints = new PointF[3];
        }

        /// <summary>
        /// Current rotation in degrees, the same value Angle returns.
        /// </summary>
        public override double orientation()
        {
            return unitOrientation;
        }

        // ******************************** INIT, RESIZE, FILE READ AND WRITE ROUTINES *********************************

        public void Init(TUnit U)
        {
            // Sets up a new marker in order: the unit first, then the nominal dims, then the
            // unrotated geometry. Position and angle start at zero, so no Rotate call is needed.
            // mOptionFlags is left as it is, zero on a fresh instance.
            mU = U;
            ReadDims();
            Resize(); // calculate Points
            X = 0f;
            Y = 0f;
            unitOrientation = 0.0;
            // A newly placed item starts selected, so Draw uses the blue pen for it.
            Selected = true;
            // Runs after mU is set because it keys on the trimmed code. Codes not in its table
            // keep the datum at its current value.
            GetInitialDatum();
        }

        /// <summary>
        /// Rebuild path shared by Clone: geometry is built unrotated, then the position is set and
        /// Rotate applies the full angle from zero.
        /// </summary>
        private void Init(TUnit U, float XV, float YV, double rot, short Datum, int Flags)
        {
            mU = U;
            // Assigned before ReadDims and Resize so the hand bit already selects the right shower
            // position and 2D file.
            mOptionFlags = Flags;
            ReadDims();
            Resize(); // calculate Points
            X = XV;
            Y = YV;
            mDatum = Datum;
            Rotate(rot);
        }


        public CTextureManager TextureManager
        {
            get
            {
                return TM;
            }

            set
            {
                TM = value;
            }
        }

        /// <summary>
        /// Builds a fresh marker with the same unit, centre, angle, datum and option flags. The
        /// copy starts unselected, and its old price and texture manager are not carried over.
        /// </summary>
        public override CItem Clone
        {
            get
            {
                CMobileMarker Marker = new CMobileMarker();
                Marker.Init(mU, X, Y, unitOrientation, mDatum, mOptionFlags);
                return Marker;
            }
        }

        /// <summary>
        /// Switches to another unit while keeping the placement. The angle is saved and set to
        /// zero, the geometry is rebuilt unrotated for the new unit's sizes, and then the old angle
        /// is applied again so the arrays and unitOrientation agree.
        /// </summary>
        internal override void Change(TUnit U)
        {
            mU = U;
            double oldOrientation = unitOrientation;
            unitOrientation = 0.0; // Sign of trouble as we call rotate with this value ?
            ReadDims();
            Resize();
            Rotate(oldOrientation);
            Def.Dirty = true;
        }

        /// <summary>
        /// Reads Def.SrPlans line by line until a line exactly equal to file, using binary,
        /// case-sensitive comparison. The next line is read as "width depth height". The ref
        /// parameters are in width, height, depth order but are assigned by name, so a line "600
        /// 560 870" gives width 600, depth 560, height 870.
        /// </summary>
        public static void ReadSizeDims(ref string file, ref int width, ref int height, ref int depth)
        {
            string SeekString = "";

            var srPlans = Def.SrPlans;
            try
            {
                do
                {
                    SeekString = srPlans.ReadLine();
                    // Running off the end of the data without a match ends up in the catch below
                    // as a plans.def error.
                    if (SeekString == null)
                    {
                        throw new Exception();
                    }
                }
                while (Operators.CompareString(SeekString, file, false) != 0);

                // Split into at most three fields. A missing or non-numeric field makes the
                // conversion throw, which the catch also turns into the same error.
                string[] str2 = Strings.Split(srPlans.ReadLine(), " ", 3, CompareMethod.Binary);
                width = Conversions.ToShort(str2[0]);
                depth = Conversions.ToShort(str2[1]);
                height = Conversions.ToShort(str2[2]);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                // Every failure is replaced by one message naming the trimmed file. The original
                // exception text is not carried on.
                throw new Exception("Error while processing Plans.def : file = " + Strings.Trim(file));
            }
            finally
            {
                // Closes the reader on both success and failure, after a full or partial scan.
                srPlans.Close();
            }
        }

        /// <summary>
        /// Same scan as ReadSizeDims, keyed on mU.File1 and storing into the nominal dims. It then
        /// reads optional lines in a fixed order: one "X Y Z a" line for taps if TapOptions is
        /// above zero, then one such line per shower option. These lines must follow the dimension
        /// line in that order.
        /// </summary>
        private void ReadDims()
        {
            var srPlans = Def.SrPlans;
            try
            {
                string SeekString = "";
                do
                {
                    SeekString = srPlans.ReadLine();
                    if (SeekString == null)
                    {
                        throw new Exception();
                    }
                }
                while (Operators.CompareString(SeekString, mU.File1, false) != 0);
                string[] strList = Strings.Split(srPlans.ReadLine(), " ", 3, CompareMethod.Binary);
                mWidth = Conversions.ToShort(strList[0]); // width x (left to right)
                mDepth = Conversions.ToShort(strList[1]); // depth z (outwards)
                mHeight = Conversions.ToShort(strList[2]); // y upwards from floor
                if (mU.TapOptions() > 0) // For unit with tap positions - normally sink but also hookup units
                {
                    // Four space-separated floats: model X, height Y, depth Z and angle a.
                    strList = Strings.Split(srPlans.ReadLine(), " ", 4, CompareMethod.Binary);
                    TapPos.X = Conversions.ToSingle(strList[0]);
                    TapPos.Y = Conversions.ToSingle(strList[1]);
                    TapPos.Z = Conversions.ToSingle(strList[2]);
                    TapPos.a = Conversions.ToSingle(strList[3]);
                }
                // A zero option count gives an end index of -1, so the loop reads no lines.
                int endIndex = mU.ShowerOptions() - 1;
                for (int index = 0; index <= endIndex; index++) // For each L & R shower head alternative
                {
                    strList = Strings.Split(srPlans.ReadLine(), " ", 4, CompareMethod.Binary);
                    ShowerPos[index].X = Conversions.ToSingle(strList[0]);
                    ShowerPos[index].Y = Conversions.ToSingle(strList[1]);
                    ShowerPos[index].Z = Conversions.ToSingle(strList[2]);
                    ShowerPos[index].a = Conversions.ToSingle(strList[3]);
                }
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                Exception exception = exception1;
                throw new Exception("Error while processing Plans.def : file = " + Strings.Trim(mU.File1));
            }
            finally
            {
                srPlans.Close();
            }
        }

        /// <summary>
        /// Rebuilds all unit-frame geometry with no rotation applied. The outline rectangle comes
        /// first because tap and snap setup copy from it, then the 2D polylines, then the shower
        /// head. Callers must follow it with Rotate by the wanted angle.
        /// </summary>
        private void Resize()
        {
            // Seed points for outline, square about the local datum 
            Points[0].X = (short)(-mU.Width) / 2f;
            Points[0].Y = (short)(-mU.Depth) / 2f;
            // With Width 600 and Depth 500 the corners become (-300,-250), (300,-250), (300,250),
            // (-300,250), going round the rectangle.
            Points[1].X = mU.Width / 2f;
            Points[1].Y = (short)(-mU.Depth) / 2f;
            Points[2].X = mU.Width / 2f;
            Points[2].Y = mU.Depth / 2f;
            Points[3].X = (short)(-mU.Width) / 2f;
            Points[3].Y = mU.Depth / 2f;
            // Must run after Points is set, because GetSnapPointsResize copies corners from it.
            GetTapPoints(); // For taps and hookups
            GetSnapPointsResize(); // Snap points for special features, specific to unit type
                                   // Models and minial graphics

            mfGlazed = AssetExists(FileGlazing());

            // The name depends on the ofHAND bit for ShowerSS, so the flags must already be
            // current.
            string file2D = File2D();
            mfPoly = AssetExists(file2D);
            // Without a 2D asset, Poly and Polylines are not reloaded, and the shower-head points
            // are not rebuilt on this path.
            if (!mfPoly)
            {
                return;
            }
            var polylineReader = new PolylineReader(modMain.GetAsset(file2D));
            try
            {
                // The first polyline in the file becomes Poly; every later one is appended to
                // Polylines.
                Poly = polylineReader.ReadPolyline(); // Single polyline can be part of several 2d polylines - scale & rotate separately
                Magnify(ref Poly); // Scale
                int count = 0;
                // PeekChar returning -1 marks the end of the stream, so the loop reads whole
                // polylines until the data runs out.
                while (polylineReader.PeekChar() != -1)
                {
                    var polyline = polylineReader.ReadPolyline();
                    Magnify(ref polyline);
                    // Grows the array by one slot each pass, keeping the entries already read.
                    // After three extra polylines it has length 3 and count is 3.
                    Polylines = (TPolylineF[])Utils.CopyArray(Polylines, new TPolylineF[count + 1]);
                    Polylines[count] = polyline;
                    count++;
                }
                noPolyLines = count;
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                Exception exception = exception1;
                // A read error is reported, not thrown. Polylines read before the failure are
                // kept, and noPolyLines is not updated on this path.
                modMain.ReportFileReadError(file2D, exception.Message);
                ProjectData.ClearProjectError();
            }
            finally
            {
                polylineReader.Close();
            }
            // Reached only when a 2D asset exists and its reader has been closed.
            GetShowerHeadPoints();
        }

        /// <summary>
        /// Scales a model-space polyline to the unit's actual size, with separate ratios for width
        /// (X) and depth (Y). It returns unchanged when both sizes match the nominal model sizes.
        /// </summary>
        private void Magnify(ref TPolylineF Pline)
        {
            if (mU.Width == mWidth & mU.Depth == mDepth)
            {
                return;
            }

            int endIndex = Pline.cPts - 1;
            for (int index = 0; index <= endIndex; index++)
            {
                // For example, model width 600 and unit width 500 move X 300 to 300*500/600 = 250.
                // The product is formed before the divide.
                Pline.P[index].X = (Pline.P[index].X * mU.Width) / mWidth;
                Pline.P[index].Y = (Pline.P[index].Y * mU.Depth) / mDepth;
            }
        }
        // CItem implementation - properties we can set/get

        public override bool Selected
        {
            get
            {
                bool select = mSelected;
                return select;
            }
            set
            {
                mSelected = value;
            }
        }

        /// <summary>
        /// The setter marks the design dirty, so a datum change counts as an unsaved edit.
        /// </summary>
        public override short Datum
        {
            get
            {
                short datum = mDatum;
                return datum;
            }
            set
            {
                mDatum = value;
                Def.Dirty = true;
            }
        }

        /// <summary>
        /// Comes from the unit record, not from mOptionFlags.
        /// </summary>
        public override int Flags
        {
            get
            {
                int flags = mU.Flags;
                return flags;
            }
        }

        internal override TUnit U
        {
            get
            {
                TUnit unit = mU;
                return unit;
            }
        }

        public override bool SquareCorner
        {
            get
            {
                return mU.SquareCorner();
            }
        }

        public override bool ChimneyHood
        {
            get
            {
                return mU.ChimneyHood();
            }
        }

        public override double Angle
        {
            get
            {
                double angle = unitOrientation;
                return angle;
            }
        }
        /// <summary>
        /// Converts the plan position to 3D with Y pointing up. Plan X stays X, plan Y becomes Z,
        /// and the height is the middle of the unit: datum 700 and height 300 give Y = 850.
        /// </summary>
        internal Point3D CentrePoint // For unit attach
        {
            get
            {
                Point3D point3D;
                point3D.X = X; // Important : world coordinates
                point3D.Y = mDatum + mU.Height / 2f;
                point3D.Z = Y;
                return point3D;
            }
        }

        public override string Code
        {
            get
            {
                string code = Strings.Trim(mU.Code);
                return code;
            }
        }

        public override string UserCode
        {
            get
            {
                string userCode = Strings.Trim(mU.UserCode);
                return userCode;
            }
        }

        public override string Description
        {
            get
            {
                string str = Strings.Trim(mU.Description);
                return str;
            }
        }

        public override short Width
        {
            get
            {
                short width = mU.Width;
                return width;
            }
        }

        public override short Depth
        {
            get
            {
                short depth = mU.Depth;
                return depth;
            }
        }

        public override short Height
        {
            get
            {
                short height = mU.Height;
                return height;
            }
        }

        /// <summary>
        /// Reads and writes the price on the unit record mU, not a value held by this marker.
        /// </summary>
        public override float Price
        {
            get
            {
                float price = mU.Price;
                return price;
            }
            set
            {
                mU.Price = value;
            }
        }

        public override float OldPrice
        {
            get
            {
                float oldPrice = mOldPrice;
                return oldPrice;
            }
            set
            {
                mOldPrice = value;
            }
        }

        public override float CentreUnitX
        {
            get
            {
                float X = this.X;
                return X;
            }
        }

        public override float CentreUnitY
        {
            get
            {
                float Y = this.Y;
                return Y;
            }
        }

        public string Texture
        {
            get
            {
                string face1 = mU.Face1;
                return face1;
            }
        }

        public override int Top
        {
            get
            {
                // Top is datum plus height unless the code matches a special case. A code
                // containing "SHOWER " with a trailing space gets a fixed 120 above the datum.
                // "Chair" with height 750 gets datum + 375. "StoolB" with height 800 gets datum +
                // 680. Math.Round here uses the default to-even rounding.
                int top;
                if (Strings.InStr(Code, "SHOWER ", CompareMethod.Binary) > 0)   // For bathroom fittings render shower floor profiles
                {
                    top = mDatum + 120;
                }
                else if (Operators.CompareString(Code, "Chair", false) == 0)
                {
                    top = mDatum + (int)Math.Round(mU.Height / 2.0); // For MMT rendering only - Chair center point is in the middle 
                }
                else if (Operators.CompareString(Code, "StoolB", false) == 0)
                {
                    top = mDatum + (int)Math.Round(mU.Height * 680.0 / 800.0); // Special for stool
                }
                else
                {
                    // The sum is cast to short before being widened back to int.
                    top = (short)(mDatum + mU.Height);
                }
                return top;
            }
        }


        public bool Glazed
        {
            get
            {
                bool glazed = mfGlazed;
                return glazed;
            }
        }

        /// <summary>
        /// Tests the ofHAND bit value against the unit's own Flags, not against the per-placement
        /// mOptionFlags.
        /// </summary>
        public override bool BaseUnit
        {
            get
            {
                return (mU.Flags & ofHAND) > 0;
            }
        }

        /// <summary>
        /// Two codes are handled by name, and every other unit depends on bit 256 of its flags.
        /// </summary>
        public override bool SnapToWorktopLevel
        {
            get
            {
                if (Code.StartsWith("BASIN CT"))
                {
                    return true;
                }

                if (Operators.CompareString(Code, "TAP MMT", false) == 0)
                {
                    return true;
                }

                return (mU.Flags & 256) > 0;
            }
        }

        /// <summary>
        /// True only for the listed screen, tap and accessory codes. The comparisons are exact and
        /// case-sensitive on the trimmed code.
        /// </summary>
        public override bool SnapToBathLevel
        {
            get
            {
                var code = Code;
                if (Operators.CompareString(code, "SCREEN FR", false) == 0
                    || Operators.CompareString(code, "SCREEN FRH", false) == 0
                    || Operators.CompareString(code, "SCREEN FL", false) == 0
                    || Operators.CompareString(code, "SCREEN FLH", false) == 0
                    || Operators.CompareString(code, "SCREEN C4", false) == 0
                    || Operators.CompareString(code, "SCREEN C5", false) == 0
                    || Operators.CompareString(code, "SCREEN SL", false) == 0
                    || Operators.CompareString(code, "SCREEN SR", false) == 0)

                {
                    return true;
                }

                if (Operators.CompareString(code, "TAP TT", false) == 0
                    || Operators.CompareString(code, "TAP MM", false) == 0
                    || Operators.CompareString(code, "TAP DM", false) == 0
                    || Operators.CompareString(code, "TAP ST", false) == 0
                    || Operators.CompareString(code, "TAP SM", false) == 0
                    || Operators.CompareString(code, "TAP SL", false) == 0
                    || Operators.CompareString(code, "TAP RL", false) == 0)
                {
                    return true;
                }

                if (Operators.CompareString(code, "RubberD", false) == 0 || Operators.CompareString(code, "SoapDish", false) == 0)
                {
                    return true;
                }

                return false;
            }
        }

        public override void DrawSlice(Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions,
            ref PartsList partsList, string category)
        {
        }

        // ************************************ DRAW ROUTINES *********************************************************

        public override void Draw(Graphics g, [Optional, DefaultParameterValue(null)] ref DrawingDimensions drawingDimensions, [Optional, DefaultParameterValue(null)] ref PartsList partsList, string category = "")
        {
            // The glyph is drawn in unit-local coordinates: translate to the centre, then rotate
            // by the orientation in degrees, as Graphics.RotateTransform expects.
            g.TranslateTransform(X, Y);
            g.RotateTransform((float)unitOrientation);
            Pen myPen;
            if (mSelected)
            {
                // Selection is shown only by the pen colour. The fill brush is the same in both
                // states.
                myPen = modMain.Draw2D.BluePen;
            }
            else
            {
                myPen = modMain.Draw2D.BlackPen;
            }
            // Fixed sizes, independent of the unit's width and depth, so every marker shows the
            // same symbol at any unit size.
            g.FillEllipse(Brushes.LightSalmon, -175, -75, 150, 150);
            g.DrawEllipse(myPen, -175, -75, 150, 150);
            g.FillEllipse(Brushes.LightSalmon, 25, -75, 150, 150);
            g.DrawEllipse(myPen, 25, -75, 150, 150);
            g.DrawLine(myPen, 0, 0, 85, -250);
            g.DrawLine(myPen, 0, 0, -85, -250);
            g.FillEllipse(Brushes.LightSalmon, -100, -100, 200, 200);
            g.DrawEllipse(myPen, -100, -100, 200, 200);
            // Undoes the rotation and then the translation, in reverse order, so the Graphics
            // transform is back to the caller's state for the next item.
            g.RotateTransform(-(float)unitOrientation);
            g.TranslateTransform(-X, -Y);
        }

        /// <summary>
        /// World-space bounds built from one of three point sets, chosen by code. Two basin codes
        /// use the rectangle shrunk inward, the listed bath, shower and tray codes use the rotated
        /// 2D outline Poly, and everything else uses the plain rectangle.
        /// </summary>
        public override RectangleF BoundingBox()
        {
            PointF[] points;
            string code = Code;
            if (Operators.CompareString(code, "BASIN CTR", false) == 0 || Operators.CompareString(code, "BASIN CTS", false) == 0)
            {
                points = GetPoints(ref Points);
                // The 50-unit inset is scaled by the depth ratio: unit depth 400 on a model depth
                // 500 gives Math.Round(50*0.8) = 40.
                ShrinkPolygon(ref points, (int)Math.Round(50.0 * (mU.Depth / (double)mDepth)));
            }
            else if (Operators.CompareString(code, "BATH SHL", false) == 0 || Operators.CompareString(code, "BATH SHR", false) == 0 || Operators.CompareString(code, "BATH SYL", false) == 0 || Operators.CompareString(code, "BATH SYR", false) == 0 || Operators.CompareString(code, "BATH OCL", false) == 0 || Operators.CompareString(code, "BATH OCR", false) == 0 || Operators.CompareString(code, "SHOWER CQ", false) == 0 || Operators.CompareString(code, "TRAY CQ", false) == 0)
            {
                // Relies on Poly having been loaded from the 2D asset for these codes.
                points = GetPoints(ref Poly.P);
            }
            else
            {
                points = GetPoints(ref Points);
            }
            
            // Each branch's points already include the rotation and the X, Y offset.
            return BoundingRectangle(points);
        }

        /// <summary>
        /// Builds a closed polygon from the rotated 2D outline moved to world position. It needs
        /// Poly to have been loaded.
        /// </summary>
        public GraphicsPath OutlinePath()
        {
            var path = new GraphicsPath();
            var points = GetPoints(ref Poly.P);
            path.AddPolygon(points);
            return path;
        }

        // ************************************ ANIMATION ****************************************************************
        public override void Mirror(float XC)
        {
            // Reflects the centre across the vertical line x = XC: X 600 with XC 1000 gives dX
            // 800, so X becomes 1400, which is 2*XC - X.
            float dX = 2f * (XC - X);
            // Rotating by minus twice the angle leaves minus the old angle, so 30 degrees becomes
            // -30, wrapped by ModDbl.
            Rotate(-unitOrientation * 2.0);
            X = X + dX;
            // Mirroring reverses the hand, so the unit may need swapping, turning or re-hinging.
            HandItem();
        }

        public override void Flip(float YC)
        {
            // Reflects across the horizontal line y = YC: Y becomes 2*YC - Y.
            float dY = 2f * (YC - Y);
            // This leaves 180 minus the old angle, so 30 degrees becomes 150.
            Rotate(2.0 * (90.0 - unitOrientation));
            Y = Y + dY;
            HandItem();
        }

        /// <summary>
        /// Restores a correct appearance after a reflection. Square-corner units first get an extra
        /// quarter turn. If a handed unit record exists, the geometry is rebuilt for it. Otherwise
        /// some baths are turned half round and units with two shower positions swap their hinge.
        /// </summary>
        private void HandItem()
        {
            if (SquareCorner)
            {
                // Runs before the handed lookup, so the quarter turn is already in unitOrientation
                // when it is saved below.
                Rotate(90.0);
            }
            // The light list is searched only when the unit list finds no handed version. A
            // success may replace mU.
            if (UnitList.GetHandedVersion(ref mU) || LightList.GetHandedVersion(ref mU))
            {
                // Standard rebuild: save the angle, set it to zero, rebuild for the possibly new
                // unit, then turn back.
                double oldOrientation = unitOrientation;
                unitOrientation = 0.0;
                ReadDims();
                Resize();
                Rotate(oldOrientation);
            }
            else
            {
                // Rotate bath
                if (Operators.CompareString(mU.Code, "BATH 15", false) == 0 | Operators.CompareString(mU.Code, "BATH 17", false) == 0)
                {
                    // These bath codes have no handed record, so the reflection is handled by
                    // turning the same model half round.
                    Rotate(180.0);
                }

                if (Operators.CompareString(mU.Code, "BATH SL", false) == 0 | Operators.CompareString(mU.Code, "BATH SLFS", false) == 0)
                {
                    Rotate(180.0);
                }

                // SwapHinge acts only when FlipHinge is true, which this count satisfies.
                if (mU.ShowerOptions() > 1)
                {
                    SwapHinge();
                }
            }
        }

        // **************************************** CSnap *********************************************************
        public override bool OnMe(float X, float Y, bool BBOnly = false)
        {
            // The rectangle test is a coarse first check. BBOnly callers and PANEL S stop there.
            bool on = PtInPolygon(X, Y, GetPoints(ref Points));
            if (BBOnly || Operators.CompareString(Code, "PANEL S", false) == 0) // Ignore floor unit off pointer
            {
                return on;
            }

            // Inside the rectangle and with a 2D model, the result is narrowed to the actual
            // outline, so clicks in the rectangle's empty corners miss.
            if (on & mfPoly)
            {
                on = PtInPolygon(X, Y, GetPoints(ref Poly.P));
                // These tap codes have parts drawn as separate polylines. A miss on Poly is
                // retried on Polylines[0], and for TAP WB also on Polylines[1]. Their 2D files
                // must therefore contain that many further polylines.
                if ((Operators.CompareString(Code, "TAP TT", false) == 0 | Operators.CompareString(Code, "TAP WB", false) == 0) && !on) // TAP special for chamfer polylines
                {
                    on = PtInPolygon(X, Y, GetPoints(ref Polylines[0].P));
                    if (!on & Operators.CompareString(Code, "TAP WB", false) == 0)
                    {
                        on = PtInPolygon(X, Y, GetPoints(ref Polylines[1].P));
                    }
                }
            }
            return on;
        }

        /// <summary>
        /// Finds the first outline edge near the point, going round the rotated rectangle and
        /// closing back from the last corner to the first. On a hit it moves X, Y onto the edge and
        /// returns the edge ends in L1 and L2. On a miss all ref values are left untouched.
        /// </summary>
        internal override bool OnEdge(ref float X, ref float Y, ref PointF L1, ref PointF L2)
        {
            var points = GetPoints(ref Points);
            int endIndex = Information.UBound(points);
            bool onEdge = false;
            bool found = false;
            PointF P = default;
            for (int index = 0; index <= endIndex; index++)
            {
                var P1 = points[index];
                PointF P2;
                // The last corner pairs with corner 0 to close the rectangle.
                if (index == Information.UBound(points))
                {
                    P2 = points[0];
                }
                else
                {
                    P2 = points[index + 1];
                }
                if (PtToLine(X, Y, P1, P2, ref P, ref onEdge) < modMain.SnapMan.Tolerance && onEdge) // Off segment or first of two ?
                {
                    found = true;
                    // The point is replaced by its projection P onto the edge, computed by
                    // PtToLine, so the caller lands exactly on the edge.
                    X = P.X;
                    Y = P.Y;
                    L1 = P1;
                    L2 = P2;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Snaps to the first world corner within SnapMan.Tolerance of the point, checking corners
        /// in order 0 to 3, and moves X, Y onto it.
        /// </summary>
        public override bool OnPoint(ref float X, ref float Y)
        {
            var points = GetPoints(ref Points);
            int endIndex = Information.UBound(points);
            bool onPoint = false;
            for (int index = 0; index <= endIndex; index++)
            {
                if (WithinDistance(X, Y, points[index].X, points[index].Y, modMain.SnapMan.Tolerance))
                {
                    X = points[index].X;
                    Y = points[index].Y;
                    onPoint = true;
                    break;
                }
            }
            return onPoint;
        }

        /// <summary>
        /// True only when all four rotated world corners lie inside R, so a partly covered item is
        /// not picked.
        /// </summary>
        public override bool InRectangle(RectangleF R)
        {
            var points = GetPoints(ref Points);
            int endIndex = Information.UBound(points);
            for (int index = 0; index <= endIndex; index++)
            {
                if (!R.Contains(points[index]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Moves only the centre. All point arrays are stored relative to it, so nothing else needs
        /// updating.
        /// </summary>
        public override void TranslateBy(float dx, float dy)
        {
            X = X + dx;
            Y = Y + dy;
        }

        // Same in this case cos no hinge point !
        public override void DragBy(float dx, float dy)
        {
            X = X + dx;
            Y = Y + dy;
        }

        /// <summary>
        /// Tests the snap points at the proposed new position, centre plus dx, dy. If SnapMan finds
        /// a target, its correction is added to the drag. With X 1000, dx 20 and a snap offset of
        /// -300, the candidate is 720, and a correction of -5 turns dx into 15.
        /// </summary>
        public override bool Snap(ref float dx, ref float dy, ref float xSnap, ref float ySnap)
        {
            if (noSnapPoints > 0)
            {
                int endIndex = Information.UBound(SnapPoints);
                var points = new PointF[endIndex + 1];
                for (int index = 0; index <= endIndex; index++)
                {
                    // SnapPoints are already rotated, so only translation is added here.
                    points[index].X = (SnapPoints[index].X + X + dx);
                    points[index].Y = (SnapPoints[index].Y + Y + dy);
                }
                float sx = 0f, sy = 0f;
                if (modMain.SnapMan.SnapNearestPoint(points, ref sx, ref sy, ref xSnap, ref ySnap))
                {
                    dx += sx;
                    dy += sy;
                    return true;
                }
            }
            return false;
        }

        // ****************************************** MODELLING ************************************************************
        public override void Create3D()
        {
        }
        public override void CreateLighting()
        {
        }

        /// <summary>
        /// Converts stored unit-frame points to world points by adding the centre only. It does no
        /// rotation, because Rotate has already turned the stored arrays. It returns a new array
        /// and leaves the input unchanged.
        /// </summary>
        private PointF[] GetPoints(ref PointF[] iP)
        {
            int endIndex = Information.UBound(iP);
            var points = new PointF[endIndex + 1];
            for (int index = 0; index <= endIndex; index++)
            {
                points[index].X = (iP[index].X + X);
                points[index].Y = (iP[index].Y + Y);
            }
            return points;
        }

        /// <summary>
        /// Turns the outline, the 2D polylines, the tap, shower, snap and light points about the
        /// centre and adds rot to the orientation.
        /// </summary>
        public override void Rotate(double rot)
        {
            // The new angle is the old one plus rot, wrapped by ModDbl at 360: 350 plus 20 gives
            // 10. Each point set below is then turned by the same increment about the local
            // origin.
            unitOrientation = ModDbl(unitOrientation + rot, 360);
            Rotate2D(ref Points, rot, 0.0, 0.0);
            Rotate2D(ref Poly.P, rot, 0.0, 0.0);
            if (Polylines != null)
            {
                for (int i = 0; i <= Polylines.Length - 1; i++)
                    Rotate2D(ref Polylines[i].P, rot, 0.0, 0.0);
            }
            Rotate2D(ref PolyShower.P, rot, 0.0, 0.0);
            Rotate2D(ref TapPoints, rot, 0.0, 0.0);
            Rotate2D(ref SnapPoints, rot, 0.0, 0.0);
            Rotate2D(ref LP, rot, 0.0, 0.0);
        }

        public override void RotateAt(double rot, float XC, float YC)
        {
            // Moves the centre around (XC, YC) first, then turns the unit about its own centre by
            // the same angle, so the whole item swings as a rigid body.
            Rotate2D(ref X, ref Y, rot, XC, YC);
            Rotate(rot);
        }

        /// <summary>
        /// Stores the centre, datum, angle and option flags alongside the unit record. FileRead
        /// reads the same fields back.
        /// </summary>
        internal override UnitEntry FileWrite(long RecNo)
        {
            var entry = new UnitEntry(mU, RecNo);
            entry.SetExtras(X, Y, mDatum, unitOrientation, mOptionFlags);
            return entry;
        }

        /// <summary>
        /// Restores a saved placement in the rebuild order: state fields, then nominal dims, then
        /// unrotated geometry, then the saved angle applied from zero.
        /// </summary>
        public void FileRead(UnitEntry ue, TUnit U)
        {
            mU = U;
            X = (float)ue.CentreX;
            Y = (float)ue.CentreY;
            mDatum = ue.Datum;
            double orientation = ue.UnitOrientation;
            // Flags are restored before Resize because the hand bit picks the shower position and
            // ShowerSS file.
            mOptionFlags = ue.OptionFlags;
            ReadDims();
            Resize();
            Rotate(orientation);
        }

        /// <summary>
        /// Adds extra scene geometry for a few codes. The four DL and DR baths get a light-type
        /// face on one long side. PANEL GS and GDS get a pair of handles, with a steel bar for GDS.
        /// PANEL GDCL and GDCR get handles and a bar placed by hand.
        /// </summary>
        private void CreateExtras()
        {
            float r;
            // Taken from a flag bit here, not from mU.ChimneyHood(), and used only to choose the
            // colour below.
            bool chimneyHood = (mU.Flags & 8388608) > 0;
            string code = mU.Code;
            if (Operators.CompareString(code, "BATH 15 DL", false) == 0 | Operators.CompareString(code, "BATH 17 DL", false) == 0 | Operators.CompareString(code, "BATH 15 DR", false) == 0 | Operators.CompareString(code, "BATH 17 DR", false) == 0)
            {
                var point3DArray = new Point3D[4];
                // The face runs from 5% to 93% of the unit height. A height of 600 gives 30 to
                // 558.
                float y = (mU.Height * 0.93f);
                float num3 = (mU.Height * 0.05f);
                if (mU.Code.EndsWith("DL"))
                {
                    // The DL face spans from -0.1 to -0.4 of the width along local Z: width 1500
                    // gives -150 to -600. The DR branch mirrors this to 600 to 150.
                    point3DArray[0] = SetPoint(mU.Depth / 2f, num3, (short)(-mU.Width) * 0.1f);
                    point3DArray[1] = SetPoint(mU.Depth / 2f, num3, mU.Width * 0.1f - mU.Width / 2f);
                    point3DArray[2] = SetPoint(mU.Depth / 2f, y, mU.Width * 0.1f - mU.Width / 2f);
                    point3DArray[3] = SetPoint(mU.Depth / 2f, y, (short)(-mU.Width) * 0.1f);
                }
                else
                {
                    point3DArray[0] = SetPoint(mU.Depth / 2f, num3, mU.Width / 2f - mU.Width * 0.1f);
                    point3DArray[1] = SetPoint(mU.Depth / 2f, num3, mU.Width * 0.1f);
                    point3DArray[2] = SetPoint(mU.Depth / 2f, y, mU.Width * 0.1f);
                    point3DArray[3] = SetPoint(mU.Depth / 2f, y, mU.Width / 2f - mU.Width * 0.1f);
                }
                int endIndex = Information.UBound(point3DArray);
                for (int index = 0; index <= endIndex; index++)
                {
                    // Turned by the orientation plus 90 about the local origin, then moved to the
                    // world centre and raised by the datum.
                    Rotate3D(ref point3DArray[index], 90.0 + unitOrientation, 0.0, 0.0);
                    point3DArray[index].X = point3DArray[index].X + X;
                    point3DArray[index].Y = point3DArray[index].Y + mDatum;
                    point3DArray[index].Z = point3DArray[index].Z + Y;
                }
                var face = new CPolygon(point3DArray[0], point3DArray[1], point3DArray[2], point3DArray[3]);
                face.Graphic = mU.Face1;
                face.FaceType = CPolygon.FaceTypeEnum.ftLIGHT;
                face.Flags = 289;
                // With the fascia setting on, the door colour is used. Otherwise the colour
                // depends on the flag-bit local above.
                if (modMain.cMan.UseFasciaColourBP)
                {
                    face.Color = modMain.cMan.get_Colour(colType.colUDOOR);
                }
                else
                {
                    // Interaction.IIf evaluates both colour expressions before choosing one.
                    face.Color = Conversions.ToInteger(Interaction.IIf(chimneyHood, mU.Finish.Colour, modMain.cMan.get_Colour(colType.colAPP)));
                }
                // The face is added straight to the scene. No reference is kept in this object.
                Scene.AddFace(face, true);
                face = null;
                return;
            }
            // The handle centre sits 50 in from one end of the depth: the +Depth/2 end when
            // handed, the -Depth/2 end otherwise, at mid height.
            if (Operators.CompareString(code, "PANEL GS", false) == 0 || Operators.CompareString(code, "PANEL GDS", false) == 0)
            {
                Point3D center;
                if ((mOptionFlags & ofHAND) > 0)
                {
                    center = SetPoint(X + mU.Depth / 2f - 50f, mDatum + mU.Height / 2f, Y);
                }
                else
                {
                    center = SetPoint(X - mU.Depth / 2f + 50f, mDatum + mU.Height / 2f, Y);
                }
                // Rotated about the marker centre (X, Y) by the orientation minus 90.
                Rotate3D(ref center, unitOrientation - 90.0, X, Y);
                // Two handles at the same point, facing opposite ways (±90 degrees), one for each
                // side of the panel.
                modMain.Scene.AddHandle(center.X, center.Y, center.Z, (float)unitOrientation - 90f, 0f, false, false, false, false);
                modMain.Scene.AddHandle(center.X, center.Y, center.Z, (float)unitOrientation + 90f, 0f, false, false, false, false);
                // Only GDS gets the bar. GS ends after its handles.
                if (Operators.CompareString(mU.Code, "PANEL GDS", false) == 0)
                {
                    var v = new Point3D[4];
                    var p = new Point3D[4];
                    float dy = 50;
                    float dz = 25;
                    // The bar footprint is 50 by 25 at datum height. It is placed at the end
                    // opposite the handle and centred on Y, and each corner is paired with a copy
                    // raised to datum plus height.
                    v[0] = SetPoint(0f, mDatum, 0f);
                    v[1] = SetPoint(0f, mDatum, dz);
                    v[2] = SetPoint(dy, mDatum, dz);
                    v[3] = SetPoint(dy, mDatum, 0f);
                    for (int idx = 0; idx <= 3; idx++)
                    {
                        if ((mOptionFlags & ofHAND) > 0)
                        {
                            v[idx].X += (X - mU.Depth / 2f);
                        }
                        else
                        {
                            v[idx].X += (X + mU.Depth / 2f);
                        }
                        v[idx].Z += (Y - dz / 2f);
                        Rotate3D(ref v[idx], unitOrientation - 90.0, X, Y);
                        p[idx] = v[idx];
                        p[idx].Y = (short)(mDatum + mU.Height);
                    }
                    var cU = new CUnit();
                    cU.AddObjectPlain(v, p, true, true, false, true, colType.colSTEEL);
                    return;
                }
            }
            else if (Operators.CompareString(code, "PANEL GDCL", false) == 0 || Operators.CompareString(code, "PANEL GDCR", false) == 0)
            {
                Point3D center;
                // Sign factor: +1 for codes ending in R, -1 otherwise. It mirrors every
                // width-based offset between the two variants.
                short num4 = -1;
                if (mU.Code.EndsWith("R"))
                {
                    num4 = 1;
                }
                // The hand bit chooses which end the handle sits at and whether it is turned an
                // extra 45 degrees times the sign.
                if ((mOptionFlags & ofHAND) > 0)
                {
                    center = SetPoint((short)(-mU.Depth) / 2f + 50f, mDatum + mU.Height / 2f, (short)(num4 * -mU.Width) * 0.25f);
                    r = num4 * 45;
                }
                else
                {
                    center = SetPoint(mU.Depth / 2f - 50f, mDatum + mU.Height / 2f, (short)(num4 * mU.Width) / 2f);
                    r = 0;
                }
                // Rotated about the local origin. The world centre is added when the handles are
                // placed.
                Rotate3D(ref center, unitOrientation - 90.0, 0.0, 0.0);
                modMain.Scene.AddHandle(X + center.X, center.Y, Y + center.Z, (float)unitOrientation + r + 90f, 0f, false, false, false, false);
                modMain.Scene.AddHandle(X + center.X, center.Y, Y + center.Z, (float)unitOrientation + r - 90f, 0f, false, false, false, false);
                var v = new Point3D[4];
                var p = new Point3D[4];
                float dy = 50;
                float dz = 25;
                v[0] = SetPoint(0f, mDatum, 0f);
                v[1] = SetPoint(0f, 0f, dz);
                v[2] = SetPoint(dy, 0f, dz);
                v[3] = SetPoint(dy, 0f, 0f);
                float num12, num11;
                if ((mOptionFlags & ofHAND) > 0)
                {
                    num12 = X + mU.Depth / 2f - dy;
                    num11 = Y + (short)(num4 * mU.Width) / 2f - dz / 2f;
                    r = 0f;
                }
                else
                {
                    num12 = X - mU.Depth / 2f + dy / 2f;
                    num11 = Y - (short)(num4 * mU.Width) / 2f + dz;
                    r = num4 * 70;
                }
                // Each bar corner is first turned by r about the origin, then offset into place,
                // then turned about the marker centre, so the bar keeps its own angle inside the
                // rotated unit.
                for (int idx = 0; idx <= 3; idx++)
                {
                    Rotate3D(ref v[idx], r, 0.0, 0.0);
                    v[idx].X += num12;
                    v[idx].Z += num11;
                    Rotate3D(ref v[idx], unitOrientation - 90.0, X, Y);
                    p[idx] = v[idx];
                    // Top corners share the bottom corners' plan position, raised to datum plus
                    // height.
                    p[idx].Y = (short)(mDatum + mU.Height);
                }
                var cU = new CUnit();
                cU.AddObjectPlain(v, p, true, true, false, true, colType.colSTEEL);
            }
        }

        /// <summary>
        /// Does nothing unless FlipHinge allows it. It toggles the hand bit and, for units with
        /// shower positions, rebuilds at zero angle and rotates back so the shower head moves to
        /// the other position. The design is marked dirty when the swap happens.
        /// </summary>
        public override void SwapHinge()
        {
            if (!FlipHinge)
            {
                return;
            }
            // Sets the hand bit when it is clear and clears it when it is set.
            mOptionFlags = ((mOptionFlags & ofHAND) <= 0) ? (mOptionFlags | ofHAND) : (mOptionFlags & ~ofHAND);
            if (mU.ShowerOptions() > 0)
            {
                // Resize rebuilds every unrotated array with the new hand, so the angle is set to
                // zero and restored afterwards.
                double oldOrientation = unitOrientation;
                unitOrientation = 0.0;
                GetShowerHeadPoints();
                Rotate2D(ref PolyShower.P, unitOrientation, 0.0, 0.0);
                Resize();
                Rotate(oldOrientation);
            }
            Def.Dirty = true;
        }

        /// <summary>
        /// Draws only when the unit has taps and a non-zero tap option. Options 2 and 3 draw two
        /// 30-unit circles at the side holes, options 4 to 6 draw a 30-unit square at the centre,
        /// and any other option draws one circle at the centre.
        /// </summary>
        private void DrawTaps(Graphics g)
        {
            if (mU.TapOptions() == 0)
            {
                return;
            }

            if (mU.TapOption == 0)
            {
                return;
            }

            Pen myPen;
            var points = GetPoints(ref TapPoints);
            if (mSelected)
            {
                myPen = modMain.Draw2D.BluePen;
            }
            else
            {
                myPen = modMain.Draw2D.BlackPen;
            }
            if (mU.TapOption == 2 | mU.TapOption == 3) // Twin hole
            {
                g.DrawEllipse(myPen, points[1].X - 15f, points[1].Y - 15f, 30f, 30f);
                g.DrawEllipse(myPen, points[2].X - 15f, points[2].Y - 15f, 30f, 30f);
            }
            else if (mU.TapOption == 4 | mU.TapOption == 6 | mU.TapOption == 5)
            {
                g.DrawRectangle(myPen, points[0].X - 15f, points[0].Y - 15f, 30f, 30f);
            }
            else
            {
                // Default single-hole mark at TapPoints[0].
                g.DrawEllipse(myPen, points[0].X - 15f, points[0].Y - 15f, 30f, 30f);
            }
        }

        /// <summary>
        /// Draws the rotated shower-head polyline as a 3-on, 3-off dashed line. It draws only when
        /// the unit has shower positions and a non-zero shower option.
        /// </summary>
        private void DrawShowerHead(Graphics g)
        {
            if (mU.ShowerOptions() == 0)
            {
                return;
            }

            if (mU.ShowerOption == 0) // Always zero for bathroom fitting - others have a hinge choice in the cabin config
            {
                return;
            }
            var points = GetPoints(ref PolyShower.P);
            Pen myPen;
            if (mSelected)
            {
                myPen = modMain.Draw2D.BluePen;
            }
            else
            {
                myPen = modMain.Draw2D.BlackPen;
            }
            Pen pen = myPen;
            // The dash pattern is set on the shared pen, and the dash style is set back to solid
            // after drawing.
            var numArray = new float[2] { 3f, 3f };
            pen.DashPattern = numArray;
            g.DrawLines(myPen, points);
            myPen.DashStyle = DashStyle.Solid;
        }

        /// <summary>
        /// Loads the common shower-head polyline, turns it by the selected position's angle, and
        /// then offsets it to that position scaled to the unit's size. The result is in the
        /// unrotated unit frame, ready for Rotate.
        /// </summary>
        private void GetShowerHeadPoints()
        {
            int idx;
            if (mU.ShowerOptions() == 0)
            {
                return;
            }

            // One file is shared by every shower unit. A missing file is reported and the method
            // returns, leaving PolyShower as it was.
            string file2D = "\\Models\\Shower1.2dp";
            if (!modMain.AssetExists(file2D))
            {
                modMain.ReportFileMissing(file2D);
                return;
            }
            var polylineReader = new PolylineReader(modMain.GetAsset(file2D));
            try
            {
                PolyShower = polylineReader.ReadPolyline();
            }
            catch (Exception systemException)
            {
                // A read error is cleared without a report, and the code below still runs on
                // whatever PolyShower holds.
                ProjectData.SetProjectError(systemException);
                ProjectData.ClearProjectError();
            }
            finally
            {
                polylineReader.Close();
            }

            idx = ((mOptionFlags & ofHAND) <= 0) ? 0 : 1;  // 0 - normal (right), 1 - flipped
            modFunctions.Rotate2D(ref PolyShower.P, ShowerPos[idx].a, 0.0, 0.0);
            // The offset uses the size ratios: ShowerPos X 200 with unit width 900 on a model
            // width 1200 gives 150. Only the offset is scaled, not the head shape.
            int endIndex = PolyShower.cPts - 1;
            for (int index = 0; index <= endIndex; index++)
            {
                PolyShower.P[index].X = PolyShower.P[index].X + ShowerPos[idx].X * mU.Width / mWidth; // Magnify for shower size variations
                PolyShower.P[index].Y = PolyShower.P[index].Y + ShowerPos[idx].Z * mU.Depth / mDepth; // Magnify for shower depth variations
            }
        }


        /// <summary>
        /// Places the tap centre from the model position, with X scaled by width and Z by depth.
        /// The two holes are added 85 either side in X, then all three are turned by minus the tap
        /// angle about the scaled centre.
        /// </summary>
        private void GetTapPoints()
        {
            if (mU.TapOptions() == 0)
            {
                return;
            }
            TapPoints[0].X = TapPos.X * mU.Width / mWidth;
            TapPoints[0].Y = TapPos.Z * mU.Depth / mDepth;
            // Example: TapPos.X 100, unit width 500 on model width 600 puts the centre at 83.33,
            // so the holes are at -1.67 and 168.33 before the tap-angle turn.
            TapPoints[1].X = TapPoints[0].X - 85f;
            TapPoints[1].Y = TapPoints[0].Y;
            TapPoints[2].X = TapPoints[0].X + 85f;
            TapPoints[2].Y = TapPoints[0].Y;

            // Rotate taps in unit frame of reference
            modFunctions.Rotate2D(ref TapPoints, -TapPos.a,
                (TapPos.X * mU.Width) / mWidth,
                (TapPos.Z * mU.Depth) / mDepth);
        }


        /// <summary>
        /// Picks snap points by the trimmed model file name, not by code. Each case copies specific
        /// unrotated corners, or uses one back-edge midpoint, or uses none. Anything not listed
        /// uses all four corners.
        /// </summary>
        private void GetSnapPointsResize()
        {
            // SNAP POINTS : Use generic super points where either specifically not wanted or given below specifically
            string code = Strings.Trim(mU.File1);
            // Two corners at -Depth/2 only. The result is the same as the larger list below.
            if (Operators.CompareString(code, @"\WC_CC", false) == 0)
            { // No back wall snap 
                noSnapPoints = 2;
                SnapPoints = new PointF[2];
                SnapPoints[0] = Points[0];
                SnapPoints[1] = Points[1];
                return;
            }
            else if (Operators.CompareString(code, @"\BasinP", false) == 0
                | Operators.CompareString(code, @"\BasinSP", false) == 0
                | Operators.CompareString(code, @"\BasinD", false) == 0
                | Operators.CompareString(code, @"\WC_LL", false) == 0
                | Operators.CompareString(code, @"\WC_WH", false) == 0
                | Operators.CompareString(code, @"\ShowerD", false) == 0
                | Operators.CompareString(code, @"\TrayD", false) == 0
                | Operators.CompareString(code, @"\BasinBT", false) == 0
                | Operators.CompareString(code, @"\BathCSL", false) == 0
                | Operators.CompareString(code, @"\BathCSR", false) == 0
                | Operators.CompareString(code, @"\HoodHR6", false) == 0
                | Operators.CompareString(code, @"\HoodHR9", false) == 0
                | Operators.CompareString(code, @"\TapWM", false) == 0
                | Operators.CompareString(code, @"\TapWB", false) == 0
                | Operators.CompareString(code, @"\OBJ\ShowerP1", false) == 0
                | Operators.CompareString(code, @"\OBJ\ShowerP2", false) == 0
                | Operators.CompareString(code, @"\ShowerE", false) == 0
                | Operators.CompareString(code, @"\ShowerX", false) == 0
                | Operators.CompareString(code, @"\ShowerP1", false) == 0
                | Operators.CompareString(code, @"\ShowerP2", false) == 0
                | Operators.CompareString(code, @"\BasinWP", false) == 0
                | Operators.CompareString(code, @"\BasinWSP", false) == 0
                | Operators.CompareString(code, @"\BasinWSR", false) == 0
                | Operators.CompareString(code, @"\OBJ\Urinal", false) == 0
                | Operators.CompareString(code, @"\OBJ\TowelR", false) == 0
                | Operators.CompareString(code, @"\HandRailL", false) == 0
                | Operators.CompareString(code, @"\HandRailR", false) == 0
                | Operators.CompareString(code, @"\HandRailH", false) == 0
                | Operators.CompareString(code, @"\HandRailDL", false) == 0
                | Operators.CompareString(code, @"\HandRailDR", false) == 0)
            {
                noSnapPoints = 2; // 1 line - inhibts back wall abutment in addition to the location of the front edges 
                SnapPoints = new PointF[2];
                SnapPoints[0] = Points[0];
                SnapPoints[1] = Points[1];
                return;
            }
            else if (Operators.CompareString(code, @"\ShowerP", false) == 0
                | Operators.CompareString(code, @"\ShowerQ", false) == 0
                | Operators.CompareString(code, @"\TrayP", false) == 0
                | Operators.CompareString(code, @"\TrayQ", false) == 0
                | Operators.CompareString(code, @"\CabinQ", false) == 0
                | Operators.CompareString(code, @"\BathTC", false) == 0
                | Operators.CompareString(code, @"\BathOCL", false) == 0
                | Operators.CompareString(code, @"\BathOCR", false) == 0)

            {
                // Two corners of the -Depth/2 edge plus corner 3, giving three points in all.
                noSnapPoints = 3;
                SnapPoints = new PointF[3];
                SnapPoints[0] = Points[0];
                SnapPoints[1] = Points[1];
                SnapPoints[2] = Points[3];
                return;
            }
            else if ((Operators.CompareString(code, @"\WC_BTW", false)) == 0
                | (Operators.CompareString(code, @"\WCSQ_BTW", false)) == 0
                | (Operators.CompareString(code, @"\WCSQ_WH", false)) == 0
                | (Operators.CompareString(code, @"\WCSQ_CC", false)) == 0
                | (Operators.CompareString(code, @"\BIDET", false)) == 0
                | (Operators.CompareString(code, @"\BIDETSQ", false)) == 0
                | (Operators.CompareString(code, @"\BathRT", false)) == 0
                | (Operators.CompareString(code, @"\OBJ\BathTD", false)) == 0
                | (Operators.CompareString(code, @"\OBJ\BathCU", false)) == 0
                | (Operators.CompareString(code, @"\BathFS", false)) == 0
                | (Operators.CompareString(code, @"\BathSL", false)) == 0
                | (Operators.CompareString(code, @"\BathSLFS", false)) == 0
                | (Operators.CompareString(code, @"\BasinKHP", false)) == 0
                | (Operators.CompareString(code, @"\BasinKHSP", false)) == 0
                | (Operators.CompareString(code, @"\BasinKHBT", false)) == 0
                | (Operators.CompareString(code, @"\BasinCTKH", false)) == 0
                | (Operators.CompareString(code, @"\Shower", false)) == 0
                | (Operators.CompareString(code, @"\OBJ\SHeadS", false)) == 0
                | (Operators.CompareString(code, @"\OBJ\SHeadR", false)) == 0
                | (Operators.CompareString(code, @"\HandRailV", false)) == 0
                | (Operators.CompareString(code, @"\HandRailWC", false)) == 0
                )
            {
                noSnapPoints = 1; // At back datum, unrestricted, from back wall
                SnapPoints = new PointF[1];
                // One point at X 0 on the -Depth/2 edge, midway along that side.
                SnapPoints[0].X = 0f;
                SnapPoints[0].Y = Points[0].Y;
                return;
            }
            else if ((Operators.CompareString(code, @"\TapMM", false)) == 0
                | (Operators.CompareString(code, @"\TapMMT", false)) == 0
                | (Operators.CompareString(code, @"\TapTT", false)) == 0
                | (Operators.CompareString(code, @"\TapDM", false)) == 0
                | (Operators.CompareString(code, @"\TapST", false)) == 0
                | (Operators.CompareString(code, @"\TapSM", false)) == 0
                | (Operators.CompareString(code, @"\TapSL", false)) == 0
                | (Operators.CompareString(code, @"\TapRL", false)) == 0
                | (Operators.CompareString(code, @"\BasinCTK", false)) == 0
                | (Operators.CompareString(code, @"\BasinSR", false)) == 0
                | (Operators.CompareString(code, @"\BasinIN", false)) == 0
                | (Operators.CompareString(code, @"\BasinCTR", false)) == 0
                | (Operators.CompareString(code, @"\BasinCTS", false)) == 0)
            {
                // SnapPoints is not reassigned here, but Snap and GetSnapPoints check the count
                // first.
                noSnapPoints = 0; // Nosnap points - just snap to the specified plain and side walls
                return;
            }
            if ((Operators.CompareString(code, @"\StoolB", false)) == 0
                | (Operators.CompareString(code, @"\BBLeg", false)) == 0
                | (Operators.CompareString(code, @"\WineBottle", false)) == 0
                | (Operators.CompareString(code, @"\WineGlass", false)) == 0
                | (Operators.CompareString(code, @"\Bowl", false)) == 0
                | (Operators.CompareString(code, @"\OBJ\Vase", false)) == 0
                )
            {
                noSnapPoints = 1; // Just aligns side (mid) point to wall
                // The new single point is left at its default (0,0), the unit centre.
                SnapPoints = new PointF[1];
                return;
            }
            else if (Operators.CompareString(code, @"\OBJ\BathSCL", false) == 0
                | Operators.CompareString(code, @"\BasinCP", false) == 0
                | Operators.CompareString(code, @"\BasinCBT", false) == 0
                | Operators.CompareString(code, @"\WC_OR", false) == 0
                | Operators.CompareString(code, @"\WC_CN", false) == 0
                | Operators.CompareString(code, @"\BathSYL", false) == 0
                | Operators.CompareString(code, @"\ShowerCQ", false) == 0
                | Operators.CompareString(code, @"\TrayCQ", false) == 0
                )
            {
                noSnapPoints = 1; // Just align top left corner to wall
                SnapPoints = new PointF[1];
                SnapPoints[0] = Points[0];
                return;
            }
            else if (Operators.CompareString(code, @"\OBJ\BathSCR", false) == 0
                | Operators.CompareString(code, @"\WC_OL", false) == 0
                | Operators.CompareString(code, @"\BathSYR", false) == 0)
            {
                noSnapPoints = 1; // Just align top right corner to wall
                SnapPoints = new PointF[1];
                SnapPoints[0] = Points[1];
                return;
            }
            else
            {
                // Default 4 point snap
                noSnapPoints = 4;
                // Default: all four outline corners, in order.
                SnapPoints = new PointF[4];
                SnapPoints[0] = Points[0];
                SnapPoints[1] = Points[1];
                SnapPoints[2] = Points[2];
                SnapPoints[3] = Points[3];
            }
        }
        /// <summary>
        /// Registers the world positions of this item's snap points with SnapMan so other items can
        /// snap to them. The added and full results from SnapMan are ignored.
        /// </summary>
        public override void GetSnapPoints()
        {
            // Snap points are specifically negotiated points at one or more levels

            if (noSnapPoints == 0) // none negotiated
            {
                return;
            }
            // Snap points are already rotated, so only the centre is added.
            var points = GetPoints(ref SnapPoints);
            int endIndex = Information.UBound(points);
            for (int index = 0; index <= endIndex; index++)
            {
                bool added = false;
                bool full = false;
                modMain.SnapMan.AddPoint(points[index].X, points[index].Y, ref added, ref full);
            }
        }
        /// <summary>
        /// Sets a starting floor height for a new placement. Chimney hoods start at 1600, then a
        /// table keyed on the exact trimmed code may override that. Codes not listed keep their
        /// current datum.
        /// </summary>
        private void GetInitialDatum()
        {
            if (mU.ChimneyHood())
            {
                mDatum = 1600;
            }

            string code = this.Code;

            if (Operators.CompareString(code, "BASIN SP", false) == 0
                | Operators.CompareString(code, "BASIN IN", false) == 0
                | Operators.CompareString(code, "BASIN SR", false) == 0
                | Operators.CompareString(code, "BASIN BT", false) == 0
                | Operators.CompareString(code, "BASIN CBT", false) == 0
                | Operators.CompareString(code, "BASIN SQ", false) == 0
                | Operators.CompareString(code, "BASIN SQBT", false) == 0
                | Operators.CompareString(code, "BASIN SQSP", false) == 0
                | Operators.CompareString(code, "BASIN WSP", false) == 0
                | Operators.CompareString(code, "BASIN WSR", false) == 0
                | Operators.CompareString(code, "BASIN KHSP", false) == 0
                | Operators.CompareString(code, "BASIN KHBT", false) == 0)
            {
                // Sinks the basin so its top sits 30 above the room's worktop level. If sDFL plus
                // surfHeight is 900 and the basin is 150 high, the datum is 780.
                mDatum = (short)(modMain.Room.sDFL + modMain.Room.surfHeight - mU.Height + 30);
            }
            else if (Operators.CompareString(code, "WC WH", false) == 0
                | Operators.CompareString(code, "WC SQ WH", false) == 0
                | Operators.CompareString(code, "WC WH D", false) == 0
                | Operators.CompareString(code, "WC SQ WH D", false) == 0)
            {
                mDatum = 50;
            }
            else if (Operators.CompareString(code, "HTRS", false) == 0 | Operators.CompareString(code, "HTRT", false) == 0 | Operators.CompareString(code, "SEAT FD", false) == 0)
            {
                mDatum = 400;
            }
            else if (Operators.CompareString(code, "TRS", false) == 0)
            {
                mDatum = 790;
            }
            else if (Operators.CompareString(code, "TAP WM", false) == 0)
            {
                mDatum = 700;
            }
            else if (Operators.CompareString(code, "TAP WB", false) == 0)
            {
                mDatum = 900;
            }
            else if (Operators.CompareString(code, "SHOWER", false) == 0 | Operators.CompareString(code, "SHOWER E", false) == 0 | Operators.CompareString(code, "SHOWER X", false) == 0 | Operators.CompareString(code, "SHead R", false) == 0 | Operators.CompareString(code, "SHead S", false) == 0)
            {
                mDatum = 975;
            }
            else if (Operators.CompareString(code, "SHOWER P1", false) == 0)
            {
                mDatum = 700;
            }
            else if (Operators.CompareString(code, "SHOWER P2", false) == 0)
            {
                mDatum = 1000;
            }
            else if (Operators.CompareString(code, "TROLL", false) == 0 || Operators.CompareString(code, "TRING", false) == 0)
            {
                mDatum = 650;
            }
            else if (Operators.CompareString(code, "900 DH", false) == 0)
            {
                mDatum = 1250;
            }
            else if (Operators.CompareString(code, "CutleryRack", false) == 0 || Operators.CompareString(code, "Boiler", false) == 0)
            {
                mDatum = 1200;
            }
            else if (Operators.CompareString(code, "Urinal", false) == 0)
            {
                mDatum = 300;
            }
            else if (Operators.CompareString(code, "Shelf G", false) == 0 || Operators.CompareString(code, "Shelf GS", false) == 0)
            {
                mDatum = 1200;
            }
            else if (Operators.CompareString(code, "HandRailV", false) == 0 || Operators.CompareString(code, "HandRailH", false) == 0
                || Operators.CompareString(code, "HandRailV D", false) == 0 || Operators.CompareString(code, "HandRailH D", false) == 0)
            {
                mDatum = 650;
            }
            else if (Operators.CompareString(code, "HandRailDL", false) == 0 || Operators.CompareString(code, "HandRailDR", false) == 0
                || Operators.CompareString(code, "HandRailDL D", false) == 0 || Operators.CompareString(code, "HandRailDR D", false) == 0)
            {
                mDatum = 700;
            }
            else if (Operators.CompareString(code, "HandRailWC", false) == 0 || Operators.CompareString(code, "HandRailWC D", false) == 0)
            {
                mDatum = 550;
            }
            else if (Operators.CompareString(code, "Basin D", false) == 0)
            {
                mDatum = 600;
            }
            else if (Operators.CompareString(code, "TowelR", false) == 0)
            {
                mDatum = 700;
            }
            else if (Operators.CompareString(code, "SCurtain", false) == 0)
            {
                mDatum = 550;
            }
            else if (Operators.CompareString(code, "Curtains", false) == 0)
            {
                mDatum = 250;
            }
            else if(Operators.CompareString(code, "CHAIR FS", false) == 0 || Operators.CompareString(code, "CHAIR FSD", false) == 0)
            {
                mDatum = 330;
            }
        }

        // '' PRIVATE FILES '''''''''''''''''''''''''''''''''''''
        // Parts of models are grouped together in groups of type f3DG
        private string FileGlazing()
        {
            // Glazing sub models are in a family so remove \OBJ
            var glazingFile = "\\Models" + mU.File1.Trim().Replace("\\OBJ", "");
            if ((mU.Flags & 4194304) > 0) // Pumped/reverese
            {
                glazingFile += "P";
            }
            // "\OBJ\Vase" becomes "\Models\Vase.3dg", because the \OBJ segment is removed and the
            // pumped suffix goes before the extension.
            glazingFile += ".3dg";
            return glazingFile;
        }

        /// <summary>
        /// Unlike the glazing and 2D names, this keeps any \OBJ segment and adds no extension.
        /// ShowerSS gets an R or L suffix by hand.
        /// </summary>
        private string File3D()
        {
            string file3D = "\\Models" + mU.File1.Trim();
            if ((mU.Flags & 4194304) > 0) // Pumped/reverese
            {
                file3D += "P";
            }
            if (Operators.CompareString(mU.File1, "\\ShowerSS", false) == 0)  // Sepcial bathroom fitting shower door 
            {
                if ((mOptionFlags & ofHAND) > 0)
                {
                    file3D += "R";
                }
                else
                {
                    file3D += "L";
                }
            }

            return file3D;
        }

        /// <summary>
        /// "\ShowerSS" with the hand bit set becomes "\Models\ShowerSSR.2dp", and without it
        /// "\Models\ShowerSSL.2dp".
        /// </summary>
        private string File2D()
        {
            // Parts of models are grouped together in groups of type
            var file2D = "\\Models" + mU.File1.Trim().Replace("\\OBJ", "");
            if (Operators.CompareString(mU.File1, "\\ShowerSS", false) == 0)  // Sepcial bathroom fitting shower door 
            {
                if ((mOptionFlags & ofHAND) > 0)
                {
                    file2D += "R";
                }
                else
                {
                    file2D += "L";
                }
            }

            file2D += ".2dp";
            return file2D;
        }

        //******************************************* EDITING PROPERTIES ******************************************
        public override bool FlipHinge
        {
            get
            {
                // Both sides of the non-short-circuit | are evaluated. This is the gate SwapHinge
                // checks.
                return mU.ShowerOptions() > 1 | Code.StartsWith("PANEL G");
            }
        }

        public override bool CanLight
        {
            get
            {
                // Only chimney hoods report that they can carry a light.
                return mU.ChimneyHood();
            }
        }

        /// <summary>
        /// Stored per placement in the ofLIGHT bit. The setter marks the design dirty even when the
        /// value does not change.
        /// </summary>
        public override bool DownLight
        {
            get
            {
                bool downLight = (mOptionFlags & ofLIGHT) > 0;
                return downLight;
            }
            set
            {
                if (value)
                {
                    mOptionFlags = mOptionFlags | ofLIGHT;
                }
                else
                {
                    mOptionFlags = mOptionFlags & ~ofLIGHT;
                }
                Def.Dirty = true;
            }
        }

        public override bool Costed
        {
            get
            {
                return mU.CostedItem();
            }
        }

        /// <summary>
        /// Tests bit 2 of the unit's flags.
        /// </summary>
        public override bool WallUnit
        {
            get
            {
                return (mU.Flags & 2) > 0;
            }
        }


    }
}
