/*
 * Models a hob or sink as a plan item. From its unit's code and sizes it builds local point arrays
 * for the outer outline, the inner outline, the bowls or hob rings, the drainer and a reference
 * marker, and keeps them turned about a local centre. It adds the world offset X, Y whenever it
 * draws, hit-tests, snaps, bounds, saves or builds 3D geometry. Resize picks a layout builder and
 * lays the shape out at 0 degrees, so Change, HandItem, Clone and FileRead each call Resize and
 * then Rotate to put the angle back. Moves change only X and Y, while rotations and reflections
 * also turn the arrays.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA
{
    public partial class CHobSink : CItem
    {
        /// <summary>
        /// Read by every layout builder and by Create3D; Change, HandItem and FileRead replace it,
        /// and each of them rebuilds the points afterwards.
        /// </summary>
        private TUnit mU;
        private short mDatum;
        /// <summary>
        /// Orientation in degrees, reduced modulo 360 by Rotate; the point arrays hold the shape
        /// turned by this angle, so code that rebuilds them sets it to 0 first and then calls
        /// Rotate with the old value.
        /// </summary>
        private double unitOrientation;
        /// <summary>
        /// World offset added to each local point by GetPoints, DrawPoly and DrawLines; X +
        /// centreX, Y + centreY is the unit's centre in plan, and DragBy changes only these two
        /// values.
        /// </summary>
        private float X, Y;
        private int noPolyPoints;
        /// <summary>
        /// Outer outline in local coordinates, built by Resize and turned about (centreX, centreY)
        /// by Rotate; used for filling, hit-testing, snapping, bounding and slicing.
        /// </summary>
        private PointF[] Points;
        /// <summary>
        /// Local detail arrays: sPoints is the inner outline, bPoints holds bowl corners,
        /// round-bowl centres or hob-ring centres, doPoints is the drainer outline, dlPoints holds
        /// pairs of drainer line ends, and cPoints is the three-point reference marker.
        /// </summary>
        private PointF[] sPoints, bPoints, doPoints, dlPoints, cPoints;
        /// <summary>
        /// Pivot for Rotate in local coordinates: half the width and half of OverallDepth, except
        /// for the square-corner L, where centreY is also half the width.
        /// </summary>
        private float centreX, centreY;
        private bool mfDrainer, mfHand;
        /// <summary>
        /// radHob is assigned only by GetHobPoints, and Draw uses it as the radius of every hob
        /// ring.
        /// </summary>
        private int nBowls, nHobRings, radHob;
        private const float MM = 1f;
        /// <summary>
        /// EDGES is the x inset and EDGEF the y inset of the box-shaped inner outlines; GAP
        /// separates bowl and drainer areas in the layouts.
        /// </summary>
        private const float EDGES = 10.0f;
        private const float EDGEF = 30.0f;
        private const float GAP = 50.0f;
        private bool mSelected;

        /// <summary>
        /// Only cPoints is allocated here, because Resize allocates every other array; its entries
        /// are assigned only in GetSinkPointsD.
        /// </summary>
        public CHobSink()
        {
            cPoints = new PointF[3];
        }

        /// <summary>
        /// Places a new unit at 0 degrees with its centre at the plan origin and marks it selected.
        /// The datum is the room's surface height plus sDFL. Resize must run before X and Y are
        /// set, because it computes centreX and centreY.
        /// </summary>
        public void Init(TUnit U)
        {
            mU = U;
            mDatum = (short)(modMain.Room.surfHeight + modMain.Room.sDFL);
            Resize();
            X = -centreX;
            Y = -centreY;
            unitOrientation = 0d;
            Selected = true;
        }

        /// <summary>
        /// Used by Clone. It rebuilds the copy's own arrays from U at 0 degrees and then turns them
        /// by rot, so the copy matches the source's position, angle and datum without sharing
        /// arrays with it.
        /// </summary>
        private void Init(TUnit U, float XV, float YV, double rot, short Datum)
        {
            mU = U;
            Resize();
            X = XV;
            Y = YV;
            mDatum = Datum;
            Rotate(rot);
        }

        public override double orientation()
        {
            return unitOrientation;
        }

        /// <summary>
        /// The copy uses the same unit, position, angle and datum; mSelected is not copied, so the
        /// copy starts unselected.
        /// </summary>
        public override CItem Clone
        {
            get
            {
                CHobSink cH = new CHobSink();
                cH.Init(mU, X, Y, unitOrientation, mDatum);
                return cH;
            }
        }

        /// <summary>
        /// Swaps in another unit and keeps the centre where it was. Example: a centre offset of 300
        /// (width 600) replaced by 500 (width 1000) changes X by 300 - 500 = -200, so X + centreX
        /// stays the same. The orientation is zeroed before Resize because Resize lays out at 0
        /// degrees; Rotate then puts back the old angle.
        /// </summary>
        internal override void Change(TUnit U)
        {
            var cx = centreX;
            var cy = centreY;
            mU = U;
            var rot = unitOrientation;
            unitOrientation = 0d;
            Resize();
            X = X + cx - centreX;
            Y = Y + cy - centreY;
            Rotate(rot);
            modMain.Def.Dirty = true;
        }

        internal override TUnit U
        {
            get
            {
                var tmpU = mU;
                return tmpU;
            }
        }

        /// <summary>
        /// Bowl count from the last sink layout; the hob layout does not assign it.
        /// </summary>
        public int NumberOfBowls
        {
            get
            {
                var tmpnBowls = nBowls;
                return tmpnBowls;
            }
        }

        /// <summary>
        /// Setting the datum marks the design dirty; Top, Create3D, AddSplashBack and DrawSlice all
        /// take heights from it.
        /// </summary>
        public override short Datum
        {
            get
            {
                var tmpmDatum = mDatum;
                return tmpmDatum;
            }
            set
            {
                mDatum = value;
                modMain.Def.Dirty = true;
            }
        }

        public override bool SquareCorner
        {
            get
            {
                var tmpSquareCorner = mU.SquareCorner();
                return tmpSquareCorner;
            }
        }

        /// <summary>
        /// True only for the code 1000 DCS, compared without regard to case. It selects the
        /// diagonal outline in Resize and turns on the reference marker and wall snapping.
        /// </summary>
        public bool DiagCornerSink
        {
            get
            {
                string S = Code;
                bool DiagCornerSink = default;
                switch ((Operators.CompareString(S, "1000 DCS", true)))
                {
                    case 0:
                        {
                            DiagCornerSink = true;
                            break;
                        }
                }
                return DiagCornerSink;
            }
        }

        /// <summary>
        /// True for SRB, SRBDL and SRBDR, matched without regard to case; Resize sends these to
        /// GetSinkPointsR and Draw sends them to DrawRoundSink.
        /// </summary>
        private bool RoundSink
        {
            get
            {
                bool RoundSink = default;
                string S = Code;
                if (Operators.CompareString(S, "SRB", true) == 0 || Operators.CompareString(S, "SRBDL", true) == 0 || Operators.CompareString(S, "SRBDR", true) == 0)
                {
                    RoundSink = true;
                }

                return RoundSink;
            }
        }

        /// <summary>
        /// Half-size used by GetBowlPoints. For round codes, or codes containing RBS
        /// (case-sensitive), it is size times 0.5 minus 90, or size times 0.25 minus 55 when the
        /// code contains DL or DR. The size is the smaller of Depth and Width when Height and Width
        /// are both positive, and the larger otherwise. Example: SRB, 600 by 600, with positive
        /// Height gives 600 * 0.5 - 90 = 210. Every other code gets 60.
        /// </summary>
        public float BorderRadius
        {
            get
            {
                float Radius, Denom;
                if (RoundSink | Code.Contains("RBS"))
                {
                    Radius = 0.5f;
                    Denom = 90f;
                    if (Code.Contains("DL") | Code.Contains("DR"))
                    {
                        Radius = 0.25f;
                        Denom = 55f;
                    }
                    if ((Height > 0 & Width > 0))
                    {
                        Denom = (Math.Min(Depth, Width) * Radius - Denom);
                    }
                    else
                    {
                        Denom = (Math.Max(Depth, Width) * Radius - Denom);
                    }
                }
                else
                {
                    Denom = 60f;
                }
                return Denom;
            }
        }

        public override string UserCode
        {
            get
            {
                string tmpUserCode = Strings.Trim(mU.UserCode);
                return tmpUserCode;
            }
        }

        public override string Description
        {
            get
            {
                string tmpDescription = Strings.Trim(mU.Description);
                return tmpDescription;
            }
        }

        public override float CentreUnitX
        {
            get
            {
                var tmpCentreUnitX = centreX + X;
                return tmpCentreUnitX;
            }
        }

        public override float CentreUnitY
        {
            get
            {
                var tmpCentreUnitY = centreY + Y;
                return tmpCentreUnitY;
            }
        }

        public override double Angle
        {
            get
            {
                var tmpAngle = unitOrientation;
                return tmpAngle;
            }
        }

        public override bool Selected
        {
            get
            {
                var tmpSelected = mSelected;
                return tmpSelected;
            }
            set
            {
                mSelected = value;
            }
        }

        public override short Width
        {
            get
            {
                var tmpWidth = mU.Width;
                return tmpWidth;
            }
        }

        public override short Depth
        {
            get
            {
                var tmpDepth = mU.Depth;
                return tmpDepth;
            }
        }

        public override string Code
        {
            get
            {
                var tmpCode = Strings.Trim(mU.Code);
                return tmpCode;
            }
        }

        /// <summary>
        /// Returns a new world-coordinate copy of the outer outline when useOuter is true and of
        /// the inner outline otherwise; the one-element array made first is always replaced.
        /// </summary>
        public PointF[] GetBoxPoints(bool useOuter)
        {
            PointF[] GetBoxPoints = new PointF[0 + 1];
            if (useOuter)
            {
                GetBoxPoints = GetPoints(ref Points);
            }
            else
            {
                GetBoxPoints = GetPoints(ref sPoints);
            }
            return GetBoxPoints;
        }

        /// <summary>
        /// For round-bowl codes, each bowl centre becomes four corners placed BorderRadius from the
        /// centre in each axis, in the order (+,-), (+,+), (-,+), (-,-). The offsets are added
        /// along the plan axes to the already turned centres. Other codes return the bowl array as
        /// it stands. Either way the result is in world coordinates.
        /// </summary>
        public PointF[] GetBowlPoints()
        {
            if (RoundSink | Code.Contains("RBS"))
            {
                // Four entries per bowl, so two bowls use indices 0-3 and 4-7.
                PointF[] pts = new PointF[((nBowls * 4) - 1) + 1];
                int i;
                var loopTo = nBowls - 1;
                for (i = 0; i <= loopTo; i++)
                {
                    pts[i * 4].X = bPoints[i].X + BorderRadius;
                    pts[i * 4].Y = bPoints[i].Y - BorderRadius;
                    pts[(i * 4) + 1].X = bPoints[i].X + BorderRadius;
                    pts[(i * 4) + 1].Y = bPoints[i].Y + BorderRadius;
                    pts[(i * 4) + 2].X = bPoints[i].X - BorderRadius;
                    pts[(i * 4) + 2].Y = bPoints[i].Y + BorderRadius;
                    pts[(i * 4) + 3].X = bPoints[i].X - BorderRadius;
                    pts[(i * 4) + 3].Y = bPoints[i].Y - BorderRadius;
                }
                return GetPoints(ref pts);
            }
            else
            {
                return GetPoints(ref bPoints);
            }
        }

        /// <summary>
        /// Bounds the world outline; while the diagonal sink's marker is shown, the marker apex is
        /// appended so that the box also covers it.
        /// </summary>
        public override RectangleF BoundingBox()
        {
            PointF[] P = GetPoints(ref Points);
            if (ShowRefPoint())
            {
                // Grows the copy by one slot and keeps the existing points, so the new last entry
                // can take the marker apex.
                P = (PointF[])Utils.CopyArray(P, new PointF[(Information.UBound(P, 1) + 1) + 1]);
                P[Information.UBound(P, 1)].X = cPoints[0].X + X;
                P[Information.UBound(P, 1)].Y = cPoints[0].Y + Y;
            }
            return modFunctions.BoundingRectangle(P);
        }

        /// <summary>
        /// Create3D uses this to sample the worktop height under the inner outline.
        /// </summary>
        public RectangleF InnerBoundingBox()
        {
            return modFunctions.BoundingRectangle(GetPoints(ref sPoints));
        }

        /// <summary>
        /// Draws the outline and, while a diagonal corner sink is being dragged, the reference
        /// triangle.
        /// </summary>
        private void DrawOuter(Graphics g)
        {
            DrawPoly(g, Points);
            if (ShowRefPoint())
            {
                DrawPoly(g, cPoints);
            }
        }

        private bool ShowRefPoint()
        {
            // Only show reference point while the user drags this unit
            if (DiagCornerSink && modMain.Selection.Dragging && ReferenceEquals(modMain.Selection.CurrentItem, this))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new array of iP shifted by X + dx and Y + dy; iP itself is not changed, so
        /// Snap can pass a trial offset without moving the unit.
        /// </summary>
        private PointF[] GetPoints(ref PointF[] iP, float dx = 0f, float dy = 0f)
        {
            int ubnd = Information.UBound(iP, 1);
            PointF[] oP = new PointF[ubnd + 1];
            int i;
            var loopTo = ubnd;
            for (i = 0; i <= loopTo; i++)
            {
                oP[i].X = iP[i].X + X + dx;
                oP[i].Y = iP[i].Y + Y + dy;
            }

            return oP;
        }

        /// <summary>
        /// Builds the 3D sub-model, named by the trimmed Face2 with H appended when the layout
        /// builder set mfHand. When the inset flag is set, the worktop height under the inner
        /// outline is subtracted from the datum. The finish colour is passed only when the
        /// override-finish flag is set, and a splashback is added last when its flag is set.
        /// </summary>
        public override void Create3D()
        {
            string S = Strings.Trim(mU.Face2);
            if (mfHand)
            {
                S += "H";
            }
            short hsnkDatum = mDatum;
            if ((mU.Flags & (int)UnitFlags.ufIN_WORKTOP) > 0)
            {
                hsnkDatum = (short)(hsnkDatum - modMain.Room.GetWorktopHeight(InnerBoundingBox()));
            }
            CModel model = new CModel();
            if ((mU.Flags & (int)UnitFlags.ufBOX_IS_SINK) > 0)
            {
                model.CreateAsSubModel(S, mU.Width, mU.Depth, 160, CentreUnitX, CentreUnitY, hsnkDatum, unitOrientation, mU.Finish.Colour);
            }
            else
            {
                model.CreateAsSubModel(S, mU.Width, mU.Depth, 160, CentreUnitX, CentreUnitY, hsnkDatum, unitOrientation);
            }

            // Add splashback when enabled for unit Hob
            if ((mU.Flags & (int)UnitFlags.ufSPLASHBACK) > 0)
            {
                AddSplashBack();
            }
        }

        /// <summary>
        /// Adds a steel vertical quad along the outline edge from corner 0 to corner 3, standing on
        /// the datum and rising by ExtraDim; units that are not hobs return at once. The height
        /// goes in the middle argument of SetPoint and the plan coordinates in the outer two. The
        /// order P0, P1, P3, P2 runs along the bottom edge and back along the top, so the quad does
        /// not cross itself.
        /// </summary>
        private void AddSplashBack() 
        {
            if(!(mU.Hob())) { return; }

            Point3D P0 = modFunctions.SetPoint(Points[0].X + X, mDatum, Points[0].Y + Y);
            Point3D P1 = modFunctions.SetPoint(Points[3].X + X, mDatum, Points[3].Y + Y);
            Point3D P2 = modFunctions.SetPoint(Points[0].X + X, (short)(mDatum + mU.ExtraDim), Points[0].Y + Y);
            Point3D P3 = modFunctions.SetPoint(Points[3].X + X, (short)(mDatum + mU.ExtraDim), Points[3].Y + Y);
            CPolygon pgon = new CPolygon(P0, P1, P3, P2);
            pgon.FaceType = CPolygon.FaceTypeEnum.ftSPLASHBACK;
            pgon.Flags = (int)FaceFlags.f1_MOVELASTIF_NOTINTERSECTED;
            pgon.SetFinish(colType.colSTEEL, false, false);
            modMain.Scene.AddFace(pgon, true);
        }
 
        /// <summary>
        /// Replaces the polygon's colour with white when its lightness is below 6; otherwise it
        /// appends C to the polygon's Graphic name.
        /// </summary>
        private void CheckLightness(ref CPolygon pgon) 
        {
            if (modFunctions.Lightness(pgon.Color) < 6)
            {
                pgon.Color = ColorTranslator.ToOle(Color.White);
            }
            else
            {
                pgon.Graphic = pgon.Graphic + "C";
            }
        }

        /// <summary>
        /// Saves the plan centre rather than X and Y, together with the datum and orientation;
        /// FileRead turns the centre back into X and Y.
        /// </summary>
        internal override LORDETRA.IO.UnitEntry FileWrite(long RecNo)
        {
            LORDETRA.IO.UnitEntry Result = new LORDETRA.IO.UnitEntry(mU, RecNo);
            Result.SetExtras(X + centreX, Y + centreY, mDatum, unitOrientation, 0);
            return Result;
        }

        /// <summary>
        /// X and Y become the saved centre minus half the Width and half the OverallDepth, which
        /// matches centreX and centreY for the box and diagonal layouts. Resize then lays out at 0
        /// degrees, and Rotate adds the saved orientation to the current one, which starts at 0 on
        /// a new object.
        /// </summary>
        public void FileRead(LORDETRA.IO.UnitEntry ue, TUnit U)
        {
            mU = U;
            X = (float)ue.CentreX;
            Y = (float)ue.CentreY;
            X = X - mU.Width / 2f;
            Y = Y - mU.OverallDepth() / 2f;
            mDatum = (short)ue.Datum;
            double rot = ue.UnitOrientation;
            Resize();
            Rotate(rot);
        }

        /// <summary>
        /// Moves the unit by shifting only the world offset; the local arrays and the orientation
        /// stay as they are.
        /// </summary>
        public override void DragBy(float dx, float dy)
        {
            X = X + dx;
            Y = Y + dy;
        }

        /// <summary>
        /// Adjusts a proposed move (dx, dy) so the unit snaps. A diagonal corner sink first offers
        /// its moved marker apex to SnapWall; on success the correction is added, the snapped apex
        /// is reported, and point snapping is skipped. Otherwise the moved outline corners go to
        /// SnapNearestPoint. When nothing snaps, the method returns false and leaves dx and dy
        /// unchanged.
        /// </summary>
        public override bool Snap(ref float dx, ref float dy, ref float xSnap, ref float ySnap)
        {
            float sdx = default, sdy = default;
            if (DiagCornerSink && modMain.SnapMan.SnapWall(cPoints[0].X + X + dx, cPoints[0].Y + Y + dy, ref sdx, ref sdy))
            {
                dx += sdx;
                dy += sdy;
                xSnap = cPoints[0].X + X + dx;
                ySnap = cPoints[0].Y + Y + dy;
                return true;
            }
            PointF[] P = GetPoints(ref Points, dx, dy);
            bool sn = default;
            // Check to see if working point on sink snaps to anything
            if (modMain.SnapMan.SnapNearestPoint(P, ref sdx, ref sdy, ref xSnap, ref ySnap))
            {
                dx += sdx;
                dy += sdy;
                sn = true;
            }
            return sn;
        }

        /// <summary>
        /// Layout for rectangular sinks with square bowls, chosen by exact code without regard to
        /// case. Example: 1000 SL with width 1000 gives d1 = (1000 - 20 - 150) / 2 = 415, so the
        /// bowl spans x 60 to 475 and the drainer runs from 60 + 415 + 50 = 525 to 940; 1000 SR
        /// swaps them, putting the bowl at 525 and the drainer at 60.
        /// </summary>
        private void GetSinkPoints()
        {
            string S = Strings.Trim(mU.Code);
            // d2 is the y extent of the second bowl: Depth - 160, further reduced by GAP for the
            // SBL/SBR pair.
            float d2 = mU.Depth - 160f;
            // A code not listed here leaves nBowls at 1 and d1 and X1 at 0, so bowl 1 becomes a
            // line at x = 0; no drainer is built because Resize has already cleared mfDrainer.
            nBowls = 1;
            float d1 = default, e1 = default, X1 = default, X2 = default, dBowl = default, X3 = default;
            if (Operators.CompareString(S, "1000 SL", true) == 0 || Operators.CompareString(S, "1000 SR", true) == 0)
            {
                // In this branch and the next, hand is set when the code ends in R.
                mfHand = Operators.CompareString(Strings.Right(S, 1), "R", true) == 0;
                nBowls = 1;
                mfDrainer = true;
                d1 = (mU.Width - 20f - 150f) / 2f;
                e1 = d1;
                if (mfHand)
                {
                    X1 = mU.Width - (d1 + EDGES + GAP);
                    X2 = 60f;
                }
                else
                {
                    X1 = 60f;
                    X2 = X1 + d1 + GAP;
                }
            }
            else if (Operators.CompareString(S, "1000 SBL", true) == 0 || Operators.CompareString(S, "1000 SBR", true) == 0)
            {
                mfHand = Operators.CompareString(Strings.Right(S, 1), "R", true) == 0;
                nBowls = 2;
                mfDrainer = true;
                dBowl = 150f;
                // Example 1000 SBL with width 1000 and depth 600: d1 = (1000 - 20 - 200 - 150) / 2
                // = 315, so bowl 1 spans x 60 to 375, the 150-wide bowl 2 spans 425 to 575, and
                // the drainer runs from 625 to 940. d2 = 600 - 160 - 50 = 390, so bowl 2 spans y
                // 130 to 520 while bowl 1 spans 80 to 520.
                d1 = (mU.Width - 20f - 200f - dBowl) / 2f;
                e1 = d1;
                d2 = d2 - GAP;
                if (mfHand)
                {
                    X2 = 60f;
                    X3 = X2 + e1 + GAP;
                    X1 = X3 + dBowl + GAP;
                }
                else
                {
                    X1 = 60f;
                    X3 = X1 + d1 + GAP;
                    X2 = X3 + dBowl + GAP;
                }
            }
            else if (Operators.CompareString(S, "S1B", true) == 0)
            {
                // S1B: one bowl from x = 60 to Width - 60, with no drainer.
                d1 = mU.Width - 20f - 100f;
                X1 = 60f;
                nBowls = 1;
                mfDrainer = false;
            }
            else if (Operators.CompareString(S, "S2B", true) == 0)
            {
                // S2B: two equal bowls of (Width - 170) / 2, GAP apart, with no drainer; d2 stays
                // at Depth - 160, so both bowls span y 80 to Depth - 80.
                d1 = (mU.Width - 20f - 150f) / 2f;
                dBowl = d1;
                X1 = 60f;
                X3 = X1 + d1 + GAP;
                nBowls = 2;
                mfDrainer = false;
            }
            else if (Operators.CompareString(S, "S2BDL", true) == 0 || Operators.CompareString(S, "S2BDR", true) == 0)
            {
                // Unlike the 1000 S codes, hand is set here when the code ends in L. Example with
                // width 1000: d1 = (500 - 110) / 1.5 = 260 and e1 = 1000 - (520 + 220) = 260, so
                // S2BDL puts the drainer at x 60, bowl 2 at 370 and bowl 1 at 680.
                mfHand = Operators.CompareString(Strings.Right(S, 1), "L", true) == 0;
                nBowls = 2;
                mfDrainer = true;
                d1 = (mU.Width / 2f - 110f) / 1.5f;
                dBowl = d1;
                e1 = mU.Width - (2f * d1 + 20f + 200f);
                if (mfHand)
                {
                    X2 = 60f;
                    X3 = X2 + e1 + GAP;
                    X1 = X3 + dBowl + GAP;
                }
                else
                {
                    X1 = 60f;
                    X3 = X1 + d1 + GAP;
                    X2 = X3 + dBowl + GAP;
                }
            }
            // Four corners per bowl; bowl 1 spans y 80 to Depth - 80.
            bPoints = new PointF[(nBowls * 4) - 1 + 1];

            // bowl points 1...
            bPoints[0].X = X1;
            bPoints[0].Y = 80f;
            bPoints[1].X = X1 + d1;
            bPoints[1].Y = 80f;
            bPoints[2].X = X1 + d1;
            bPoints[2].Y = mU.Depth - 80f;
            bPoints[3].X = X1;
            bPoints[3].Y = mU.Depth - 80f;

            // ...poss bowl 2...
            if (nBowls > 1)
            {
                bPoints[4].X = X3;
                // Bowl 2 ends at Depth - 80 like bowl 1; its top is Depth - (d2 + 80), which
                // equals 80 unless d2 was reduced.
                bPoints[4].Y = mU.Depth - (d2 + EDGEF + GAP);
                bPoints[5].X = X3 + dBowl;
                bPoints[5].Y = bPoints[4].Y;
                bPoints[6].X = X3 + dBowl;
                bPoints[6].Y = bPoints[4].Y + d2;
                bPoints[7].X = X3;
                bPoints[7].Y = bPoints[6].Y;
            }


            // ...then outer
            sPoints = new PointF[3 + 1];
            sPoints[0].X = EDGES;
            sPoints[0].Y = EDGEF;
            sPoints[1].X = mU.Width - EDGES;
            sPoints[1].Y = EDGEF;
            sPoints[2].X = mU.Width - EDGES;
            sPoints[2].Y = mU.Depth - EDGEF;
            sPoints[3].X = EDGES;
            sPoints[3].Y = mU.Depth - EDGEF;
            // finally, drainer
            if (!mfDrainer)
            {
                return;
            }
            // hand dependency -> drainer
            doPoints = new PointF[3 + 1];
            doPoints[0].X = X2;
            doPoints[0].Y = 80f;
            doPoints[1].X = X2 + e1;
            doPoints[1].Y = 80f;
            doPoints[2].X = X2 + e1;
            doPoints[2].Y = mU.Depth - 80f;
            doPoints[3].X = X2;
            doPoints[3].Y = mU.Depth - 80f;
            dlPoints = new PointF[5 + 1];
            // Splits the drainer's y extent (Depth - 160) into quarters and places three lines
            // across its width at the inner quarter marks; depth 600 gives dx = 110 and lines at y
            // 190, 300 and 410.
            float dx = modFunctions.Distance(doPoints[1], doPoints[2]) / 4f;
            dlPoints[0].X = X2;
            dlPoints[0].Y = 80f + dx;
            dlPoints[1].X = X2 + e1;
            dlPoints[1].Y = 80f + dx;
            dlPoints[2].X = X2;
            dlPoints[2].Y = 80f + 2f * dx;
            dlPoints[3].X = X2 + e1;
            dlPoints[3].Y = 80f + 2f * dx;
            dlPoints[4].X = X2;
            dlPoints[4].Y = 80f + 3f * dx;
            dlPoints[5].X = X2 + e1;
            dlPoints[5].Y = 80f + 3f * dx;
        }

        /// <summary>
        /// Layout for round bowls, where the bowl entries are circle centres rather than corners:
        /// one bowl sits in the middle, and two bowls sit 255 in from each side. For SRBDL and
        /// SRBDR, three drainer lines are stacked 90 apart from y = Depth / 2 - 90; the middle one
        /// is 360 long, and the outer two are 25 shorter at each end. The middle line starts at x =
        /// 75 when the code ends in L and at Width - 435 otherwise.
        /// </summary>
        private void GetSinkPointsR()
        {
            string S = Strings.Trim(mU.Code);
            float X;
            // mfDrainer stays false even when drainer lines are built, so HasDrainer reports none
            // and only DrawRoundSink draws these lines.
            mfDrainer = false;
            mfHand = Operators.CompareString(Strings.Right(S, 1), "L", true) == 0;
            if (mfHand)
            {
                X = 75.0f;
            }
            else
            {
                X = mU.Width - EDGEF - 225f - 180f;
            }
            if (Operators.CompareString(S, "SRBDL", true) == 0 || Operators.CompareString(S, "SRBDR", true) == 0)
            {
                nBowls = 2;
                dlPoints = new PointF[5 + 1];
                dlPoints[0].X = X + 25.0f;
                dlPoints[0].Y = mU.Depth / 2f - 180f + 90f;
                dlPoints[1].X = X + 360f - 25f;
                dlPoints[1].Y = dlPoints[0].Y;
                dlPoints[2].X = X;
                dlPoints[2].Y = dlPoints[0].Y + 90f;
                dlPoints[3].X = X + 360f;
                dlPoints[3].Y = dlPoints[2].Y;
                dlPoints[4].X = X + 25.0f;
                dlPoints[4].Y = dlPoints[3].Y + 90f;
                dlPoints[5].X = X + 360f - 25f;
                dlPoints[5].Y = dlPoints[4].Y;
            }
            else if (Operators.CompareString(S, "SRB", true) == 0)
            {
                nBowls = 1;
            }
            bPoints = new PointF[nBowls - 1 + 1];
            if (nBowls == 1)
            {
                bPoints[0].X = mU.Width / 2f;
                bPoints[0].Y = mU.Depth / 2f;
            }
            else
            {
                bPoints[0].X = 225f + EDGEF;
                bPoints[0].Y = mU.Depth / 2f;
                bPoints[1].X = mU.Width - 225f - EDGEF;
                bPoints[1].Y = mU.Depth / 2f;
            }
            sPoints = new PointF[3 + 1];
            sPoints[0].X = EDGES;
            sPoints[0].Y = EDGEF;
            sPoints[1].X = mU.Width - EDGES;
            sPoints[1].Y = EDGEF;
            sPoints[2].X = mU.Width - EDGES;
            sPoints[2].Y = mU.Depth - EDGEF;
            sPoints[3].X = EDGES;
            sPoints[3].Y = mU.Depth - EDGEF;
        }

        /// <summary>
        /// Layout for the square-corner L. Bowl 2 is bowl 1 with x and y swapped, so the pair is
        /// symmetric about the diagonal x = y, and the drainer is a five-point shape in the corner.
        /// Example with width 1000 and depth 600: d1 = 440 and d2 = 400, so bowl 1 spans x 80 to
        /// 520 and y 540 to 940, and bowl 2 spans x 540 to 940 and y 80 to 520.
        /// </summary>
        private void GetSinkPointsL()
        {
            nBowls = 2;
            mfHand = false;
            mfDrainer = true;
            float X, Y, d1, d2, d3;
            X = 80f;
            Y = 60f;
            d1 = mU.Depth - 2.0f * 80f;
            d2 = mU.Width - mU.Depth;
            bPoints = new PointF[7 + 1];
            bPoints[0].X = X;
            bPoints[0].Y = mU.Width - Y;
            bPoints[1].X = X;
            bPoints[1].Y = mU.Width - (Y + d2);
            bPoints[2].X = X + d1;
            bPoints[2].Y = mU.Width - (Y + d2);
            bPoints[3].X = X + d1;
            bPoints[3].Y = mU.Width - Y;
            bPoints[4].X = mU.Width - Y;
            bPoints[4].Y = X;
            bPoints[5].X = mU.Width - Y;
            bPoints[5].Y = X + d1;
            bPoints[6].X = mU.Width - (Y + d2);
            bPoints[6].Y = X + d1;
            bPoints[7].X = bPoints[6].X;
            bPoints[7].Y = X;
            // The inner outline follows the L, inset by EDGES and EDGEF; its inside corner is at
            // (Depth - 30, Depth - 30), and its outer corner is cut from (30, 180) to (180, 30).
            sPoints = new PointF[6 + 1];
            sPoints[0].X = mU.Width - EDGES;
            sPoints[0].Y = EDGEF;
            sPoints[1].X = mU.Width - EDGES;
            sPoints[1].Y = mU.Depth - EDGEF;
            sPoints[2].X = mU.Depth - EDGEF;
            sPoints[2].Y = mU.Depth - EDGEF;
            sPoints[3].X = mU.Depth - EDGEF;
            sPoints[3].Y = mU.Width - EDGES;
            sPoints[4].X = EDGEF;
            sPoints[4].Y = mU.Width - EDGES;
            sPoints[5].X = EDGEF;
            sPoints[5].Y = 180f;
            sPoints[6].X = 180f;
            sPoints[6].Y = EDGEF;
            // Corners in order are (80, d3), (80, 230), (230, 80), (d3, 80) and (d3, d3), where d3
            // = Width - (110 + d2) = Depth - 110; the example gives 490.
            doPoints = new PointF[4 + 1];
            d3 = mU.Width - (Y + d2 + GAP);
            doPoints[0].X = X;
            doPoints[0].Y = d3;
            doPoints[1].X = X;
            doPoints[1].Y = X + 150f;
            doPoints[2].X = X + 150f;
            doPoints[2].Y = X;
            doPoints[3].X = d3;
            doPoints[3].Y = X;
            doPoints[4].X = d3;
            doPoints[4].Y = d3;
            // Three drainer lines, all at 45 degrees. With the example numbers they run from (80,
            // 230) to (340, 490), from (230, 80) to (490, 340), and from the cut edge's midpoint
            // (155, 155) to (490, 490).
            dlPoints = new PointF[5 + 1];
            dlPoints[0].X = doPoints[1].X;
            dlPoints[0].Y = doPoints[1].Y;
            dlPoints[1].X = doPoints[0].X + modFunctions.Distance(doPoints[0], doPoints[1]);
            dlPoints[1].Y = doPoints[0].Y;
            dlPoints[2].X = doPoints[2].X;
            dlPoints[2].Y = doPoints[2].Y;
            dlPoints[3].X = doPoints[3].X;
            dlPoints[3].Y = doPoints[3].Y;
            dlPoints[3].Y = dlPoints[3].Y + modFunctions.Distance(doPoints[2], doPoints[3]);
            dlPoints[4].X = doPoints[1].X + (doPoints[2].X - doPoints[1].X) / 2f;
            dlPoints[4].Y = doPoints[1].Y + (doPoints[2].Y - doPoints[1].Y) / 2f;
            dlPoints[5].X = doPoints[4].X;
            dlPoints[5].Y = doPoints[4].Y;
        }

        /// <summary>
        /// Layout for the diagonal corner sink. The inner outline and bowls are built about x = 0
        /// and then shifted by Width / 2, while the drainer is built directly in unit coordinates.
        /// Example with width 1000 and depth 600: d1 = 540, a = 490, b = 310 and c = 130, giving
        /// inner corners (630, 570), (370, 570), (10, 210), (190, 30), (810, 30) and (990, 210).
        /// </summary>
        private void GetSinkPointsD()
        {
            nBowls = 2;
            mfHand = false;
            mfDrainer = true;
            float d1 = mU.Depth - 60.0f;
            float a = mU.Width / 2f - EDGES;
            float b = a - d1 / 3f;
            float c = a - 2.0f * d1 / 3f;
            sPoints = new PointF[5 + 1];
            sPoints[0].X = c;
            sPoints[0].Y = EDGEF + d1;
            sPoints[1].X = -c;
            sPoints[1].Y = EDGEF + d1;
            sPoints[2].X = -a;
            sPoints[2].Y = EDGEF + d1 / 3f;
            sPoints[3].X = -b;
            sPoints[3].Y = EDGEF;
            sPoints[4].X = b;
            sPoints[4].Y = EDGEF;
            sPoints[5].X = a;
            sPoints[5].Y = EDGEF + d1 / 3f;
            modFunctions.Translate2D(ref sPoints, mU.Width / 2f, 0f);
            // Bowl 1 is 2c wide, centred, and spans y 80 to Depth - 80 (570 - 50 = 520 in the
            // example); bowl 2 starts GAP to its right.
            bPoints = new PointF[7 + 1];
            a = c;
            bPoints[0].X = -a;
            bPoints[0].Y = EDGEF + d1 - GAP;
            bPoints[1].X = -a;
            bPoints[1].Y = 80f;
            bPoints[2].X = a;
            bPoints[2].Y = 80f;
            bPoints[3].X = a;
            bPoints[3].Y = EDGEF + d1 - GAP;
            bPoints[4].X = a + GAP;
            bPoints[4].Y = EDGEF + d1 - 100;
            bPoints[5].X = a + GAP;
            bPoints[5].Y = 130f;
            bPoints[6].X = a + GAP + 150;
            bPoints[6].Y = 130f;
            bPoints[7].X = a + GAP + 150;
            bPoints[7].Y = EDGEF + d1 - 100 - 150;
            modFunctions.Translate2D(ref bPoints, mU.Width / 2f, 0f);
            doPoints = new PointF[3 + 1];
            // With the example, b = 500 - 130 - 50 = 320, d2 = 260 and d3 = 130, so the drainer
            // corners are (320, 470), (60, 210), (190, 80) and (320, 80), GAP to the left of bowl
            // 1.
            b = mU.Width / 2f - a - GAP;
            float d2 = 2f * d1 / 3f - 100.0f;
            float d3 = d1 / 3f - GAP;
            doPoints[0].X = b;
            doPoints[0].Y = EDGEF + d1 - 100.0f;
            doPoints[1].X = b - d2;
            doPoints[1].Y = EDGEF + d1 / 3f;
            doPoints[2].X = b - d2 + d3;
            doPoints[2].Y = 80f;
            doPoints[3].X = b;
            doPoints[3].Y = 80f;
            dlPoints = new PointF[5 + 1];
            // The three lines all end at x = b and sit at the quarter marks of edge 0 to 3, and
            // each starts on the drainer's slanted edge. Example: dx = 390 / 4 = 97.5 gives lines
            // at y 177.5, 275 and 372.5, starting at x 92.5, 125 and 222.5.
            float dx = modFunctions.Distance(doPoints[0], doPoints[3]) / 4f;
            d3 = modFunctions.Distance(doPoints[2], doPoints[3]) + dx;
            dlPoints[0].X = b - d3;
            dlPoints[0].Y = 80f + dx;
            dlPoints[1].X = b;
            dlPoints[1].Y = 80f + dx;
            d3 = 2f * dx;
            dlPoints[2].X = b - d3;
            dlPoints[2].Y = 80f + 2f * dx;
            dlPoints[3].X = b;
            dlPoints[3].Y = 80f + 2f * dx;
            d3 = dx;
            dlPoints[4].X = b - d3;
            dlPoints[4].Y = 80f + 3f * dx;
            dlPoints[5].X = b;
            dlPoints[5].Y = 80f + 3f * dx;
            // Reference marker: its apex is at (Width / 2, Depth - ExtraDim), and its base corners
            // lie 50 to either side and 50 further in y; Snap offers the apex to walls, and
            // BoundingBox includes it while it is shown.
            cPoints[0].X = mU.Width / 2f;
            cPoints[0].Y = (short)(mU.Depth - mU.ExtraDim);
            cPoints[1].X = cPoints[0].X - GAP;
            cPoints[1].Y = cPoints[0].Y + GAP;
            cPoints[2].X = cPoints[0].X + GAP;
            cPoints[2].Y = cPoints[0].Y + GAP;
        }

        /// <summary>
        /// Layout for hobs. There are 4 rings, or 5 or 6 when the code contains 5B/5P or 6B/6P
        /// (case ignored; 6 wins if both match). The radius is the smaller of a width-based and a
        /// depth-based value, each rounded by Math.Round with ties to even. The four corner rings
        /// sit radHob + 67.5 in from the sides in x and radHob + 100 in from the edges in y.
        /// </summary>
        private void GetHobPoints()
        {
            nHobRings = 4;
            if (Strings.InStr(mU.Code, "5B", CompareMethod.Text) > 0 | Strings.InStr(mU.Code, "5P", CompareMethod.Text) > 0)
            {
                nHobRings = 5;
            }
            if (Strings.InStr(mU.Code, "6B", CompareMethod.Text) > 0 | Strings.InStr(mU.Code, "6P", CompareMethod.Text) > 0)
            {
                nHobRings = 6;
            }
            switch ((nHobRings - 4))
            {
                case 0:
                    {
                        // Example with 4 rings on 600 by 510: rdHx = round(415 / 4) = 104 and rdHy
                        // = round(260 / 4) = 65, so radHob = 65 and the corner rings sit at x
                        // 132.5 and 467.5, y 165 and 345.
                        var rdHx = (int)Math.Round((double)((mU.Width - 185f) / 4f));
                        var rdHy = (int)Math.Round((double)((mU.Depth - 250f) / 4f));
                        if ((rdHx > rdHy))
                        {
                            radHob = rdHy;
                        }
                        else
                        {
                            radHob = rdHx;
                        }
                        bPoints = new PointF[3 + 1];
                        break;
                    }
                case 1:
                    {
                        var rdHx = (int)Math.Round((double)((mU.Width - 135f) / 6f));
                        var rdHy = (int)Math.Round((double)((mU.Depth - 250f) / 4f));
                        if ((rdHx > rdHy))
                        {
                            radHob = rdHy;
                        }
                        else
                        {
                            radHob = rdHx;
                        }
                        bPoints = new PointF[4 + 1];
                        // The fifth ring sits in the middle. Width and Depth are divided as
                        // integers before the cast, so an odd size loses the half: width 601 gives
                        // 300.
                        bPoints[4].X = (float)(mU.Width / 2);
                        bPoints[4].Y = (float)(mU.Depth / 2);
                        break;
                    }
                case 2:
                    {
                        var rdHx = (int)Math.Round((double)((mU.Width - 235f) / 6f));
                        var rdHy = (int)Math.Round((double)((mU.Depth - 250f) / 4f));
                        if ((rdHx > rdHy))
                        {
                            radHob = rdHy;
                        }
                        else
                        {
                            radHob = rdHx;
                        }
                        bPoints = new PointF[5 + 1];
                        // The two middle rings sit on the corner rows at x = Width / 2, again
                        // using integer division.
                        bPoints[4].X = (float)(mU.Width / 2);
                        bPoints[4].Y = radHob + 100f;
                        bPoints[5].X = (float)(mU.Width / 2);
                        bPoints[5].Y = mU.Depth - (radHob + 100f);
                        break;
                    }
            }
            bPoints[0].X = radHob + 67.5f;
            bPoints[0].Y = radHob + 100.0f;
            bPoints[1].X = mU.Width - (radHob + 67.5f);
            bPoints[1].Y = radHob + 100.0f;
            bPoints[2].X = mU.Width - (radHob + 67.5f);
            bPoints[2].Y = mU.Depth - (radHob + 100.0f);
            bPoints[3].X = radHob + 67.5f;
            bPoints[3].Y = mU.Depth - (radHob + 100.0f);
            sPoints = new PointF[3 + 1];
            sPoints[0].X = EDGES;
            sPoints[0].Y = EDGEF;
            sPoints[1].X = mU.Width - EDGES;
            sPoints[1].Y = EDGEF;
            sPoints[2].X = mU.Width - EDGES;
            sPoints[2].Y = mU.Depth - EDGEF;
            sPoints[3].X = EDGES;
            sPoints[3].Y = mU.Depth - EDGEF;
        }

        /// <summary>
        /// Draws each round bowl as circles of diameter 450 and 360 around its centre, filling the
        /// larger one white first, then draws any drainer lines.
        /// </summary>
        private void DrawRoundSink(Graphics g)
        {
            Pen RedPen;
            if (mSelected)
            {
                RedPen = modMain.Draw2D.BluePen;
            }
            else
            {
                RedPen = modMain.Draw2D.BlackPen;
            }
            int i;
            var loopTo = nBowls - 1;
            for (i = 0; i <= loopTo; i++)
            {
                // & binds tighter than |, so the fill is skipped when printing, or when this unit
                // is selected and being dragged.
                if (!(modMain.Printing | mSelected & modMain.Selection.Dragging))
                {
                    g.FillEllipse(Brushes.White, bPoints[i].X + X - 225f, bPoints[i].Y + Y - 225f, 450f, 450f);
                }
                g.DrawEllipse(RedPen, bPoints[i].X + X - 225f, bPoints[i].Y + Y - 225f, 450f, 450f);
                g.DrawEllipse(RedPen, bPoints[i].X + X - 180f, bPoints[i].Y + Y - 180f, 360f, 360f);
            }
            DrawLines(g, ref dlPoints);
        }

        /// <summary>
        /// Draws a closed polygon of numPts points starting at index ordpt, shifted by the world
        /// offset; the defaults take the whole array. DrawSink passes (0, 4) and (4, 4) to draw the
        /// two bowls held in one array.
        /// </summary>
        private void DrawPoly(Graphics g, PointF[] P, int ordpt = -1, int numPts = -1)
        {
            SizeF XY = new SizeF(X, Y);
            Pen RedPen;
            if (mSelected)
            {
                RedPen = modMain.Draw2D.BluePen;
            }
            else
            {
                RedPen = modMain.Draw2D.BlackPen;
            }

            if (ordpt == -1)
            {
                ordpt = Information.LBound(P, 1);
            }

            if (numPts == -1)
            {
                numPts = Information.UBound(P, 1) + 1;
            }

            int i;
            var loopTo = ordpt + numPts - 2;
            for (i = ordpt; i <= loopTo; i++)
            {
                g.DrawLine(RedPen, P[i] + XY, P[i + 1] + XY);
            }

            // Closing edge from the last point back to the first.
            g.DrawLine(RedPen, P[ordpt + numPts - 1] + XY, P[ordpt] + XY);
        }

        /// <summary>
        /// Draws one segment per pair (0-1, 2-3, ...); a trailing odd point is ignored, and a null
        /// array draws nothing, which covers layouts without drainer lines.
        /// </summary>
        private void DrawLines(Graphics g, ref PointF[] P)
        {
            if (P == null)
            {
                return;
            }

            SizeF XY = new SizeF(X, Y);
            int i;
            var loopTo = Information.UBound(P, 1) - 1;
            for (i = Information.LBound(P, 1); i <= loopTo; i += 2)
            {
                if (Selected)
                {
                    g.DrawLine(modMain.Draw2D.BluePen, P[i] + XY, P[i + 1] + XY);
                }
                else
                {
                    g.DrawLine(modMain.Draw2D.BlackPen, P[i] + XY, P[i + 1] + XY);
                }
            }
        }

        /// <summary>
        /// Draws the square-cornered bowls and, when there is a drainer, its outline and lines; the
        /// diagonal and L corner sinks are drawn here too, from their own arrays.
        /// </summary>
        private void DrawSink(Graphics g)
        {
            DrawPoly(g, bPoints, 0, 4);
            if (nBowls == 2)
            {
                DrawPoly(g, bPoints, 4, 4);
            }
            if (!mfDrainer)
            {
                return;
            }
            DrawPoly(g, doPoints);
            DrawLines(g, ref dlPoints);
        }

        /// <summary>
        /// Here the parameters hide the X and Y fields, but GetPoints still reads the fields. If
        /// the given point is within snap tolerance of an outline corner, it is moved onto the
        /// first such corner in outline order and true is returned.
        /// </summary>
        public override bool OnPoint(ref float X, ref float Y)
        {
            PointF[] P = GetPoints(ref Points);
            int i;
            var loopTo = Information.UBound(P, 1);
            for (i = 0; i <= loopTo; i++)
            {
                if (modFunctions.WithinDistance(X, Y, P[i].X, P[i].Y, modMain.SnapMan.Tolerance))
                {
                    X = P[i].X;
                    Y = P[i].Y;
                    return true;
                }
            }
            return false;
        }

        public override bool SnapToWorktopLevel
        {
            get
            {
                var tmpSnapToWorktopHeight = true;
                return tmpSnapToWorktopHeight;
            }
        }

        /// <summary>
        /// Reflects the flag set by the layout builders; the round-bowl layout leaves it false even
        /// when it draws drainer lines.
        /// </summary>
        public bool HasDrainer
        {
            get
            {
                var tmpHasDrainer = mfDrainer;
                return tmpHasDrainer;
            }
        }

        /// <summary>
        /// True only when every world outline corner lies in R; RectangleF.Contains treats the
        /// right and bottom edges as outside.
        /// </summary>
        public override bool InRectangle(RectangleF R)
        {
            PointF[] P = GetPoints(ref Points);
            int i;
            var loopTo = Information.UBound(P, 1);
            for (i = 0; i <= loopTo; i++)
            {
                if (!R.Contains(P[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Turns the unit about a plan point. The world centre is rotated about (XC, YC), X and Y
        /// are recomputed so the centre lands there, and Rotate turns the local arrays about their
        /// own centre by the same angle.
        /// </summary>
        public override void RotateAt(double rot, float XC, float YC)
        {
            float X1 = X + centreX, Y1 = Y + centreY;
            modFunctions.Rotate2D(ref X1, ref Y1, rot, XC, YC);
            X = X1 - centreX;
            Y = Y1 - centreY;
            Rotate(rot);
        }

        /// <summary>
        /// Reflects across the vertical line x = XC: the centre moves by twice its distance to the
        /// line, and turning by -2 times the orientation turns an angle θ into -θ (30 is turned by
        /// -60). HandItem then swaps in the handed unit if there is one.
        /// </summary>
        public override void Mirror(float XC)
        {
            float dist = 2 * (XC - (X + centreX));
            Rotate(-unitOrientation * 2.0);
            X = X + dist;
            HandItem();
        }

        /// <summary>
        /// Reflects across the horizontal line y = YC: turning by 2(90 - θ) leaves 180 - θ, so 30
        /// becomes 150, and the centre moves by twice its distance to the line.
        /// </summary>
        public override void Flip(float YC)
        {
            float dist = 2 * (YC - (Y + centreY));
            Rotate(2 * (90d - unitOrientation));
            Y = Y + dist;
            HandItem();
        }

        /// <summary>
        /// Square-corner units get an extra 90-degree turn. The light list is asked only when the
        /// unit list has no handed version. On a swap, the points are rebuilt at 0 degrees and the
        /// angle put back, but X and Y are kept, so unlike Change the centre can shift if the size
        /// differs.
        /// </summary>
        private void HandItem()
        {
            if (SquareCorner)
            {
                Rotate(90d);
            }
            if (modMain.UnitList.GetHandedVersion(ref mU) || modMain.LightList.GetHandedVersion(ref mU))
            {
                var rot = unitOrientation;
                unitOrientation = 0d;
                Resize();
                Rotate(rot);
            }
        }

        public override bool OnMe(float X, float Y, bool BBOnly = false)
        {
            // Hit test against the world outline only.
            bool OnMe = modFunctions.PtInPolygon(X, Y, GetPoints(ref Points));
            return OnMe;
        }

        private enum UnitFlags
        {
            /// <summary>
            /// Local names for the modUnit flag bits that Create3D tests.
            /// </summary>
            ufIN_WORKTOP = modUnit.ufINSET,
            ufBOX_IS_SINK = modUnit.ufOVERRIDE_FINISH,
            ufSPLASHBACK = modUnit.ufSPLASHBACK
        }

        private enum FaceFlags
        {
            f1_MOVELASTIF_NOTINTERSECTED = 1
        }

        /// <summary>
        /// Builds the outline and the hob or sink detail at 0 degrees from mU: the L-shaped and
        /// diagonal corner sinks have their own outlines, everything else is a Width by Depth box.
        /// </summary>
        public void Resize()
        {
            float w = mU.Width;
            float d = mU.Depth;
            // Drainer state is cleared first, so layouts that build no drainer leave doPoints and
            // dlPoints null, which DrawLines checks for.
            mfDrainer = false;
            doPoints = null;
            dlPoints = null;
            centreX = w / 2f;
            // The centre uses OverallDepth rather than Depth, the same half-depth that FileRead
            // subtracts.
            centreY = mU.OverallDepth() / 2f;
            if (DiagCornerSink)
            {
                // The back is the full width and the front is cut at both corners, a third of the
                // depth deep.
                float b = w / 2f - d / 3f;
                // Example with width 1000 and depth 600: b = 300 and c = 100, giving corners (600,
                // 600), (400, 600), (0, 200), (200, 0), (800, 0) and (1000, 200).
                float c = w / 2f - 2f * d / 3f;
                Points = new PointF[6];
                Points[0] = new PointF(w / 2f + c, d);
                Points[1] = new PointF(w / 2f - c, d);
                Points[2] = new PointF(0f, d / 3f);
                Points[3] = new PointF(w / 2f - b, 0f);
                Points[4] = new PointF(w / 2f + b, 0f);
                Points[5] = new PointF(w, d / 3f);
                GetSinkPointsD();
            }
            else if (mU.SquareCorner())
            {
                // An L of two arms Depth deep, each Width long.
                Points = new PointF[6];
                Points[0] = new PointF(0f, 0f);
                Points[1] = new PointF(w, 0f);
                Points[2] = new PointF(w, d);
                Points[3] = new PointF(d, d);
                Points[4] = new PointF(d, w);
                Points[5] = new PointF(0f, w);
                // The L spans Width in both directions, so its centre is (w / 2, w / 2).
                centreY = w / 2f;
                GetSinkPointsL();
            }
            else
            {
                Points = new PointF[4];
                Points[0] = new PointF(0f, 0f);
                Points[1] = new PointF(w, 0f);
                Points[2] = new PointF(w, d);
                Points[3] = new PointF(0f, d);
                // Hobs are tested before round codes, so a unit that counts as a hob never gets a
                // sink layout.
                if (mU.Hob())
                {
                    GetHobPoints();
                }
                else if (RoundSink)
                {
                    GetSinkPointsR();
                }
                else
                {
                    GetSinkPoints();
                }
            }
            // Outline corner count: 6 for the two corner shapes, 4 for boxes.
            noPolyPoints = Points.Length;
        }

        /// <summary>
        /// Turns every point array about the centre and adds rot to the orientation.
        /// </summary>
        public override void Rotate(double rot)
        {
            // Every array is turned about the same local centre, so their relative layout is kept;
            // X and Y are not changed.
            unitOrientation = modFunctions.ModDbl(unitOrientation + rot, 360);
            modFunctions.Rotate2D(ref Points, rot, centreX, centreY);
            modFunctions.Rotate2D(ref sPoints, rot, centreX, centreY);
            modFunctions.Rotate2D(ref bPoints, rot, centreX, centreY);
            modFunctions.Rotate2D(ref doPoints, rot, centreX, centreY);
            modFunctions.Rotate2D(ref dlPoints, rot, centreX, centreY);
            modFunctions.Rotate2D(ref cPoints, rot, centreX, centreY);
        }

        public override void Draw(Graphics g, [Optional, DefaultParameterValue(null)] ref DrawingDimensions drawingDimensions, [Optional, DefaultParameterValue(null)] ref PartsList partsList, string category = "")
        {
            // The outline is filled white except when printing or while this unit is dragged.
            if (!(modMain.Printing | mSelected & modMain.Selection.Dragging))
            {
                g.FillPolygon(Brushes.White, GetPoints(ref Points));
            }
            DrawOuter(g);
            // When dimensions are collected, each world outline corner becomes one Dimension under
            // the given category.
            if (drawingDimensions != null)
            {
                ObjectDimensions objectDimensions = new ObjectDimensions();
                objectDimensions.category = category;
                foreach (PointF p in GetPoints(ref Points))
                {
                    Dimension dimension = new Dimension();
                    dimension.horizontalDimension = p.X;
                    dimension.verticalDimension = p.Y;
                    objectDimensions.addDimension(dimension);
                }
                drawingDimensions.addObjectDimension(objectDimensions);
            }
            if (mU.Hob())
            {
                // Hob rings are circles of radius radHob around each entry of bPoints.
                Pen pen = mSelected ? modMain.Draw2D.BluePen : modMain.Draw2D.BlackPen;
                DrawPoly(g, sPoints);
                for (int i = 0; i <= Information.UBound(bPoints, 1); i++)
                {
                    g.DrawEllipse(pen, bPoints[i].X + X - radHob, bPoints[i].Y + Y - radHob, 2f * radHob, 2f * radHob);
                }
            }
            else if (RoundSink)
            {
                DrawPoly(g, sPoints);
                DrawRoundSink(g);
            }
            else
            {
                DrawPoly(g, sPoints);
                DrawSink(g);
            }
        }

        public override void DrawSlice(Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, ref PartsList partsList, string category)
        {
            PointF[] P = GetPoints(ref Points);
            // Each outline corner is wrapped in its own one-point array before slicing with 10 and
            // the datum; the slice is drawn only when the line meets the outline.
            PointF[][] outline = new PointF[P.Length][];
            for (int i = 0; i < P.Length; i++)
            {
                outline[i] = new PointF[] { P[i] };
            }
            bool intersects = false;
            PointF[][] slice = modFunctions.getVerticalSlice(10f, mDatum, outline, sliceLine, ref drawingDimensions, ref intersects, category);
            if (intersects)
            {
                modFunctions.DrawVerticalSlice(g, slice);
            }
        }

        public override int Top
        {
            get
            {
                // The datum plus 10, the same 10 that DrawSlice passes to getVerticalSlice.
                var tmpTop = mDatum + 10;
                return tmpTop;
            }
        }
    }
}
