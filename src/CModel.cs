/*
 * CModel places one item from a TUnit in a room plan and renders it both as a 2D plan outline
 * through System.Drawing and as a 3D model through OpenGL and the shared scene. Init, Change,
 * FileRead and the private Init follow the same order. ReadDims loads the base dimensions and the
 * tap and shower anchors from the plans definition text, Resize builds unrotated plan geometry
 * around the origin, and Rotate then turns every local point set and sets the orientation. All
 * plan geometry is held relative to the centre X, Y, so moving changes only the centre, and
 * GetPoints adds the centre back whenever world coordinates are needed. The 3D side draws .3dm,
 * .3dr, .msk and .3dg binary meshes or cached OBJ models, scaled by the ratio of the unit's
 * current size to the base size from the plans file.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA
{
    [Microsoft.VisualBasic.CompilerServices.OptionText()]
    internal partial class CModel : CItem
    {
        /// <summary>
        /// The unit record this item shows. Its Width, Depth and Height are the placed size, while
        /// mWidth, mDepth and mHeight hold the base size of the model files. CreateAsFlue,
        /// CreateAsBottle and CreateAsSubModel write straight into its fields.
        /// </summary>
        public TUnit mU;
        /// <summary>
        /// Plan centre of the item. In the 3D code X maps to GL X, plan Y maps to GL Z, and mDatum
        /// gives the GL height.
        /// </summary>
        private float X;
        private float Y;
        /// <summary>
        /// Rotation in degrees, as passed to glRotatef. It is changed only through Rotate, together
        /// with the plan points, or reset to 0 just before Resize rebuilds them unrotated;
        /// otherwise the outline and the angle would drift apart.
        /// </summary>
        private double unitOrientation;
        /// <summary>
        /// Height of the item's base above the floor. It is the GL Y of the model origin and the
        /// bottom used by Top and by slices.
        /// </summary>
        private short mDatum;
        /// <summary>
        /// Option bits. ofHAND selects the second shower anchor, the R variant of ShowerSS files
        /// and the other handle side of glass panels, and ofLIGHT switches the downlight on.
        /// FileWrite saves them.
        /// </summary>
        public int mOptionFlags;
        private float mOldPrice;
        private bool mSelected;
        /// <summary>
        /// The four plan corners relative to the centre, in the order (-W/2,-D/2), (W/2,-D/2),
        /// (W/2,D/2), (-W/2,D/2) before rotation. They serve hit tests, snapping, the bounding box
        /// and plain drawing.
        /// </summary>
        private System.Drawing.PointF[] Points;
        /// <summary>
        /// Count chosen by GetSnapPointsResize. Zero makes Snap and GetSnapPoints do nothing.
        /// </summary>
        private int noSnapPoints;
        private int noPolyLines;
        /// <summary>
        /// Local snap points copied from Points when Resize runs. PointF is a value type, so these
        /// are separate copies, and Rotate has to turn them along with Points.
        /// </summary>
        private System.Drawing.PointF[] SnapPoints;
        /// <summary>
        /// True when the .2dp outline file exists. Poly and Polylines then replace the plain box in
        /// drawing and hit tests.
        /// </summary>
        private bool mfPoly;
        private bool mfGlazed;
        /// <summary>
        /// Base size read from the plans definition. Every scale factor divides the unit's size by
        /// one of these. For example, a unit 1200 wide drawn from a 600 wide base scales X by 2.
        /// </summary>
        private short mDepth;
        private short mWidth;
        private short mHeight;
        /// <summary>
        /// Override colour, where -1 means none. Only CreateAsFlue and CreateAsSubModel set it.
        /// </summary>
        private long mColour;
        /// <summary>
        /// A one-element array so Rotate2D can turn the downlight point together with the other
        /// point sets.
        /// </summary>
        private System.Drawing.PointF[] LP;
        private float LRad;
        private const short ofHAND = 1;
        private const int ofLIGHT = 4;

        /// <summary>
        /// The first polyline of the .2dp file, the main outline.
        /// </summary>
        private TPolylineF Poly;
        /// <summary>
        /// Further polylines of the .2dp file, drawn unfilled. noPolyLines holds how many were
        /// read.
        /// </summary>
        private TPolylineF[] Polylines;

        /// <summary>
        /// An anchor from the plans definition in base model units: X across, Y up, Z along the
        /// depth, and a, a turn in degrees about the vertical axis.
        /// </summary>
        private struct TPosition
        {
            public float X;
            public float Y;
            public float Z;
            public float a;
        }

        private TPosition TapPos;
        /// <summary>
        /// Two shower anchors. Index 1 is used when ofHAND is set and index 0 otherwise.
        /// </summary>
        private TPosition[] ShowerPos;
        /// <summary>
        /// Plan outline of the shower head, read from Shower1.2dp and placed at the chosen anchor
        /// relative to the item centre.
        /// </summary>
        private TPolylineF PolyShower;

        /// <summary>
        /// The tap centre followed by two points 85 units to either side, all relative to the item
        /// centre.
        /// </summary>
        private System.Drawing.PointF[] TapPoints;


        /// <summary>
        /// Used by CreateGL to bind the Face1 texture. When it is unset, no texture is bound.
        /// </summary>
        private CTextureManager TM;

        /// <summary>
        /// Sizes the point arrays that Resize and GetLightPosition fill in place. mColour starts at
        /// -1, so no override colour applies.
        /// </summary>
        public CModel()
        {
            Points = new System.Drawing.PointF[4];
            mColour = -1L;
            LP = new System.Drawing.PointF[1];

            ShowerPos = new TPosition[2];
            TapPoints = new System.Drawing.PointF[3];
        }

        /// <summary>
        /// Places a new item at the origin, unrotated and selected. ReadDims must come before
        /// Resize, which needs the base size and anchors. GetInitialDatum runs last because it
        /// reads only the unit code and the room.
        /// </summary>
        public void Init(TUnit U)
        {
            mU = U;
            ReadDims();
            Resize();
            X = 0f;
            Y = 0f;
            unitOrientation = 0.0d;
            Selected = true;
            GetInitialDatum();
        }

        /// <summary>
        /// Used by Clone. The new object starts at orientation 0, so Resize builds unrotated
        /// geometry and Rotate(rot) then turns it and sets the orientation to rot.
        /// </summary>
        private void Init(TUnit U, float XV, float YV, double rot, short Datum, int Flags)
        {
            mU = U;
            ReadDims();
            Resize();
            X = XV;
            Y = YV;
            mOptionFlags = Flags;
            mDatum = Datum;
            Rotate(rot);
        }

        public override double orientation()
        {
            return unitOrientation;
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
        /// Lists every file path this item may need, whether or not the file exists. For File1
        /// \OBJ\Vase without the P flag, the 3D base is \Models\OBJ\Vase. That gives
        /// \Models\Vase.obj and .mtl, then \Models\OBJ\Vase.3dr and .msk, then \Models\Vase.3dg and
        /// \Models\Vase.2dp.
        /// </summary>
        public System.Collections.Generic.List<string> AssetList
        {
            get
            {
                var retAssets = new System.Collections.Generic.List<string>();
                string RelativeFilename = File3D();
                if (RelativeFilename.Contains(@"\OBJ\"))
                {
                    retAssets.Add(RelativeFilename.Replace(@"\OBJ", "") + ".obj");
                    retAssets.Add(RelativeFilename.Replace(@"\OBJ", "") + ".mtl");
                }
                else
                {
                    retAssets.Add(RelativeFilename + ".3dm");
                }
                retAssets.Add(RelativeFilename + ".3dr");
                retAssets.Add(RelativeFilename + ".msk");
                retAssets.Add(FileGlazing());
                retAssets.Add(File2D());
                // When the chosen option number is outside the known range, the model getters
                // return an empty string and the bare \Models folder is listed.
                if (mU.ShowerOptions() > 0)
                {
                    retAssets.Add(@"\Models\Shower1.2dp");
                    retAssets.Add(@"\Models" + GetShowerHeadModel());
                }
                if (mU.TapOptions() > 0)
                    retAssets.Add(@"\Models" + GetTapModel());

                return retAssets;
            }
        }

        /// <summary>
        /// Copies the unit, centre, orientation, datum and option flags. Selection, texture
        /// manager, colour override and old price are not carried over.
        /// </summary>
        public override CItem Clone
        {
            get
            {
                LORDETRA.CModel NM;
                NM = new LORDETRA.CModel();
                NM.Init(mU, X, Y, unitOrientation, mDatum, mOptionFlags);
                return NM;
            }
        }

        /// <summary>
        /// Swaps the unit in place and keeps the angle. Orientation is zeroed first because Resize
        /// rebuilds unrotated points, and Rotate(rot) then restores both. Without the reset, the
        /// field would already hold rot and Rotate would add rot again, doubling the angle.
        /// </summary>
        internal override void Change(TUnit U)
        {
            mU = U;
            double rot = unitOrientation;
            unitOrientation = 0.0d;
            ReadDims();
            Resize();
            Rotate(rot);
            modMain.Def.Dirty = true;
        }

        /// <summary>
        /// Scans the shared plans text reader forward from its current position for a line equal to
        /// file, ignoring case, then reads "width depth height" from the next line; the middle
        /// value is the depth. Reaching the end of the text, or any parse failure, becomes one
        /// exception that names the file. The reader is closed in every case.
        /// </summary>
        public static void ReadSizeDims(ref string file, ref int width, ref int height, ref int depth)
        {
            string s = "";
            System.IO.StringReader sr = modMain.Def.SrPlans;
            try
            {
                do
                {
                    s = sr.ReadLine();
                    if (s == null)
                        throw new System.Exception();
                } while (Operators.CompareString(s, file, true) != 0);
                // The split is limited to three parts, so anything after the second space stays in
                // the height part.
                string[] v = Strings.Split(sr.ReadLine(), " ", 3);
                width = Conversions.ToShort(v[0]);
                depth = Conversions.ToShort(v[1]);
                height = Conversions.ToShort(v[2]);

            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Error while processing Plans.def : file = " + Strings.Trim(file));

            }
            finally
            {
                sr.Close();
            }
        }

        /// <summary>
        /// Performs the same search as ReadSizeDims keyed on mU.File1 and stores the base size. It
        /// then reads the optional anchor lines that follow in a fixed order: one tap line when the
        /// unit has tap options, then one line per shower option. A plans entry therefore needs
        /// exactly those lines in that order.
        /// </summary>
        private void ReadDims()
        {
            string s = "";
            System.IO.StringReader sr = modMain.Def.SrPlans;
            try
            {
                do
                {
                    s = sr.ReadLine();
                    if (s == null)
                        throw new System.Exception();
                } while (Operators.CompareString(s, mU.File1, true) != 0);
                string[] v = Strings.Split(sr.ReadLine(), " ", 3);
                mWidth = Conversions.ToShort(v[0]);
                mDepth = Conversions.ToShort(v[1]);
                mHeight = Conversions.ToShort(v[2]);
                if (mU.TapOptions() > 0)
                {
                    // The tap line holds four values, X Y Z and angle, for example "100 850 -200
                    // 0".
                    v = Strings.Split(sr.ReadLine(), " ", 4);
                    TapPos.X = Conversions.ToSingle(v[0]);
                    TapPos.Y = Conversions.ToSingle(v[1]);
                    TapPos.Z = Conversions.ToSingle(v[2]);
                    TapPos.a = Conversions.ToSingle(v[3]);
                }
                int i = 0;
                // ShowerPos has two slots, so a unit reporting more than two shower options throws
                // inside this loop and surfaces as the general plans error.
                int loopTo = mU.ShowerOptions() - 1;
                for (i = 0; i <= loopTo; i++)
                {
                    v = Strings.Split(sr.ReadLine(), " ", 4);
                    ShowerPos[i].X = Conversions.ToSingle(v[0]);
                    ShowerPos[i].Y = Conversions.ToSingle(v[1]);
                    ShowerPos[i].Z = Conversions.ToSingle(v[2]);
                    ShowerPos[i].a = Conversions.ToSingle(v[3]);
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Error while processing Plans.def : file = " + Strings.Trim(mU.File1));

            }
            finally
            {
                sr.Close();
            }
        }

        /// <summary>
        /// Builds all unrotated plan geometry around the origin from the unit's current size;
        /// callers apply the orientation afterwards with Rotate. For Width 600 and Depth 400 the
        /// corners are (-300,-200), (300,-200), (300,200) and (-300,200). Snap points are copied
        /// from these corners, so GetSnapPointsResize must run after the corners are assigned.
        /// </summary>
        private void Resize()
        {
            int np = 0;
            Points[0].X = (short)-mU.Width / 2f;
            Points[0].Y = (short)-mU.Depth / 2f;
            Points[1].X = mU.Width / 2f;
            Points[1].Y = (short)-mU.Depth / 2f;
            Points[2].X = mU.Width / 2f;
            Points[2].Y = mU.Depth / 2f;
            Points[3].X = (short)-mU.Width / 2f;
            Points[3].Y = mU.Depth / 2f;
            GetTapPoints();
            GetSnapPointsResize();
            GetLightPosition();
            // Glazing is looked up by file existence alone, so LoadGlass draws only when a .3dg
            // file is present.
            mfGlazed = modMain.AssetExists(FileGlazing());
            string RelativeFilename;
            RelativeFilename = File2D();
            mfPoly = modMain.AssetExists(RelativeFilename);
            // Without a 2D file the method ends here, leaving the outline polylines and the shower
            // outline as they were.
            if (!mfPoly)
                return;
            var r = new PolylineReader(modMain.GetAsset(RelativeFilename));
            try
            {
                // The first polyline is the main outline. Each further one is scaled and appended,
                // and the array grows by one element per read.
                Poly = r.ReadPolyline();
                Magnify(ref Poly);
                while (r.PeekChar() != -1)
                {
                    var pl = r.ReadPolyline();
                    Magnify(ref pl);
                    Polylines = (TPolylineF[])Utils.CopyArray(Polylines, new TPolylineF[np + 1]);
                    Polylines[np] = pl;
                    np = np + 1;
                }
                noPolyLines = np;


            }
            catch (System.Exception ex)
            {
                // On a damaged file the error is reported and the outline read so far is kept.
                // noPolyLines is updated only when the whole file was read.
                modMain.ReportFileReadError(RelativeFilename, ex.Message);
                Information.Err().Clear();
            }
            finally
            {
                r.Close();
            }
            // Runs after the outline, so the shower outline is rebuilt whenever a 2D file exists.
            GetShowerHeadPoints();
        }

        /// <summary>
        /// Scales a base-size polyline in place to the unit's size: X by Width/mWidth and plan Y by
        /// Depth/mDepth. For example, a base 500 wide and a unit 600 wide turn X 100 into 120.
        /// Nothing changes when both sizes match.
        /// </summary>
        private void Magnify(ref TPolylineF Pline)
        {
            if (mU.Width == mWidth & mU.Depth == mDepth)
                return;
            int i = 0;
            int loopTo = Pline.cPts - 1;
            for (i = 0; i <= loopTo; i++)
            {
                Pline.P[i].X = Pline.P[i].X * mU.Width / mWidth;
                Pline.P[i].Y = Pline.P[i].Y * mU.Depth / mDepth;
            }
        }

        /// <summary>
        /// Places the downlight a sixth of the depth towards the -Y edge and caps its radius. Depth
        /// 600 and Width 800 give LP (0,-100) and LRad = min(100, 400, 800)/2 = 50.
        /// </summary>
        private void GetLightPosition()
        {
            LP[0].X = 0f;
            LP[0].Y = (short)-mU.Depth / 6f;
            LRad = System.Math.Min(100f, System.Math.Min(mU.Depth / 1.5f, mU.Width)) / 2f;
        }

        public override bool Selected
        {
            get
            {
                bool Selected = mSelected;
                return Selected;
            }
            set
            {
                mSelected = value;
            }
        }

        public override short Datum
        {
            get
            {
                short Datum = mDatum;
                return Datum;
            }
            set
            {
                mDatum = value;
                modMain.Def.Dirty = true;
            }
        }

        public override int Flags
        {
            get
            {
                int Flags = mU.Flags;
                return Flags;
            }
        }

        internal override TUnit U
        {
            get
            {
                TUnit U = mU;
                return U;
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
                double Angle = unitOrientation;
                return Angle;
            }
        }

        /// <summary>
        /// Maps the plan centre to 3D with height on Y. A datum of 800 and a height of 600 give Y
        /// 1100, and plan Y becomes Z.
        /// </summary>
        internal Point3D CentrePoint
        {
            get
            {
                Point3D @CentrePoint;
                CentrePoint.X = X;
                CentrePoint.Y = mDatum + mU.Height / 2f;
                CentrePoint.Z = Y;
                return CentrePoint;
            }
        }

        public override string Code
        {
            get
            {
                string Code = Strings.Trim(mU.Code);
                return Code;
            }
        }

        public override string UserCode
        {
            get
            {
                string UserCode = Strings.Trim(mU.UserCode);
                return UserCode;
            }
        }

        public override string Description
        {
            get
            {
                string Description = Strings.Trim(mU.Description);
                return Description;
            }
        }

        public override short Width
        {
            get
            {
                short Width = mU.Width;
                return Width;
            }
        }

        public override short Depth
        {
            get
            {
                short Depth = mU.Depth;
                return Depth;
            }
        }

        public override short Height
        {
            get
            {
                short Height = mU.Height;
                return Height;
            }
        }

        public override float Price
        {
            get
            {
                float Price = mU.Price;
                return Price;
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
                float OldPrice = mOldPrice;
                return OldPrice;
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
                float CentreUnitX = X;
                return CentreUnitX;
            }
        }

        public override float CentreUnitY
        {
            get
            {
                float CentreUnitY = Y;
                return CentreUnitY;
            }
        }

        public string Texture
        {
            get
            {
                string Texture = mU.Face1;
                return Texture;
            }
        }

        /// <summary>
        /// Height of the item's top, used for slices. Codes containing "SHOWER " (ignoring case)
        /// use a fixed 120 above the datum, and Chair uses half its height. StoolB uses 680/800 of
        /// its height, so a height of 800 gives 680. Everything else adds the full height.
        /// </summary>
        public override int Top
        {
            get
            {
                int Top = 0;
                if (Strings.InStr(Code, "SHOWER ", CompareMethod.Text) > 0)
                    Top = (int)(mDatum + 120);
                else if (Operators.CompareString(Code, "Chair", true) == 0)
                    Top = (int)(mDatum + System.Math.Round(mU.Height / 2.0d));
                else if (Operators.CompareString(Code, "StoolB", true) == 0)
                    Top = (int)(mDatum + System.Math.Round(mU.Height * 680 / 800.0d));
                else
                    Top = (short)(mDatum + mU.Height);
                return Top;
            }
        }

        public bool Glazed
        {
            get
            {
                bool Glazed = mfGlazed;
                return Glazed;
            }
        }

        /// <summary>
        /// Bit 1 of the unit flags marks a base unit; WallUnit uses bit 2.
        /// </summary>
        public override bool BaseUnit
        {
            get
            {
                return (mU.Flags & 1) > 0;
            }
        }

        /// <summary>
        /// True for codes starting with "BASIN CT" (a case-sensitive prefix test), for TAP MMT
        /// ignoring case, and for units with flag 256 set.
        /// </summary>
        public override bool SnapToWorktopLevel
        {
            get
            {
                if (Code.StartsWith("BASIN CT"))
                    return true;
                if (Operators.CompareString(Code, "TAP MMT", true) == 0)
                    return true;
                return (mU.Flags & 256) > 0;
            }
        }

        /// <summary>
        /// Listed screens, bath-mounted taps, RubberD and SoapDish snap to bath level; the
        /// comparisons ignore case.
        /// </summary>
        public override bool SnapToBathLevel
        {
            get
            {
                string s = Code;
                if (Operators.CompareString(s, "SCREEN FR", true) == 0 | Operators.CompareString(s, "SCREEN FRH", true) == 0 | Operators.CompareString(s, "SCREEN FL", true) == 0 | Operators.CompareString(s, "SCREEN FLH", true) == 0 | Operators.CompareString(s, "SCREEN C4", true) == 0 | Operators.CompareString(s, "SCREEN C5", true) == 0 | Operators.CompareString(s, "SCREEN SL", true) == 0 | Operators.CompareString(s, "SCREEN SR", true) == 0)
                    return true;
                if (Operators.CompareString(s, "TAP TT", true) == 0 | Operators.CompareString(s, "TAP MM", true) == 0 | Operators.CompareString(s, "TAP DM", true) == 0 | Operators.CompareString(s, "TAP ST", true) == 0 | Operators.CompareString(s, "TAP SM", true) == 0 | Operators.CompareString(s, "TAP SL", true) == 0 | Operators.CompareString(s, "TAP RL", true) == 0)
                    return true;
                if (Operators.CompareString(s, "RubberD", true) == 0 | Operators.CompareString(s, "SoapDish", true) == 0)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Returns the world-space rectangle around the item. BASIN CTR and CTS shrink their box by
        /// 50 scaled with the depth, so depth 600 on a 500 base shrinks it by 60. The listed corner
        /// baths, showers and trays use the 2D outline, which needs the .2dp file to have been
        /// read. Everything else uses the four corners.
        /// </summary>
        public override System.Drawing.RectangleF BoundingBox()
        {
            System.Drawing.PointF[] P;
            string s = Code;
            if (Operators.CompareString(s, "BASIN CTR", true) == 0 | Operators.CompareString(s, "BASIN CTS", true) == 0)
            {
                P = GetPoints(ref Points);
                modFunctions.ShrinkPolygon(ref P, (int)System.Math.Round(50 * ((double)mU.Depth / mDepth)));
            }
            else if (Operators.CompareString(s, "BATH SHL", true) == 0 | Operators.CompareString(s, "BATH SHR", true) == 0 | Operators.CompareString(s, "BATH SYL", true) == 0 | Operators.CompareString(s, "BATH SYR", true) == 0 | Operators.CompareString(s, "BATH OCL", true) == 0 | Operators.CompareString(s, "BATH OCR", true) == 0 | Operators.CompareString(s, "SHOWER CQ", true) == 0 | Operators.CompareString(s, "TRAY CQ", true) == 0)
            {
                P = GetPoints(ref Poly.P);
            }
            else
            {
                P = GetPoints(ref Points);
            }
            return modFunctions.BoundingRectangle(P);
        }

        /// <summary>
        /// Builds a polygon path of the 2D outline in world coordinates. It relies on Poly having
        /// been read from the .2dp file.
        /// </summary>
        public System.Drawing.Drawing2D.GraphicsPath OutlinePath()
        {
            System.Drawing.Drawing2D.GraphicsPath OP;
            OP = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.PointF[] P;
            P = GetPoints(ref Poly.P);
            OP.AddPolygon(P);
            return OP;
        }

        /// <summary>
        /// Reflects the item across the vertical line x = XC. The angle a becomes -a, since
        /// rotating by -2a turns 30 degrees into 330. The centre moves by twice its distance to the
        /// line, so X 800 with XC 1000 gives 1200. HandItem then changes to the handed variant.
        /// </summary>
        public override void Mirror(float XC)
        {
            float d;
            d = 2f * (XC - X);
            Rotate(-unitOrientation * 2.0d);
            X = X + d;
            HandItem();
        }

        /// <summary>
        /// Reflects the item across the horizontal line y = YC. Rotating by 2(90 - a) maps 30
        /// degrees to 150, and the centre moves as in Mirror but along Y.
        /// </summary>
        public override void Flip(float YC)
        {
            float d;
            d = 2f * (YC - Y);
            Rotate(2.0d * (90.0d - unitOrientation));
            Y = Y + d;
            HandItem();
        }

        /// <summary>
        /// Square corner units get an extra quarter turn. A handed replacement is looked up first
        /// in the unit list and, only if that fails, in the light list; either lookup may replace
        /// mU through ref. A new unit needs the same rebuild as Change: zero the angle, reread,
        /// rebuild and rotate back. Without a replacement, a few bath codes turn 180 degrees and
        /// multi-shower units swap their hinge instead.
        /// </summary>
        private void HandItem()
        {
            if (SquareCorner)
                Rotate(90.0d);
            if (modMain.UnitList.GetHandedVersion(ref mU) || modMain.LightList.GetHandedVersion(ref mU))
            {
                double rot = unitOrientation;
                unitOrientation = 0.0d;
                ReadDims();
                Resize();
                Rotate(rot);
            }
            else
            {
                if (Operators.CompareString(mU.Code, "BATH 15", true) == 0 | Operators.CompareString(mU.Code, "BATH 17", true) == 0)
                    Rotate(180.0d);
                if (Operators.CompareString(mU.Code, "BATH SL", true) == 0 | Operators.CompareString(mU.Code, "BATH SLFS", true) == 0)
                    Rotate(180.0d);
                if (mU.ShowerOptions() > 1)
                    SwapHinge();
            }
        }

        /// <summary>
        /// Hit test in world coordinates. The box decides alone when BBOnly is set or for PANEL S.
        /// Otherwise a point inside the box must also lie inside the 2D outline, and TAP TT and TAP
        /// WB also accept their first one or two extra polylines. A point outside the box is never
        /// tested against the outline.
        /// </summary>
        public override bool OnMe(float X, float Y, bool BBOnly = false)
        {
            bool fResult = modFunctions.PtInPolygon(X, Y, GetPoints(ref Points));
            if (BBOnly)
            {
            }
            else if (Operators.CompareString(Code, "PANEL S", true) == 0)
            {
            }
            else if (fResult & mfPoly)
            {
                fResult = modFunctions.PtInPolygon(X, Y, GetPoints(ref Poly.P));
                if (Operators.CompareString(Code, "TAP TT", true) == 0 | Operators.CompareString(Code, "TAP WB", true) == 0)
                {
                    if (!fResult)
                        fResult = modFunctions.PtInPolygon(X, Y, GetPoints(ref Polylines[0].P));
                    if (!fResult & Operators.CompareString(Code, "TAP WB", true) == 0)
                        fResult = modFunctions.PtInPolygon(X, Y, GetPoints(ref Polylines[1].P));
                }

            }
            return fResult;
        }

        /// <summary>
        /// Walks the four box edges, closing the last corner back to the first. It stops at the
        /// first edge whose distance from (X, Y) is under the snap tolerance while PtToLine reports
        /// a foot point. On a hit, X and Y move onto that point and L1 and L2 receive the edge
        /// ends. On a miss, all ref values are left untouched.
        /// </summary>
        internal override bool OnEdge(ref float X, ref float Y, ref System.Drawing.PointF L1, ref System.Drawing.PointF L2)
        {
            bool found = false;
            System.Drawing.PointF[] P;
            P = GetPoints(ref Points);
            int i;
            var loopTo = Information.UBound(P, 1);
            for (i = 0; i <= loopTo; i++)
            {
                System.Drawing.PointF P1 = P[i];
                System.Drawing.PointF P2;
                if (i == Information.UBound(P, 1))
                    P2 = P[0];
                else
                    P2 = P[i+1];
                System.Drawing.PointF PC = default(System.Drawing.PointF);
                bool FoundPC = false;
                if (modFunctions.PtToLine(X, Y, P1, P2, ref PC, ref FoundPC) < modMain.SnapMan.Tolerance & FoundPC)
                {
                    found = true;
                    X = PC.X;
                    Y = PC.Y;
                    L1 = P1;
                    L2 = P2;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Snaps X and Y to the first box corner within the snap tolerance. When no corner is close
        /// enough, it returns false and leaves them unchanged.
        /// </summary>
        public override bool OnPoint(ref float X, ref float Y)
        {
            bool found = false;
            System.Drawing.PointF[] P;
            P = GetPoints(ref Points);
            int i;
            var loopTo = Information.UBound(P, 1);
            for (i = 0; i <= loopTo; i++)
            {
                if (modFunctions.WithinDistance(X, Y, P[i].X, P[i].Y, modMain.SnapMan.Tolerance))
                {
                    X = P[i].X;
                    Y = P[i].Y;
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// True only when all four corners lie in R. RectangleF.Contains excludes the right and
        /// bottom edges, so a corner exactly on them does not count.
        /// </summary>
        public override bool InRectangle(System.Drawing.RectangleF R)
        {
            System.Drawing.PointF[] P;
            P = GetPoints(ref Points);
            int i;
            var loopTo = Information.UBound(P, 1);
            for (i = 0; i <= loopTo; i++)
            {
                if (!R.Contains(P[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Only the centre moves, because all plan points are relative to it. DragBy does the same.
        /// </summary>
        public override void TranslateBy(float dx, float dy)
        {
            X = X + dx;
            Y = Y + dy;
        }

        public override void DragBy(float dx, float dy)
        {
            X = X + dx;
            Y = Y + dy;
        }

        /// <summary>
        /// Tests this item's snap points at the proposed position, the centre plus (dx, dy).
        /// SnapMan returns a further offset in dx2 and dy2, which is added to dx and dy; xSnap and
        /// ySnap pass straight through. With no snap points nothing changes and false is returned.
        /// </summary>
        public override bool Snap(ref float dx, ref float dy, ref float xSnap, ref float ySnap)
        {
            bool snapped = false;
            if (noSnapPoints > 0)
            {
                int i;
                int n = Information.UBound(SnapPoints, 1);
                var SP = new System.Drawing.PointF[n + 1];
                int loopTo = n;
                for (i = 0; i <= loopTo; i++)
                {
                    SP[i].X = SnapPoints[i].X + X + dx;
                    SP[i].Y = SnapPoints[i].Y + Y + dy;
                }
                float dx2 = 0f;
                float dy2 = 0f;
                if (modMain.SnapMan.SnapNearestPoint(SP, ref dx2, ref dy2, ref xSnap, ref ySnap))
                {
                    dx = dx + dx2;
                    dy = dy + dy2;
                    snapped = true;
                }
            }
            return snapped;
        }

        /// <summary>
        /// Registers the item with the scene, then adds reflective faces from the .3dr file, a flue
        /// when the unit is a chimney hood, and code-specific extras such as bath doors and glass
        /// panel handles.
        /// </summary>
        public override void Create3D()
        {
            modMain.Scene.AddModel(this);
            LoadReflectionFaces();
            if (mU.ChimneyHood())
                AddFlue();
            CreateExtras();
        }

        /// <summary>
        /// The downlight sits at the rotated LP offset from the centre, at the datum height.
        /// </summary>
        public override void CreateLighting()
        {
            if (DownLight)
                modMain.Scene.AddLight(LP[0].X + X, mDatum, LP[0].Y + Y, modMain.cMan.get_Colour(colType.colDOWNLIGHT), CLightSource.LightTypeEnum.ltDOWNLIGHT);
        }

        /// <summary>
        /// Returns a new array with the centre added to each local point; the input is not changed
        /// despite ref. An empty input gives an empty result because UBound is then -1.
        /// </summary>
        private System.Drawing.PointF[] GetPoints(ref System.Drawing.PointF[] iP)
        {
            int n;
            var P = default(System.Drawing.PointF[]);
            int i;
            n = Information.UBound(iP, 1);
            P = new System.Drawing.PointF[n + 1];
            var loopTo = n;
            for (i = 0; i <= loopTo; i++)
            {
                P[i].X = iP[i].X + X;
                P[i].Y = iP[i].Y + Y;
            }
            return P;
        }

        /// <summary>
        /// Turns the centre about (XC, YC), then turns the local geometry about the centre by the
        /// same angle, so the whole item pivots around that point.
        /// </summary>
        public override void RotateAt(double rot, float XC, float YC)
        {
            modFunctions.Rotate2D(ref X, ref Y, rot, XC, YC);
            Rotate(rot);
        }

        /// <summary>
        /// Stores the unit with its centre, datum, orientation and option flags; FileRead restores
        /// the same values.
        /// </summary>
        internal override LORDETRA.IO.UnitEntry FileWrite(long RecNo)
        {
            LORDETRA.IO.UnitEntry UE;
            UE = new LORDETRA.IO.UnitEntry(mU, RecNo);
            UE.SetExtras(X, Y, mDatum, unitOrientation, mOptionFlags);
            return UE;
        }

        /// <summary>
        /// Rebuilds the geometry unrotated, then turns it by the saved angle. unitOrientation is
        /// not reset here, so the saved angle is reached only when the object starts at 0, as a
        /// newly constructed model does.
        /// </summary>
        public void FileRead(LORDETRA.IO.UnitEntry ue, TUnit U)
        {
            mU = U;
            X = (float)ue.CentreX;
            Y = (float)ue.CentreY;
            mDatum = ue.Datum;
            double rot = ue.UnitOrientation;
            mOptionFlags = ue.OptionFlags;
            ReadDims();
            Resize();
            Rotate(rot);
        }

        /// <summary>
        /// Binds the Face1 texture when a manager is set, then applies the model transform inside a
        /// push/pop pair so it does not carry over to later items. It loads the OBJ or 3DM mesh
        /// with colours and normals and finally draws the mask. GL_NORMALIZE is on only while a
        /// size scale is active, because glScaled also scales normals.
        /// </summary>
        public void CreateGL()
        {
            if (TM is object & Operators.CompareString(Texture, "", true) != 0)
                TM.BindTexture(Texture, CTextureManager.TextureType.ttNORMAL);
            Tao.OpenGl.Gl.glPushMatrix();
            bool isScaled = SetGLScale();
            if (isScaled)
                Tao.OpenGl.Gl.glEnable(Tao.OpenGl.Gl.GL_NORMALIZE);
            string RelativeFilename = File3D();
            // An \OBJ\ segment in the path marks an OBJ mesh whose file name drops that folder, so
            // \Models\OBJ\Vase becomes \Models\Vase.obj.
            if (RelativeFilename.Contains(@"\OBJ\"))
                LoadOBJFile(RelativeFilename.Replace(@"\OBJ", "") + ".obj", true, true, true);
            else
                Load3DFile(RelativeFilename + ".3dm", true, true, true, true);
            if (isScaled)
                Tao.OpenGl.Gl.glDisable(Tao.OpenGl.Gl.GL_NORMALIZE);
            CreateMask();
            Tao.OpenGl.Gl.glPopMatrix();
        }

        /// <summary>
        /// Draws only geometry for the shadow pass: no colours, no normals and no missing-file
        /// reports. Items that CastShadow excludes draw nothing.
        /// </summary>
        public void CreateGLShadow()
        {
            if (!CastShadow())
                return;
            Tao.OpenGl.Gl.glPushMatrix();
            SetGLScale();
            string File3DFile = File3D();
            modMain.LogMessage("CreateGLShadow for " + File3DFile);
            // The OBJ branch is chosen by the path prefix; File3D's paths begin with \Models, so
            // OBJ models take the \Models\OBJ test.
            if (File3DFile.StartsWith(@"\OBJ\"))
                LoadOBJFile(File3DFile.Replace(@"\OBJ", "") + ".obj", false, false, false);
            else if (File3DFile.StartsWith(@"\Models\OBJ"))
                LoadOBJFile(File3DFile.Replace(@"\OBJ", "") + ".obj", false, false, false);
            else
                Load3DFile(File3DFile + ".3dm", false, false, false);
            Tao.OpenGl.Gl.glPopMatrix();
        }

        /// <summary>
        /// Draws the .msk mesh with colour writes switched off, so it changes only non-colour
        /// buffers such as depth. Colour writes are switched back on afterwards.
        /// </summary>
        private void CreateMask()
        {
            Tao.OpenGl.Gl.glColorMask(false, false, false, false);
            Load3DFile(File3D() + ".msk", false, false, false);
            Tao.OpenGl.Gl.glColorMask(true, true, true, true);
        }

        /// <summary>
        /// Adds code-specific scene parts. For curved glass panels, q first holds the handle angle
        /// offset and is then reused for the bar's turn.
        /// </summary>
        private void CreateExtras()
        {
            float q = 0f;
            bool hasImage = (mU.Flags & 8388608) > 0;
            string code = mU.Code;
            // The bath door is a flat face on the +Depth/2 side in local coordinates, from 5% to
            // 93% of the height. For width 1500, DL spans Z -150 to -600 and DR spans Z 600 to
            // 150, each 30% of the width.
            if (Operators.CompareString(code, "BATH 15 DL", true) == 0 | Operators.CompareString(code, "BATH 17 DL", true) == 0 | Operators.CompareString(code, "BATH 15 DR", true) == 0 | Operators.CompareString(code, "BATH 17 DR", true) == 0)
            {
                // BATH DOOR
                var DP = new Point3D[4];
                float H2 = mU.Height * 0.93f;
                float H1 = mU.Height * 0.05f;
                if (mU.Code.EndsWith("DL"))
                {
                    DP[0] = modFunctions.SetPoint(mU.Depth / 2f, H1, (short)-mU.Width * 0.1f);
                    DP[1] = modFunctions.SetPoint(mU.Depth / 2f, H1, mU.Width * 0.1f - mU.Width / 2f);
                    DP[2] = modFunctions.SetPoint(mU.Depth / 2f, H2, mU.Width * 0.1f - mU.Width / 2f);
                    DP[3] = modFunctions.SetPoint(mU.Depth / 2f, H2, (short)-mU.Width * 0.1f);
                }
                else
                {
                    DP[0] = modFunctions.SetPoint(mU.Depth / 2f, H1, mU.Width / 2f - mU.Width * 0.1f);
                    DP[1] = modFunctions.SetPoint(mU.Depth / 2f, H1, mU.Width * 0.1f);
                    DP[2] = modFunctions.SetPoint(mU.Depth / 2f, H2, mU.Width * 0.1f);
                    DP[3] = modFunctions.SetPoint(mU.Depth / 2f, H2, mU.Width / 2f - mU.Width * 0.1f);
                }

                int i;
                var loopTo = Information.UBound(DP, 1);
                for (i = 0; i <= loopTo; i++)
                {
                    // Each corner turns by 90 plus the orientation because the face was built with
                    // the depth along X. It then moves to the centre, with the datum as its base
                    // height.
                    modFunctions.Rotate3D(ref DP[i], (double)(90.0d + unitOrientation), 0.0d, 0.0d);
                    DP[i].X = DP[i].X + X;
                    DP[i].Y = DP[i].Y + mDatum;
                    DP[i].Z = DP[i].Z + Y;
                }
                var P = new LORDETRA.CPolygon(DP[0], DP[1], DP[2], DP[3]);
                P.Graphic = mU.Face1;
                P.FaceType = CPolygon.FaceTypeEnum.ftLIGHT;
                P.Flags = 289;
                // With the fascia-colour setting the door uses the door colour. Otherwise it uses
                // the finish colour when the unit has an image, else the appliance colour.
                if (modMain.cMan.UseFasciaColourBP)
                {
                    P.Color = modMain.cMan.get_Colour(colType.colUDOOR);
                }
                else
                {
                    P.Color = Conversions.ToInteger(Interaction.IIf(hasImage, mU.Finish.Colour, modMain.cMan.get_Colour(colType.colAPP)));
                }

                modMain.Scene.AddFace(P, true);
                P = null;
            }
            else if (Operators.CompareString(code, "PANEL GS", true) == 0 | Operators.CompareString(code, "PANEL GDS", true) == 0)
            {
                // GLASS SHELF
                Point3D p;
                // Both handles sit at one point 50 inside one side of the depth, at half height
                // and facing opposite ways. ofHAND chooses which side.
                if ((mOptionFlags & ofHAND) > 0)
                {
                    p = modFunctions.SetPoint(X + mU.Depth / 2f - 50f, mDatum + mU.Height / 2f, Y);
                }
                else
                    p = modFunctions.SetPoint(X - mU.Depth / 2f + 50f, mDatum + mU.Height / 2f, Y);
                modFunctions.Rotate3D(ref p, unitOrientation - 90.0d, X, Y);
                modMain.Scene.AddHandle(p.X, p.Y, p.Z, (float)unitOrientation - 90.0f);
                modMain.Scene.AddHandle(p.X, p.Y, p.Z, (float)unitOrientation + 90.0f);
                // PANEL GDS adds a 50 by 25 steel bar footprint on the side opposite the handles,
                // centred on Y. The bar is turned with the item and extruded by AddObjectPlain
                // from the datum to the top.
                if (Operators.CompareString(mU.Code, "PANEL GDS", true) == 0)
                {
                    var P1 = new Point3D[4];
                    var P2 = new Point3D[4];
                    float W = 50f;
                    float D = 25f;
                    P1[0] = modFunctions.SetPoint(0f, mDatum, 0f);
                    P1[1] = modFunctions.SetPoint(0f, mDatum, D);
                    P1[2] = modFunctions.SetPoint(W, mDatum, D);
                    P1[3] = modFunctions.SetPoint(W, mDatum, 0f);
                    int i = 0;
                    do
                    {
                        if ((mOptionFlags & ofHAND) > 0)
                            P1[i].X = P1[i].X + X - mU.Depth / 2f;
                        else
                            P1[i].X = P1[i].X + X + mU.Depth / 2f;
                        P1[i].Z = P1[i].Z + Y - D / 2f;
                        modFunctions.Rotate3D(ref P1[i], unitOrientation - 90.0d, X, Y);
                        P2[i] = P1[i];
                        // P2 copies the turned base points and only lifts them to the top height,
                        // so the bar stays vertical.
                        P2[i].Y = (short)(mDatum + mU.Height);
                        i = i + 1;
                    }
                    while (i <= 3);
                    var SteelClt = new CUnit();
                    SteelClt.AddObjectPlain(P1, P2, true, true, false, true, colType.colSTEEL);
                }
            }
            else if (Operators.CompareString(code, "PANEL GDCL", true) == 0 | Operators.CompareString(code, "PANEL GDCR", true) == 0)
            {
                // nSide is -1 for GDCL and 1 for GDCR and mirrors every offset. Unhanded, the
                // handle sits at half the width on that side. Handed, it sits a quarter width on
                // the other side and is turned by nSide times 45 degrees. For width 900 and GDCR
                // these give Z 450 and Z -225.
                short nSide = -1;
                if (mU.Code.EndsWith("R"))
                    nSide = 1;
                Point3D p;
                if ((mOptionFlags & ofHAND) > 0)
                {
                    p = modFunctions.SetPoint((short)-mU.Depth / 2f + 50f, mDatum + mU.Height / 2f, (short)(-nSide * mU.Width) * 0.25f);
                    q = nSide * 45;
                }
                else
                {
                    p = modFunctions.SetPoint(mU.Depth / 2f - 50f, mDatum + mU.Height / 2f, (short)(nSide * mU.Width) / 2f);
                }

                modFunctions.Rotate3D(ref p, unitOrientation - 90.0d, 0.0d, 0.0d);
                modMain.Scene.AddHandle(X + p.X, p.Y, Y + p.Z, (float)unitOrientation + q + 90.0f);
                modMain.Scene.AddHandle(X + p.X, p.Y, Y + p.Z, (float)unitOrientation + q - 90.0f);
                var P1 = new Point3D[4];
                var P2 = new Point3D[4];
                float W = 50f;
                float D = 25f;
                P1[0] = modFunctions.SetPoint(0f, mDatum, 0f);
                // Every point of the base carries the datum height before the bar is built.
                P1[1] = modFunctions.SetPoint(0f, mDatum, D);
                P1[2] = modFunctions.SetPoint(W, mDatum, D);
                P1[3] = modFunctions.SetPoint(W, mDatum, 0f);
                float cX, cZ;
                // Handed, the bar lies at the +Depth/2 edge of the nSide half with no turn of its
                // own. Unhanded, it lies at the -Depth/2 edge of the other half and is turned by
                // nSide times 70 degrees.
                if ((mOptionFlags & ofHAND) > 0)
                {
                    cX = X + mU.Depth / 2f - W;
                    cZ = Y + nSide * mU.Width / 2f - D / 2f;
                    q = 0f;
                }
                else
                {
                    cX = X - mU.Depth / 2f + W / 2f;
                    cZ = Y - nSide * mU.Width / 2f + D;
                    q = nSide * 70;
                }

                int i = 0;
                do
                {
                    // The bar is turned about its own corner first, then moved to cX, cZ, then
                    // turned with the item about its centre. This order keeps the bar's own angle
                    // separate from the item's angle.
                    modFunctions.Rotate3D(ref P1[i], q, 0.0d, 0.0d);
                    P1[i].X = P1[i].X + cX;
                    P1[i].Z = P1[i].Z + cZ;
                    modFunctions.Rotate3D(ref P1[i], unitOrientation - 90.0d, X, Y);
                    P2[i] = P1[i];
                    P2[i].Y = (short)(mDatum + mU.Height);
                    i = i + 1;
                }
                while (i <= 3);
                var SteelClt = new CUnit();
                SteelClt.AddObjectPlain(P1, P2, true, true, false, true, colType.colSTEEL);
            }
        }

        /// <summary>
        /// Sets the current GL colour for a mesh layer number stored in the .3dm file.
        /// Interaction.IIf evaluates both arguments, so the colour manager is queried even when the
        /// finish colour wins. Layer numbers outside 0 to 12 leave Col at 0.
        /// </summary>
        private void SetGLColour(int Layer)
        {
            var hasImage = (mU.Flags & 8388608) > 0;
            int Col = 0;
            switch (Layer)
            {
                // For the main body the finish colour comes first, then the override, then a few
                // code-specific colours, and otherwise the appliance colour.
                case 0:
                    {
                        if (hasImage)
                        {
                            Col = mU.Finish.Colour;
                        }
                        else if (mColour > -1L)
                        {
                            Col = (int)mColour;
                        }
                        else if (Operators.CompareString(mU.Code, "CHAIR SD", true) == 0)
                        {
                            Col = Conversions.ToInteger(Information.RGB(12, 71, 157)); // blue
                        }
                        else if (Operators.CompareString(mU.Code, "Bowl", true) == 0)
                        {
                            Col = modMain.cMan.get_Colour(colType.colGLASS);
                        }
                        else if (Operators.CompareString(mU.Code, "WineGlass", true) == 0)
                        {
                            Col = modMain.cMan.get_Colour(colType.colGLASS);
                        }
                        else
                        {
                            Col = modMain.cMan.get_Colour(colType.colAPP);
                        }

                        break;
                    }

                // Steel and fitting finishes use the finish colour when the unit has an image,
                // otherwise the steel or oven colour. Other units use the override or the oven
                // colour.
                case 1:
                    {
                        if (mU.SteelFinish())
                        {
                            Col = Conversions.ToInteger(Interaction.IIf(hasImage, mU.Finish.Colour, modMain.cMan.get_Colour(colType.colSTEEL)));
                        }
                        else if (mU.FittingFinish())
                        {
                            Col = Conversions.ToInteger(Interaction.IIf(hasImage, mU.Finish.Colour, modMain.cMan.get_Colour(colType.colOVEN)));
                        }
                        else
                        {
                            Col = Conversions.ToInteger(Interaction.IIf(mColour == -1L, modMain.cMan.get_Colour(colType.colOVEN), mColour));
                        }

                        break;
                    }

                case 2: // fascia
                    {
                        if (modMain.cMan.UseFasciaColourBP)
                        {
                            Col = modMain.cMan.get_Colour(colType.colUDOOR);
                        }
                        else
                        {
                            Col = Conversions.ToInteger(Interaction.IIf(hasImage, mU.Finish.Colour, modMain.cMan.get_Colour(colType.colAPP)));
                        }

                        break;
                    }

                case 3: // door
                    {
                        // Codes ending in " D" get the fixed blue before the fascia setting is
                        // checked.
                        if (mU.Code.EndsWith(" D"))
                        {
                            Col = Conversions.ToInteger(Information.RGB(12, 71, 157)); // blue
                        }
                        else if (modMain.cMan.UseFasciaColourWC)
                        {
                            Col = modMain.cMan.get_Colour(colType.colUDOOR);
                        }
                        else
                        {
                            Col = Conversions.ToInteger(Interaction.IIf(hasImage, mU.Finish.Colour, modMain.cMan.get_Colour(colType.colAPP)));
                        }

                        break;
                    }

                case 4: // glass
                    {
                        Col = Conversions.ToInteger(Information.RGB(64, 64, 64));
                        break;
                    }

                case 5: // glass smoked
                    {
                        Col = Conversions.ToInteger(Information.RGB(128, 128, 128));
                        break;
                    }

                case 6: // brushed steel
                    {
                        Col = modMain.cMan.get_Colour(colType.colSTEEL);
                        break;
                    }

                case 7: // wicker
                    {
                        Col = modMain.cMan.get_Colour(colType.colWICKER);
                        break;
                    }

                case 8: // steel doors
                    {
                        Col = Conversions.ToInteger(Interaction.IIf(mColour == -1L, modMain.cMan.get_Colour(colType.colSTEEL), mColour));
                        break;
                    }

                case 9:     // hand dryer, toilet roll holders and wallmounted handrails
                    {
                        if (mU.Code.StartsWith("HandRail"))
                        {
                            if (mU.Code.EndsWith(" D"))
                            {
                                Col = Conversions.ToInteger(Information.RGB(12, 71, 157)); // blue
                            }
                            else
                            {
                                Col = Conversions.ToInteger(Interaction.IIf(hasImage, mU.Finish.Colour, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.White)));
                            }
                        }
                        else if (Operators.CompareString(mU.Code, "CHAIR FSD", true) == 0)
                        {
                            Col = Conversions.ToInteger(Information.RGB(12, 71, 157)); // blue
                        }
                        else
                        {
                            Col = Conversions.ToInteger(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.White));
                        }

                        break;
                    }

                case 10:
                    {
                        // base units
                        Col = Conversions.ToInteger(Interaction.IIf(hasImage, mU.Finish.Colour, modMain.cMan.get_Colour(colType.colBASEX)));
                        break;
                    }

                case 11: // grass green
                    {
                        Col = Conversions.ToInteger(Information.RGB(66, 99, 52));
                        break;
                    }

                case 12: // post office red
                    {
                        Col = Conversions.ToInteger(Information.RGB(190, 27, 55));
                        break;
                    }
            }
            // Col is split into 0-255 channels and scaled to the 0-1 range glColor3f expects, so
            // 255 becomes 1.0.
            float R = (float)(modFunctions.GetRed(Col) / 255d);
            float G = (float)(modFunctions.GetGreen(Col) / 255d);
            float B = (float)(modFunctions.GetBlue(Col) / 255d);
            Tao.OpenGl.Gl.glColor3f(R, G, B);
        }

        /// <summary>
        /// Builds the model matrix for this item and returns whether a size scale was applied. In
        /// OpenGL the last call acts first on vertices. A model vertex therefore gets the
        /// code-specific turn first, then the scale, then the unit's origin offset, then the
        /// orientation turn, and finally the move to (X, datum, Y).
        /// </summary>
        private bool SetGLScale()
        {
            Tao.OpenGl.Gl.glTranslatef(X, mDatum, Y);
            if (unitOrientation != 0.0d)
                Tao.OpenGl.Gl.glRotatef((float)-unitOrientation, 0f, 1f, 0f);
            // offset model to correct its origin
            Tao.OpenGl.Gl.glTranslatef(mU.offsetX, mU.offsetY, mU.offsetZ);

            // Any size that differs from the base turns on scaling. Width 1200 on a 600 base gives
            // Sx 2, while a matching height and depth keep Sy and Sz at 1. The origin offset comes
            // before the scale in call order, so the offset itself is not scaled.
            bool isScaled = mU.Width != mWidth | mU.Depth != mDepth | mU.Height != mHeight;
            double Sx = mU.Width / (double)mWidth;
            double Sy = mU.Height / (double)mHeight;
            double Sz = mU.Depth / (double)mDepth;

            // custom scaling
            if (isScaled)
            {
                Tao.OpenGl.Gl.glScaled(Sx, Sy, Sz);
            }

            // custom rotation/offset
            string code = mU.Code;
            // A -90 degree turn about X maps the model's Z axis onto GL's up axis. The
            // translations before each turn are in base units because they come after the scale
            // call.
            if (Operators.CompareString(code, "Bottle", true) == 0)
            {
                Tao.OpenGl.Gl.glTranslatef(0, mHeight, 0);
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }
            else if (Operators.CompareString(code, "Bowl", true) == 0)
            {
                Tao.OpenGl.Gl.glTranslatef(0, mHeight, 0);
            }
            else if (Operators.CompareString(code, "Boiler", true) == 0)
            {
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }
            else if (Operators.CompareString(code, "Bread", true) == 0)
            {
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }
            else if (Operators.CompareString(code, "CutleryRack", true) == 0)
            {
                Tao.OpenGl.Gl.glTranslatef(0, mHeight, 0);
            }
            else if (Operators.CompareString(code, "Toaster", true) == 0)
            {
                Tao.OpenGl.Gl.glTranslatef(0, 0, mDepth);
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }
            else if (Operators.CompareString(code, "DentistC", true) == 0)
            {
                Tao.OpenGl.Gl.glTranslatef(0, mHeight / 3.0f, (short)-mDepth / 2f);
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }
            else if (Operators.CompareString(code, "Kettle", true) == 0)
            {
                Tao.OpenGl.Gl.glTranslatef(mWidth, 0, 0);
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }
            else if (Operators.CompareString(code, "Vase", true) == 0)
            {
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }
            else if (Operators.CompareString(code, "Towel", true) == 0)
            {
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }
            else if (Operators.CompareString(code, "ShampooB", true) == 0)
            {
                Tao.OpenGl.Gl.glTranslatef(mWidth * 1.5f, 0, mDepth);
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }
            else if (Operators.CompareString(code, "Urinal", true) == 0)
            {
                Tao.OpenGl.Gl.glTranslatef(0, mHeight / 2.0f, (short)-mDepth / 2f);
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }
            else if (Operators.CompareString(code, "RubberD", true) == 0)
            {
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }
            else if (Operators.CompareString(code, "BATH TD", true) == 0 | Operators.CompareString(code, "BATH CU", true) == 0)
            {
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }
            else if (Operators.CompareString(code, "BATH SCL", true) == 0 | Operators.CompareString(code, "BATH SCR", true) == 0 | Operators.CompareString(code, "BATH DC", true) == 0)
            {
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }
            else if (Operators.CompareString(code, "SHead S", true) == 0 | Operators.CompareString(code, "SHead R", true) == 0)
            {
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }
            else if (Operators.CompareString(code, "Plant", true) == 0)
            {
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }
            else if (Operators.CompareString(code, "TowelR", true) == 0)
            {
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }
            else if (Operators.CompareString(code, "SHOWER P1", true) == 0 | Operators.CompareString(code, "SHOWER P2", true) == 0)
            {
                Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
            }

            return isScaled;
        }

        /// <summary>
        /// Draws a cached OBJ model as immediate-mode triangles. A missing file returns silently
        /// unless ReportMissing is set. Errors other than a thread abort are shown in a message
        /// box; a thread abort only clears Err.
        /// </summary>
        private void LoadOBJFile(string Filename, bool UseColor = true, bool UseNormal = true, bool ReportMissing = false)
        {
            System.Collections.IEnumerator objitems_enumerator = default;
            if (!modMain.AssetExists(Filename))
            {
                if (!ReportMissing)
                    return;
                modMain.ReportFileMissing(Filename);
                return;
            }

            // Lets the UI process pending messages before the load.
            System.Windows.Forms.Application.DoEvents();
            modMain.LogMessage("Loading OBJ model... " + Filename);

            // custom colour
            int CustomColour = -1;
            bool shouldModulateWithColor = false;
            // check for special cases
            try
            {
                var om = ModelCache.GetModel(Filename);



                // These codes are tinted with a custom colour rather than drawn in their material
                // colours alone.
                if (Operators.CompareString(Code, "Vase", true) == 0 | Operators.CompareString(Code, "Clock", true) == 0 | Operators.CompareString(Code, "Bear", true) == 0 | Operators.CompareString(Code, "DoubleBed", true) == 0 | Operators.CompareString(Code, "SingleBed", true) == 0 | Operators.CompareString(Code, "Curtains", true) == 0 | Operators.CompareString(Code, "Towel", true) == 0 | Operators.CompareString(Code, "BATH TD", true) == 0 | Operators.CompareString(Code, "BATH CU", true) == 0 | Operators.CompareString(Code, "BATH SCL", true) == 0 | Operators.CompareString(Code, "BATH SCR", true) == 0 | Operators.CompareString(Code, "BATH DC", true) == 0 | Code.StartsWith("SHead") | Operators.CompareString(Code, "robe", true) == 0 | Operators.CompareString(Code, "SmegTest", true) == 0)
                {
                    shouldModulateWithColor = true;
                }
                else if (Operators.CompareString(Code, "Urinal", true) == 0)
                {
                    shouldModulateWithColor = true;
                    if (modMain.cMan.UseFasciaColourWC)
                        CustomColour = modMain.cMan.get_Colour(colType.colUDOOR);
                }
                else if (Operators.CompareString(Code, "Lamp", true) == 0)
                {
                    // Lamp and Kettle switch back-face culling off for their draw. Culling is
                    // switched on again after all groups are drawn.
                    Tao.OpenGl.Gl.glDisable(Tao.OpenGl.Gl.GL_CULL_FACE);
                    shouldModulateWithColor = true;
                }
                else if (Operators.CompareString(Code, "Kettle", true) == 0)
                {
                    // water in kettle
                    Tao.OpenGl.Gl.glDisable(Tao.OpenGl.Gl.GL_CULL_FACE);
                    Tao.OpenGl.Gl.glPushMatrix();
                    // The kettle's water is a flat quad at Y 0 in the model's own axes, sized from
                    // the base dimensions and drawn inside its own push/pop.
                    Tao.OpenGl.Gl.glTranslatef((short)-mWidth * 0.8f, mDepth * 0.1f, 0);
                    Tao.OpenGl.Gl.glBegin(Tao.OpenGl.Gl.GL_QUADS);
                    Tao.OpenGl.Gl.glVertex3f(mWidth * 0.5f, 0, mHeight * 0.8f);
                    Tao.OpenGl.Gl.glVertex3f(mWidth * 0.5f, 0, 0.0f);
                    Tao.OpenGl.Gl.glVertex3f(0.0f, 0, 0.0f);
                    Tao.OpenGl.Gl.glVertex3f(0.0f, 0, mHeight * 0.8f);
                    Tao.OpenGl.Gl.glEnd();
                    Tao.OpenGl.Gl.glPopMatrix();
                }

                // The custom colour is resolved only when colour is in use and the code asks for
                // tinting; for Urinal it may already hold the door colour. An image finish wins
                // first. The override mColour is reached only by codes without their own entry.
                if (UseColor && shouldModulateWithColor)
                {
                    if (CustomColour == -1)
                    {
                        var hasImage = (mU.Flags & 8388608) > 0;

                        if (hasImage)
                        {
                            CustomColour = mU.Finish.Colour;
                        }
                        else if (Operators.CompareString(mU.Code, "Bear", true) == 0)
                        {
                            CustomColour = modMain.cMan.get_Colour(colType.colBEAR);
                        }
                        else if (Operators.CompareString(mU.Code, "DoubleBed", true) == 0 | Operators.CompareString(mU.Code, "SingleBed", true) == 0)
                        {
                            CustomColour = modMain.cMan.get_Colour(colType.colBED);
                        }
                        else if (Operators.CompareString(mU.Code, "Curtains", true) == 0)
                        {
                            CustomColour = modMain.cMan.get_Colour(colType.colCURTAINS);
                        }
                        else if (Operators.CompareString(mU.Code, "Vase", true) == 0)
                        {
                            CustomColour = modMain.cMan.get_Colour(colType.colGLASS);
                        }
                        else if (Operators.CompareString(mU.Code, "Towel", true) == 0)
                        {
                            CustomColour = modMain.cMan.get_Colour(colType.colWHITE);
                        }
                        else if (mU.Code.StartsWith("SHead"))
                        {
                            CustomColour = modMain.cMan.get_Colour(colType.colOVEN);
                        }
                        else if (mColour != -1L)
                        {
                            CustomColour = (int)mColour;
                        }
                        else
                        {
                            CustomColour = modMain.cMan.get_Colour(colType.colAPP);
                        }
                    }

                    SwitchColour(CustomColour);
                }

                // A non-empty Face1 enables texturing and also marks the faces for tinting with
                // CustomColour.
                if (UseColor && Operators.CompareString(mU.Face1, "", true) != 0)
                {
                    Tao.OpenGl.Gl.glEnable(Tao.OpenGl.Gl.GL_TEXTURE_2D);
                    shouldModulateWithColor = true;
                }
                // The two test codes get sphere-mapped texture coordinates. The cleanup after the
                // loop switches texture generation off again.
                if (Operators.CompareString(Code, "TapTest", true) == 0 | Operators.CompareString(Code, "SmegTest", true) == 0)
                {
                    Tao.OpenGl.Gl.glTexGeni(Tao.OpenGl.Gl.GL_S, Tao.OpenGl.Gl.GL_TEXTURE_GEN_MODE, Tao.OpenGl.Gl.GL_SPHERE_MAP);
                    Tao.OpenGl.Gl.glTexGeni(Tao.OpenGl.Gl.GL_T, Tao.OpenGl.Gl.GL_TEXTURE_GEN_MODE, Tao.OpenGl.Gl.GL_SPHERE_MAP);
                    Tao.OpenGl.Gl.glEnable(Tao.OpenGl.Gl.GL_TEXTURE_GEN_S);
                    Tao.OpenGl.Gl.glEnable(Tao.OpenGl.Gl.GL_TEXTURE_GEN_T);
                    shouldModulateWithColor = true;
                }

                LORDETRA.ObjReader.ObjFace of = null;


                // Holds the most recent material item. It persists across groups, and it stays
                // null when UseColor is false because materials are then skipped.
                LORDETRA.ObjReader.ObjMaterial om2 = null;

                // Each group is drawn as one GL_TRIANGLES batch, and each face point becomes one
                // vertex.
                foreach (var group in om.Groups)
                {
                    // import group
                    Tao.OpenGl.Gl.glBegin(Tao.OpenGl.Gl.GL_TRIANGLES);
                    // import Items
                    try
                    {
                        objitems_enumerator = group.Items.GetEnumerator();
                        while (objitems_enumerator.MoveNext())
                        {
                            // import Item
                            var i = (LORDETRA.ObjReader.IObjItem)objitems_enumerator.Current;
                            if (i is LORDETRA.ObjReader.ObjFace)
                            {
                                of = (LORDETRA.ObjReader.ObjFace)i;
                                LORDETRA.ObjReader.ObjPoint[] pLoopVariable = of.Points;
                                for (int pIndex = 0; pIndex < pLoopVariable.Length; pIndex++)
                                {
                                    var p = pLoopVariable[pIndex];
                                    // The normal, texture coordinate and colour are set before
                                    // glVertex3dv, which emits the vertex with whatever state is
                                    // current.
                                    if (UseNormal && p.Normal is object)
                                    {
                                        Tao.OpenGl.Gl.glNormal3dv(ref p.Normal[0]);
                                    }

                                    if (UseColor)
                                    {
                                        if (p.TexCoord is object)
                                        {
                                            Tao.OpenGl.Gl.glTexCoord2d(p.TexCoord[0], p.TexCoord[1]);
                                        }

                                        if (om2 is object)
                                        {
                                            // Material titles control tinting. "_preserve" keeps
                                            // the material's diffuse colour, and "_multiply"
                                            // scales it by the custom colour, so a diffuse of 0.5
                                            // with a red channel of 128 gives about 0.25. Any
                                            // other title takes the plain custom colour.
                                            if (shouldModulateWithColor)
                                            {
                                                if (om2.Title.ToLower().Contains("_preserve"))
                                                {
                                                    // colour this specific material without the custom colour modulation
                                                    Tao.OpenGl.Gl.glColor3f(om2.Diffuse[0], om2.Diffuse[1], om2.Diffuse[2]);
                                                }
                                                else if (om2.Title.ToLower().Contains("_multiply"))
                                                {
                                                    // multiply the colour and then process as normal
                                                    Tao.OpenGl.Gl.glColor3f(
                                                        om2.Diffuse[0] * (float)(modFunctions.GetRed(CustomColour) / 255.0d),
                                                        om2.Diffuse[1] * (float)(modFunctions.GetGreen(CustomColour) / 255.0d),
                                                        om2.Diffuse[2] * (float)(modFunctions.GetBlue(CustomColour) / 255.0d));
                                                }
                                                else
                                                {
                                                    SwitchColour(CustomColour);
                                                }
                                            }
                                            else
                                            {
                                                Tao.OpenGl.Gl.glColor3f(om2.Diffuse[0], om2.Diffuse[1], om2.Diffuse[2]);
                                            }
                                        }
                                    }

                                    Tao.OpenGl.Gl.glVertex3dv(ref p.Vertex[0]);
                                }
                            }
                            else if (i is LORDETRA.ObjReader.ObjMaterial && UseColor)
                            {
                                // A material applies to the faces that follow it. Only front faces
                                // receive its ambient, diffuse and specular values.
                                om2 = (LORDETRA.ObjReader.ObjMaterial)i;

                                Tao.OpenGl.Gl.glMaterialfv(Tao.OpenGl.Gl.GL_FRONT, Tao.OpenGl.Gl.GL_AMBIENT, ref om2.Ambient[0]);
                                Tao.OpenGl.Gl.glMaterialfv(Tao.OpenGl.Gl.GL_FRONT, Tao.OpenGl.Gl.GL_DIFFUSE, ref om2.Diffuse[0]);
                                Tao.OpenGl.Gl.glMaterialfv(Tao.OpenGl.Gl.GL_FRONT, Tao.OpenGl.Gl.GL_SPECULAR, ref om2.Specular[0]);
                            }
                        }
                    }
                    finally
                    {
                        if (objitems_enumerator is System.IDisposable)
                            ((System.IDisposable)objitems_enumerator).Dispose();
                    }

                    Tao.OpenGl.Gl.glEnd();
                }


                // Texture generation and, when colours were used, texturing are switched off so
                // the next model starts without them.
                Tao.OpenGl.Gl.glDisable(Tao.OpenGl.Gl.GL_TEXTURE_GEN_S);
                Tao.OpenGl.Gl.glDisable(Tao.OpenGl.Gl.GL_TEXTURE_GEN_T);

                if (UseColor)
                    Tao.OpenGl.Gl.glDisable(Tao.OpenGl.Gl.GL_TEXTURE_2D);

                Tao.OpenGl.Gl.glEnable(Tao.OpenGl.Gl.GL_CULL_FACE);

                om = null;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                Information.Err().Clear();
            }
            catch (System.Exception ex)
            {
                Interaction.MsgBox(ex.ToString());
                Information.Err().Clear();
            }
        }

        /// <summary>
        /// Uses the same 0-255 to 0-1 conversion as SetGLColour, so a red channel of 128 gives R of
        /// about 0.502.
        /// </summary>
        private void SwitchColour(int Colour)
        {
            float R = (float)(modFunctions.GetRed(Colour) / 255.0d);
            float G = (float)(modFunctions.GetGreen(Colour) / 255.0d);
            float B = (float)(modFunctions.GetBlue(Colour) / 255.0d);
            Tao.OpenGl.Gl.glColor3f(R, G, B);
        }


        /// <summary>
        /// Reads the binary mesh format. Each record starts with three Int32 values (vertices per
        /// face, layer and face count), followed by nVerts*nFaces*6 floats, each vertex being a
        /// normal then a position. Quads with 2 faces need 48 floats. Missing files are reported
        /// only when asked, and never for the default glass shelf or PanelG files. A read error
        /// silently ends the load, keeping what was already drawn.
        /// </summary>
        private void Load3DFile(string Filename, bool UseColor = true, bool UseNormal = true, bool ReportMissing = false, bool ShowLayer1 = true)
        {
            int nVerts;
            int nFaces;
            int iLayer;
            if (!modMain.AssetExists(Filename))
            {
                if (!(Filename.EndsWith(@"\GlassShelf.3dm") | Filename.Contains(@"\PanelG")))    // default glass shelf fits in many cases
                {
                    if (ReportMissing)
                        modMain.ReportFileMissing(Filename);
                }

                return;
            }

            modMain.LogMessage("Loading 3DM model... " + Filename);


            var r = new System.IO.BinaryReader(modMain.GetAsset(Filename));
            try
            {
                while (r.PeekChar() != -1)
                {
                    nVerts = r.ReadInt32();
                    iLayer = r.ReadInt32();
                    nFaces = r.ReadInt32();
                    {
                        int i;
                        // The array holds exactly nVerts*6*nFaces floats, since the -1 + 1
                        // cancels.
                        var v = new float[nVerts * 6 * nFaces - 1 + 1];
                        int loopTo = Information.UBound(v, 1);
                        for (i = 0; i <= loopTo; i++)
                            v[i] = r.ReadSingle();
                        if (UseColor)
                            SetGLColour(iLayer);
                        // & binds tighter than |, so layers 1 and 9 are skipped only when
                        // ShowLayer1 is false; every call in this class leaves it true. The layer
                        // colour is set even for a skipped layer.
                        if (ShowLayer1 | iLayer != 1 & iLayer != 9)
                            DrawMesh(ref nVerts, ref nFaces, ref v, ref UseNormal);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Information.Err().Clear();
            }
            finally
            {
                r.Close();
            }
        }

        /// <summary>
        /// Draws triangles when nVerts is 3 and quads otherwise. p walks the flat array six floats
        /// per vertex, with the normal at p and the position at p+3. For the second vertex of the
        /// first face p is 6, so the normal is v[6..8] and the position is v[9..11].
        /// </summary>
        private void DrawMesh(ref int nVerts, ref int nFaces, ref float[] v, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(true)] ref bool UseNormal)
        {
            int j;
            int i;
            int p;
            if (nVerts == 3)
                Tao.OpenGl.Gl.glBegin(Tao.OpenGl.Gl.GL_TRIANGLES);
            else
                Tao.OpenGl.Gl.glBegin(Tao.OpenGl.Gl.GL_QUADS);
            p = 0;
            int loopTo = nFaces - 1;
            for (j = 0; j <= loopTo; j++)
            {
                int loopTo1 = nVerts - 1;
                for (i = 0; i <= loopTo1; i++)
                {
                    if (UseNormal)
                        Tao.OpenGl.Gl.glNormal3fv(ref v[p]);
                    Tao.OpenGl.Gl.glVertex3fv(ref v[p + 3]);
                    p = p + 6;
                }
            }
            Tao.OpenGl.Gl.glEnd();
        }

        /// <summary>
        /// Moves to the centre at the datum, turns by the orientation, moves to the tap position
        /// scaled from base to unit size, then turns by the tap's own angle before drawing. Nothing
        /// is drawn when the unit offers no taps, none is chosen, or the option has no model name.
        /// </summary>
        private void LoadTaps()
        {
            if (mU.TapOptions() == 0)
                return;
            if (mU.TapOption == 0)
                return;
            string F = GetTapModel();
            if (F.Length > 0)
            {
                Tao.OpenGl.Gl.glPushMatrix();
                Tao.OpenGl.Gl.glTranslatef(X, mDatum, Y);
                Tao.OpenGl.Gl.glRotatef((float)-unitOrientation, 0f, 1f, 0f);
                // Y is scaled by the height ratio here, while the plan tap points use only the
                // width and depth ratios.
                Tao.OpenGl.Gl.glTranslatef(TapPos.X * mU.Width / mWidth, TapPos.Y * mU.Height / mHeight, TapPos.Z * mU.Depth / mDepth);
                Tao.OpenGl.Gl.glRotatef(TapPos.a, 0f, 1f, 0f);
                if (F.EndsWith(".obj"))
                    LoadOBJFile(@"\Models" + F, true, true, false);
                else
                    Load3DFile(@"\Models" + F, true, true, false);
                Tao.OpenGl.Gl.glPopMatrix();
            }
        }

        /// <summary>
        /// Maps TapOption 1 to 7 to a model file. Option 1 uses the MMT variant on BASIN CTR and
        /// CTS. Any other value gives an empty string.
        /// </summary>
        private string GetTapModel()
        {
            string GetTapModel;
            GetTapModel = "";
            switch (mU.TapOption - 1)
            {
                case 0:
                    {
                        if (Operators.CompareString(Code, "BASIN CTR", true) == 0 | Operators.CompareString(Code, "BASIN CTS", true) == 0)
                            GetTapModel = @"\TapMMT1.3dm";
                        else
                            GetTapModel = @"\TapMM1.3dm";
                        break;
                    }

                case 1:
                    {
                        GetTapModel = @"\TapTT1.3dm";
                        break;
                    }

                case 2:
                    {
                        GetTapModel = @"\TapDM1.3dm";
                        break;
                    }

                case 3:
                    {
                        GetTapModel = @"\TapST.3dm";
                        break;
                    }

                case 4:
                    {
                        GetTapModel = @"\TapSL.3dm";
                        break;
                    }

                case 5:
                    {
                        GetTapModel = @"\TapSM.3dm";
                        break;
                    }

                case 6:
                    {
                        GetTapModel = @"\TapRL.3dm";
                        break;
                    }
            }

            return GetTapModel;
        }

        /// <summary>
        /// Draws the shower head the same way as LoadTaps, but at ShowerPos[1] when ofHAND is set
        /// and turned by the negated anchor angle. The OBJ heads, options 4 and 5, are also turned
        /// -90 degrees about X and shifted by fixed offsets in the model's own axes before loading.
        /// </summary>
        private void LoadShowerHead()
        {
            if (mU.ShowerOptions() == 0)
                return;
            if (mU.ShowerOption == 0)
                return;
            int p = 0;
            if ((mOptionFlags & ofHAND) > 0)
                p = 1;
            var Offset = new float[3];
            Offset[0] = 0.0f;
            Offset[1] = 0.0f;
            Offset[2] = 0.0f;
            string showerMod = GetShowerHeadModel();
            // custom offsetting for the objs - sometimes need translating into the correct position first
            switch (mU.ShowerOption - 4)
            {
                case 0:
                    {
                        Offset[1] = -143.0f;
                        Offset[2] = -1200.0f;
                        break;
                    }

                case 1:
                    {
                        Offset[1] = -111.0f;
                        Offset[2] = -900.0f;
                        break;
                    }
            }

            if (showerMod.Length > 0)
            {
                Tao.OpenGl.Gl.glPushMatrix();
                Tao.OpenGl.Gl.glTranslatef(X, mDatum, Y);
                Tao.OpenGl.Gl.glRotatef((float)-unitOrientation, 0f, 1f, 0f);
                Tao.OpenGl.Gl.glTranslatef(ShowerPos[p].X * mU.Width / mWidth, ShowerPos[p].Y * mU.Height / mHeight, ShowerPos[p].Z * mU.Depth / mDepth);
                Tao.OpenGl.Gl.glRotatef(-ShowerPos[p].a, 0f, 1f, 0f);
                if (showerMod.EndsWith(".obj"))
                {
                    Tao.OpenGl.Gl.glRotatef(-90.0f, 1f, 0f, 0f);
                    Tao.OpenGl.Gl.glTranslatef(Offset[0], Offset[1], Offset[2]);
                    LoadOBJFile(@"\Models" + showerMod, true, true, false);
                }
                else
                {
                    Load3DFile(@"\Models" + showerMod, true, true, false);
                }

                Tao.OpenGl.Gl.glPopMatrix();
            }
        }

        /// <summary>
        /// Maps ShowerOption 1 to 5 to a model file. Options 2 and 3 pick the H variant when the
        /// unit has a hand shower. Any other value gives an empty string.
        /// </summary>
        private string GetShowerHeadModel()
        {
            string showerMod = "";
            switch (mU.ShowerOption - 1)
            {
                case 0:
                    {
                        showerMod = @"\Shower1.3dm";
                        break;
                    }

                case 1:
                    {
                        if (mU.HandShower())
                            showerMod = @"\ShowerX1H.3dm";
                        else
                            showerMod = @"\ShowerX1.3dm";
                        break;
                    }

                case 2:
                    {
                        if (mU.HandShower())
                            showerMod = @"\ShowerE1H.3dm";
                        else
                            showerMod = @"\ShowerE1.3dm";
                        break;
                    }

                case 3:
                    {
                        showerMod = @"\ShowerP1.obj";
                        break;
                    }

                case 4:
                    {
                        showerMod = @"\ShowerP2.obj";
                        break;
                    }
            }

            return showerMod;
        }

        /// <summary>
        /// Acts only on items with FlipHinge. Toggling ofHAND moves the shower to the other anchor
        /// and changes the ShowerSS file names. GetShowerHeadPoints rebuilds the outline unrotated,
        /// so it is turned by the current orientation afterwards to match the other points.
        /// </summary>
        public override void SwapHinge()
        {
            if (!FlipHinge)
                return;
            if ((mOptionFlags & ofHAND) > 0)
            {
                // remove bit
                mOptionFlags = mOptionFlags & ~ofHAND;
            }
            else
                mOptionFlags = mOptionFlags | ofHAND;   // bit on
            if (mU.ShowerOptions() > 0)
            {
                GetShowerHeadPoints();
                modFunctions.Rotate2D(ref PolyShower.P, unitOrientation, 0.0d, 0.0d);
            }

            modMain.Def.Dirty = true;
        }

        /// <summary>
        /// Turns the outline, the 2D polylines, the tap, shower, snap and light points about the
        /// centre and adds rot to the orientation.
        /// </summary>
        public override void Rotate(double rot)
        {
            // The new angle is the old angle plus rot, passed through ModDbl with 360. All point
            // sets turn about the item's own centre, which is the local origin.
            unitOrientation = modFunctions.ModDbl(unitOrientation + rot, 360);
            modFunctions.Rotate2D(ref Points, rot, 0.0d, 0.0d);
            modFunctions.Rotate2D(ref Poly.P, rot, 0.0d, 0.0d);
            if (Polylines != null)
            {
                for (int i = 0; i <= Polylines.Length - 1; i++)
                    modFunctions.Rotate2D(ref Polylines[i].P, rot, 0.0d, 0.0d);
            }
            modFunctions.Rotate2D(ref PolyShower.P, rot, 0.0d, 0.0d);
            modFunctions.Rotate2D(ref TapPoints, rot, 0.0d, 0.0d);
            modFunctions.Rotate2D(ref SnapPoints, rot, 0.0d, 0.0d);
            modFunctions.Rotate2D(ref LP, rot, 0.0d, 0.0d);
        }

        /// <summary>
        /// The 2D outline file when there is one, otherwise the box, then the taps and shower head.
        /// </summary>
        public override void Draw(System.Drawing.Graphics g, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(null)] ref DrawingDimensions drawingDimensions, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(null)] ref PartsList partsList, string category = "")
        {
            // & binds tighter than |, so the shape is filled unless printing, or unless a drag is
            // under way while this item is selected.
            bool fill = !(modMain.Printing | mSelected & modMain.Selection.Dragging);
            System.Drawing.PointF[] P = GetPoints(ref Points);
            // When dimensions are collected, the four world corners are recorded under the given
            // category.
            if (drawingDimensions != null)
            {
                ObjectDimensions objectDimensions = new ObjectDimensions();
                objectDimensions.category = category;
                foreach (System.Drawing.PointF p in P)
                {
                    Dimension dimension = new Dimension();
                    dimension.horizontalDimension = p.X;
                    dimension.verticalDimension = p.Y;
                    objectDimensions.addDimension(dimension);
                }
                drawingDimensions.addObjectDimension(objectDimensions);
            }
            if (mfPoly)
            {
                modFunctions.VBPolygon(g, GetPoints(ref Poly.P), mSelected, fill);
                for (int i = 0; i <= noPolyLines - 1; i++)
                    modFunctions.VBPolygon(g, GetPoints(ref Polylines[i].P), mSelected, false);
            }
            else
            {
                modFunctions.VBPolygon(g, P, mSelected, fill);
            }
            DrawTaps(g);
            DrawShowerHead(g);
        }

        /// <summary>
        /// Passes each world corner as a one-point array to getVerticalSlice, together with the
        /// height above the datum (Top - mDatum) and the base mDatum. Only a slice that intersects
        /// the line is drawn.
        /// </summary>
        public override void DrawSlice(System.Drawing.Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, ref PartsList partsList, string category)
        {
            System.Drawing.PointF[] P = GetPoints(ref Points);
            System.Drawing.PointF[][] outline = new System.Drawing.PointF[P.Length][];
            for (int i = 0; i <= P.Length - 1; i++)
                outline[i] = new System.Drawing.PointF[] { P[i] };
            bool intersects = false;
            System.Drawing.PointF[][] slice = modFunctions.getVerticalSlice(Top - mDatum, mDatum, outline, sliceLine, ref drawingDimensions, ref intersects, category);
            if (intersects)
                modFunctions.DrawVerticalSlice(g, slice);
        }

        /// <summary>
        /// Marks taps with 30-unit symbols centred on the tap points. Options 2 and 3 draw circles
        /// at the two side points, options 4 to 6 draw a square at the centre, and other options
        /// draw a circle at the centre. Selected items use the blue pen.
        /// </summary>
        private void DrawTaps(System.Drawing.Graphics g)
        {
            if (mU.TapOptions() == 0)
                return;
            if (mU.TapOption == 0)
                return;
            var P = default(System.Drawing.PointF[]);
            P = GetPoints(ref TapPoints);
            var Col = default(System.Drawing.Pen);
            if (mSelected)
                Col = modMain.Draw2D.BluePen;
            else
                Col = modMain.Draw2D.BlackPen;
            if (mU.TapOption == 2 | mU.TapOption == 3)
            {
                g.DrawEllipse(Col, P[1].X - 15.0f, P[1].Y - 15.0f, 30.0f, 30.0f);
                g.DrawEllipse(Col, P[2].X - 15.0f, P[2].Y - 15.0f, 30.0f, 30.0f);
            }
            else if (mU.TapOption == 4 | mU.TapOption == 6 | mU.TapOption == 5)
            {
                g.DrawRectangle(Col, P[0].X - 15.0f, P[0].Y - 15.0f, 30.0f, 30.0f);
            }
            else
            {
                g.DrawEllipse(Col, P[0].X - 15.0f, P[0].Y - 15.0f, 30.0f, 30.0f);
            }
        }

        /// <summary>
        /// Draws the shower outline dashed. The pen comes from the shared Draw2D set, so its dash
        /// style is set back to solid after use.
        /// </summary>
        private void DrawShowerHead(System.Drawing.Graphics g)
        {
            if (mU.ShowerOptions() == 0)
                return;
            if (mU.ShowerOption == 0)
                return;
            var P = default(System.Drawing.PointF[]);
            var Col = default(System.Drawing.Pen);
            P = GetPoints(ref PolyShower.P);
            if (mSelected)
                Col = modMain.Draw2D.BluePen;
            else
                Col = modMain.Draw2D.BlackPen;
            // DashPattern lengths are multiples of the pen width, so this gives equal 3-unit
            // dashes and gaps.
            Col.DashPattern = (new float[] { 3.0f, 3.0f });
            g.DrawLines(Col, P);
            Col.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
        }

        /// <summary>
        /// Rebuilds PolyShower from Shower1.2dp in local, unrotated coordinates. It is turned by
        /// the anchor angle and moved to the anchor, with X scaled by the width ratio and plan Y by
        /// the depth ratio applied to the anchor's Z. A read error is ignored.
        /// </summary>
        private void GetShowerHeadPoints()
        {
            int p = 0;
            if (mU.ShowerOptions() == 0)
                return;
            string File;
            File = @"\Models\Shower1.2dp";
            if (!modMain.AssetExists(File))
            {
                modMain.ReportFileMissing(File);
                return;
            }

            var r = new PolylineReader(modMain.GetAsset(File));
            try
            {
                PolyShower = r.ReadPolyline();
            }
            catch (System.Exception ex)
            {
                Information.Err().Clear();
            }
            finally
            {
                r.Close();
            }

            if ((mOptionFlags & ofHAND) > 0)
                p = 1;
            // The turn comes before the offset, so the outline turns about its own origin rather
            // than about the item centre.
            modFunctions.Rotate2D(ref PolyShower.P, ShowerPos[p].a, 0.0d, 0.0d);
            {
                int i;
                int loopTo = PolyShower.cPts - 1;
                for (i = 0; i <= loopTo; i++)
                {
                    PolyShower.P[i].X = PolyShower.P[i].X + ShowerPos[p].X * mU.Width / mWidth;
                    PolyShower.P[i].Y = PolyShower.P[i].Y + ShowerPos[p].Z * mU.Depth / mDepth;
                }
            }
        }

        /// <summary>
        /// Places the tap centre from TapPos scaled to the unit size and two side points 85 units
        /// away, then turns all three about that centre by -a. With TapPos X 100 on a 500 base and
        /// a width of 600, the centre X is 120 and the sides are 35 and 205 before the turn.
        /// </summary>
        private void GetTapPoints()
        {
            if (mU.TapOptions() == 0)
                return;
            TapPoints[0].X = TapPos.X * mU.Width / mWidth;
            TapPoints[0].Y = TapPos.Z * mU.Depth / mDepth;
            TapPoints[1].X = TapPoints[0].X - 85.0f;
            TapPoints[1].Y = TapPoints[0].Y;
            TapPoints[2].X = TapPoints[0].X + 85.0f;
            TapPoints[2].Y = TapPoints[0].Y;
            modFunctions.Rotate2D(ref TapPoints, -TapPos.a, TapPos.X * mU.Width / mWidth, TapPos.Z * mU.Depth / mDepth);
        }

        /// <summary>
        /// Picks the snap points by the trimmed File1 name, compared ignoring case, from the
        /// unrotated corners. The groups take the two corners on the -Depth/2 edge; those two plus
        /// Points[3]; the middle of that edge; none; the centre; a single corner; or, by default,
        /// all four corners.
        /// </summary>
        private void GetSnapPointsResize()
        {
            string File = Strings.Trim(mU.File1);
            if (Operators.CompareString(File, @"\WC_CC", true) == 0 |  // exceptions
                Operators.CompareString(File, @"\BasinP", true) == 0 |
                Operators.CompareString(File, @"\BasinSP", true) == 0 |
                Operators.CompareString(File, @"\BasinD", true) == 0 |
                Operators.CompareString(File, @"\WC_LL", true) == 0 |
                Operators.CompareString(File, @"\WC_WH", true) == 0 |
                Operators.CompareString(File, @"\ShowerD", true) == 0 |
                Operators.CompareString(File, @"\TrayD", true) == 0 |
                Operators.CompareString(File, @"\BasinBT", true) == 0 |
                Operators.CompareString(File, @"\BathCSL", true) == 0 |
                Operators.CompareString(File, @"\BathCSR", true) == 0 |
                Operators.CompareString(File, @"\HoodHR6", true) == 0 |
                Operators.CompareString(File, @"\HoodHR9", true) == 0 |
                Operators.CompareString(File, @"\TapWM", true) == 0 |
                Operators.CompareString(File, @"\TapWB", true) == 0 |
                Operators.CompareString(File, @"\OBJ\ShowerP1", true) == 0 |
                Operators.CompareString(File, @"\OBJ\ShowerP2", true) == 0 |
                Operators.CompareString(File, @"\ShowerE", true) == 0 |
                Operators.CompareString(File, @"\ShowerX", true) == 0 |
                Operators.CompareString(File, @"\ShowerP1", true) == 0 |
                Operators.CompareString(File, @"\ShowerP2", true) == 0 |
                Operators.CompareString(File, @"\BasinWP", true) == 0 |
                Operators.CompareString(File, @"\BasinWSP", true) == 0 |
                Operators.CompareString(File, @"\BasinWSR", true) == 0 |
                Operators.CompareString(File, @"\OBJ\Urinal", true) == 0 |
                Operators.CompareString(File, @"\OBJ\TowelR", true) == 0 |
                Operators.CompareString(File, @"\HandRailL", true) == 0 |
                Operators.CompareString(File, @"\HandRailR", true) == 0 |
                Operators.CompareString(File, @"\HandRailH", true) == 0 |
                Operators.CompareString(File, @"\HandRailDL", true) == 0 |
                Operators.CompareString(File, @"\HandRailDR", true) == 0)
            {
                noSnapPoints = 2;
                SnapPoints = new System.Drawing.PointF[2];
                SnapPoints[0] = Points[0];
                SnapPoints[1] = Points[1];
            }
            else if (Operators.CompareString(File, @"\ShowerP", true) == 0 |
                Operators.CompareString(File, @"\ShowerQ", true) == 0 |
                Operators.CompareString(File, @"\TrayP", true) == 0 |
                Operators.CompareString(File, @"\TrayQ", true) == 0 |
                Operators.CompareString(File, @"\CabinQ", true) == 0 |
                Operators.CompareString(File, @"\BathTC", true) == 0 |
                Operators.CompareString(File, @"\BathOCL", true) == 0 |
                Operators.CompareString(File, @"\BathOCR", true) == 0)
            {
                noSnapPoints = 3;
                SnapPoints = new System.Drawing.PointF[3];
                SnapPoints[0] = Points[0];
                SnapPoints[1] = Points[1];
                SnapPoints[2] = Points[3];
            }
            else if (Operators.CompareString(File, @"\WC_BTW", true) == 0 |
                Operators.CompareString(File, @"\WCSQ_BTW", true) == 0 |
                Operators.CompareString(File, @"\WCSQ_WH", true) == 0 |
                Operators.CompareString(File, @"\WCSQ_CC", true) == 0 |
                Operators.CompareString(File, @"\BIDET", true) == 0 |
                Operators.CompareString(File, @"\BIDETSQ", true) == 0 |
                Operators.CompareString(File, @"\BathRT", true) == 0 |
                Operators.CompareString(File, @"\OBJ\BathTD", true) == 0 |
                Operators.CompareString(File, @"\OBJ\BathCU", true) == 0 |
                Operators.CompareString(File, @"\BathFS", true) == 0 |
                Operators.CompareString(File, @"\BathSL", true) == 0 |
                Operators.CompareString(File, @"\BathSLFS", true) == 0 |
                Operators.CompareString(File, @"\BasinKHP", true) == 0 |
                Operators.CompareString(File, @"\BasinKHSP", true) == 0 |
                Operators.CompareString(File, @"\BasinKHBT", true) == 0 |
                Operators.CompareString(File, @"\BasinCTKH", true) == 0 |
                Operators.CompareString(File, @"\Shower", true) == 0 |
                Operators.CompareString(File, @"\OBJ\SHeadS", true) == 0 |
                Operators.CompareString(File, @"\OBJ\SHeadR", true) == 0 |
                Operators.CompareString(File, @"\HandRailV", true) == 0 |
                Operators.CompareString(File, @"\HandRailWC", true) == 0)
            {
                // The middle of the -Depth/2 edge.
                noSnapPoints = 1;
                SnapPoints = new System.Drawing.PointF[1];
                SnapPoints[0].X = 0.0f;
                SnapPoints[0].Y = Points[0].Y;
            }
            else if (Operators.CompareString(File, @"\TapMM", true) == 0 |
                Operators.CompareString(File, @"\TapMMT", true) == 0 |
                Operators.CompareString(File, @"\TapTT", true) == 0 |
                Operators.CompareString(File, @"\TapDM", true) == 0 |
                Operators.CompareString(File, @"\TapST", true) == 0 |
                Operators.CompareString(File, @"\TapSM", true) == 0 |
                Operators.CompareString(File, @"\TapSL", true) == 0 |
                Operators.CompareString(File, @"\TapRL", true) == 0 |
                Operators.CompareString(File, @"\BasinCTK", true) == 0 |
                Operators.CompareString(File, @"\BasinSR", true) == 0 |
                Operators.CompareString(File, @"\BasinIN", true) == 0 |
                Operators.CompareString(File, @"\BasinCTR", true) == 0 |
                Operators.CompareString(File, @"\BasinCTS", true) == 0)
            {
                noSnapPoints = 0; // cannot snap units to a tap
            }
            else if (Operators.CompareString(File, @"\StoolB", true) == 0 |
                Operators.CompareString(File, @"\BBLeg", true) == 0 |
                Operators.CompareString(File, @"\WineBottle", true) == 0 |
                Operators.CompareString(File, @"\WineGlass", true) == 0 |
                Operators.CompareString(File, @"\Bowl", true) == 0 |
                Operators.CompareString(File, @"\OBJ\Vase", true) == 0)
            {
                // The array is left zeroed, so the single snap point is the item centre.
                noSnapPoints = 1;
                SnapPoints = new System.Drawing.PointF[1];
            }
            else if (Operators.CompareString(File, @"\OBJ\BathSCL", true) == 0 |
                Operators.CompareString(File, @"\BasinCP", true) == 0 |
                Operators.CompareString(File, @"\BasinCBT", true) == 0 |
                Operators.CompareString(File, @"\WC_OR", true) == 0 |
                Operators.CompareString(File, @"\WC_CN", true) == 0 |
                Operators.CompareString(File, @"\BathSYL", true) == 0 |
                Operators.CompareString(File, @"\ShowerCQ", true) == 0 |
                Operators.CompareString(File, @"\TrayCQ", true) == 0)
            {
                noSnapPoints = 1;
                SnapPoints = new System.Drawing.PointF[1];
                SnapPoints[0] = Points[0];
            }
            else if (Operators.CompareString(File, @"\OBJ\BathSCR", true) == 0 |
                Operators.CompareString(File, @"\WC_OL", true) == 0 |
                Operators.CompareString(File, @"\BathSYR", true) == 0)
            {
                noSnapPoints = 1;
                SnapPoints = new System.Drawing.PointF[1];
                SnapPoints[0] = Points[1];
            }
            else
            {
                noSnapPoints = 4;
                SnapPoints = new System.Drawing.PointF[4];
                SnapPoints[0] = Points[0];
                SnapPoints[1] = Points[1];
                SnapPoints[2] = Points[2];
                SnapPoints[3] = Points[3];
            }
        }

        /// <summary>
        /// Offers this item's snap points to SnapMan in world coordinates so other items can snap
        /// to them. The two flags are not read afterwards.
        /// </summary>
        public override void GetSnapPoints()
        {
            int i;
            if (noSnapPoints == 0)
                return;
            var P = GetPoints(ref SnapPoints);
            int loopTo = Information.UBound(P, 1);
            for (i = 0; i <= loopTo; i++)
            {
                bool flag1 = false;
                bool flag2 = false;
                modMain.SnapMan.AddPoint(P[i].X, P[i].Y, ref flag1, ref flag2);
            }
        }

        /// <summary>
        /// Sets a starting base height from the trimmed code, compared ignoring case. Codes not
        /// listed keep the current datum, which is 0 for a new model. A chimney hood starts at 1600
        /// unless its code also matches a later entry.
        /// </summary>
        private void GetInitialDatum()
        {
            if (mU.ChimneyHood())
                mDatum = 1600;
            string Code = Strings.Trim(mU.Code);
            if (Operators.CompareString(Code, "BASIN SP", true) == 0 |
                Operators.CompareString(Code, "BASIN IN", true) == 0 |
                Operators.CompareString(Code, "BASIN SR", true) == 0 |
                Operators.CompareString(Code, "BASIN BT", true) == 0 |
                Operators.CompareString(Code, "BASIN CBT", true) == 0 |
                Operators.CompareString(Code, "BASIN SQ", true) == 0 |
                Operators.CompareString(Code, "BASIN SQBT", true) == 0 |
                Operators.CompareString(Code, "BASIN SQSP", true) == 0 |
                Operators.CompareString(Code, "BASIN WSP", true) == 0 |
                Operators.CompareString(Code, "BASIN WSR", true) == 0 |
                Operators.CompareString(Code, "BASIN KHSP", true) == 0 |
                Operators.CompareString(Code, "BASIN KHBT", true) == 0)
            {
                // Places the basin so its top ends 30 above sDFL plus surfHeight. With sDFL 150,
                // surfHeight 720 and height 200, the datum is 700.
                mDatum = (short)(modMain.Room.sDFL + modMain.Room.surfHeight - mU.Height + 30);
            }
            else if (Operators.CompareString(Code, "WC WH", true) == 0 |
                Operators.CompareString(Code, "WC SQ WH", true) == 0 |
                Operators.CompareString(Code, "WC WH D", true) == 0 |
                Operators.CompareString(Code, "WC SQ WH D", true) == 0)
            {
                mDatum = 50;
            }
            else if (Operators.CompareString(Code, "HTRS", true) == 0 |
                Operators.CompareString(Code, "HTRT", true) == 0 |
                Operators.CompareString(Code, "SEAT FD", true) == 0)
            {
                mDatum = 400;
            }
            else if (Operators.CompareString(Code, "TRS", true) == 0)
            {
                mDatum = 790;
            }
            else if (Operators.CompareString(Code, "TAP WM", true) == 0)
            {
                mDatum = 700;
            }
            else if (Operators.CompareString(Code, "TAP WB", true) == 0)
            {
                mDatum = 900;
            }
            else if (Operators.CompareString(Code, "SHOWER", true) == 0 |
                Operators.CompareString(Code, "SHOWER E", true) == 0 |
                Operators.CompareString(Code, "SHOWER X", true) == 0 |
                Operators.CompareString(Code, "SHead R", true) == 0 |
                Operators.CompareString(Code, "SHead S", true) == 0)
            {
                mDatum = 975;
            }
            else if (Operators.CompareString(Code, "SHOWER P1", true) == 0)
            {
                mDatum = 700;
            }
            else if (Operators.CompareString(Code, "SHOWER P2", true) == 0)
            {
                mDatum = 1000;
            }
            else if (Operators.CompareString(Code, "TROLL", true) == 0 |
                Operators.CompareString(Code, "TRING", true) == 0)
            {
                mDatum = 650;
            }
            else if (Operators.CompareString(Code, "900 DH", true) == 0)
            {
                mDatum = 1250;
            }
            else if (Operators.CompareString(Code, "CutleryRack", true) == 0 |
                Operators.CompareString(Code, "Boiler", true) == 0)
            {
                mDatum = 1200;
            }
            else if (Operators.CompareString(Code, "Urinal", true) == 0)
            {
                mDatum = 300;
            }
            else if (Operators.CompareString(Code, "Shelf G", true) == 0 |
                Operators.CompareString(Code, "Shelf GS", true) == 0)
            {
                mDatum = 1200;
            }
            else if (Operators.CompareString(Code, "HandRailV", true) == 0 |
                Operators.CompareString(Code, "HandRailH", true) == 0 |
                Operators.CompareString(Code, "HandRailV D", true) == 0 |
                Operators.CompareString(Code, "HandRailH D", true) == 0)
            {
                mDatum = 650;
            }
            else if (Operators.CompareString(Code, "HandRailDL", true) == 0 |
                Operators.CompareString(Code, "HandRailDR", true) == 0 |
                Operators.CompareString(Code, "HandRailDL D", true) == 0 |
                Operators.CompareString(Code, "HandRailDR D", true) == 0)
            {
                mDatum = 700;
            }
            else if (Operators.CompareString(Code, "HandRailWC", true) == 0 |
                Operators.CompareString(Code, "HandRailWC D", true) == 0)
            {
                mDatum = 550;
            }
            else if (Operators.CompareString(Code, "Basin D", true) == 0)
            {
                mDatum = 600;
            }
            else if (Operators.CompareString(Code, "TowelR", true) == 0)
            {
                mDatum = 700;
            }
            else if (Operators.CompareString(Code, "SCurtain", true) == 0)
            {
                mDatum = 550;
            }
            else if (Operators.CompareString(Code, "Curtains", true) == 0)
            {
                mDatum = 250;
            }
            else if (Operators.CompareString(Code, "CHAIR FS", true) == 0 |
                Operators.CompareString(Code, "CHAIR FSD", true) == 0)
            {
                mDatum = 330;
            }
        }

        /// <summary>
        /// Draws the .3dg glazing mesh with the model transform and normals but no colours. It is
        /// skipped when no glazing file exists or flag 16384 is set. For \GlassShelf, culling and
        /// one-sided lighting apply only to this draw; afterwards culling is set off and two-sided
        /// lighting on.
        /// </summary>
        public void LoadGlass()
        {
            if (!mfGlazed)
                return;
            if ((mU.Flags & 16384) > 0)
                return;
            if (Operators.CompareString(mU.File1, @"\GlassShelf", true) == 0)
            {
                Tao.OpenGl.Gl.glEnable(Tao.OpenGl.Gl.GL_CULL_FACE);
                Tao.OpenGl.Gl.glLightModeli(Tao.OpenGl.Gl.GL_LIGHT_MODEL_TWO_SIDE, Tao.OpenGl.Gl.GL_FALSE);
            }

            Tao.OpenGl.Gl.glPushMatrix();
            bool isScaled = SetGLScale();
            if (isScaled)
                Tao.OpenGl.Gl.glEnable(Tao.OpenGl.Gl.GL_NORMALIZE);
            Load3DFile(FileGlazing(), false, true, false, true);
            if (isScaled)
                Tao.OpenGl.Gl.glDisable(Tao.OpenGl.Gl.GL_NORMALIZE);
            Tao.OpenGl.Gl.glPopMatrix();
            if (Operators.CompareString(mU.File1, @"\GlassShelf", true) == 0)
            {
                Tao.OpenGl.Gl.glDisable(Tao.OpenGl.Gl.GL_CULL_FACE);
                Tao.OpenGl.Gl.glLightModeli(Tao.OpenGl.Gl.GL_LIGHT_MODEL_TWO_SIDE, Tao.OpenGl.Gl.GL_TRUE);
            }
        }

        /// <summary>
        /// Adds a flue that rises from the hood's top to the room height, or to ExtraDim when that
        /// is positive. A room height of 2400 with hood datum 1600 and height 400 gives a flue
        /// starting at 2000 and 400 high. The flue sits at the centre for codes containing ICH and
        /// otherwise at the -Depth/2 edge; that offset is turned and moved into world space.
        /// </summary>
        private void AddFlue()
        {
            string FileName;
            short FlueHeight;
            System.Drawing.PointF P;
            short newDatum;
            var FlueUnit = new CModel();
            int Col = modMain.cMan.get_Colour(colType.colSTEEL);
            var hasImage = (mU.Flags & 8388608) > 0;
            if (hasImage)
                Col = mU.Finish.Colour;
            FlueHeight = (short)System.Math.Round((double)modMain.Room.Height);
            if (mU.ExtraDim > 0)
                FlueHeight = mU.ExtraDim;
            newDatum = (short)(mDatum + mU.Height);
            // The file name swaps Hood for Flue, so \HoodHR6 becomes \FlueHR6.
            FileName = mU.File1.Replace("Hood", "Flue");
            if (Strings.InStr(mU.Code, "ICH", CompareMethod.Text) > 0)
                P = new System.Drawing.PointF(0.0f, 0.0f);
            else
                P = new System.Drawing.PointF(0.0f, (short)-mU.Depth / 2f);
            modFunctions.Transform2D(ref P, X, Y, unitOrientation);
            FlueUnit.CreateAsFlue(FileName, mU.Width, mU.Depth, (short)(FlueHeight - newDatum), mWidth, mDepth, P.X, P.Y, newDatum, unitOrientation, Col);
        }

        /// <summary>
        /// Fills a fresh model as a flue and adds it to the scene. Its base height is fixed at 600,
        /// so the height scale in SetGLScale is Height/600, and 400 gives about 0.67. No plans
        /// lookup or plan geometry takes place.
        /// </summary>
        private void CreateAsFlue(string File1, short Width, short Depth, short Height, short BaseWidth, short BaseDepth, float xPos, float yPos, short Datum, double rot, long Colour = -1L)
        {
            mU.Code = "";
            mU.Width = Width;
            mU.Depth = Depth;
            mU.Height = Height;
            mU.File1 = File1;
            X = xPos;
            Y = yPos;
            mDatum = Datum;
            mColour = Colour;
            unitOrientation = rot;
            mWidth = BaseWidth;
            mDepth = BaseDepth;
            mHeight = 600;
            modMain.Scene.AddModel(this);
        }

        /// <summary>
        /// Sets up a 100 by 100 by 100 bottle whose base size matches, so SetGLScale applies no
        /// size scale, and adds it to the scene.
        /// </summary>
        public void CreateAsBottle(float xPos, float yPos, short Datum, double rot)
        {
            mU.Code = "";
            mU.Width = 100;
            mU.Depth = 100;
            mU.Height = 100;
            mU.File1 = @"\Bottle";
            X = xPos;
            Y = yPos;
            mDatum = Datum;
            unitOrientation = rot;
            mWidth = 100;
            mDepth = 100;
            mHeight = 100;
            modMain.Scene.AddModel(this);
        }

        /// <summary>
        /// Sets up an extra part from explicit values and goes straight to Create3D. ReadDims
        /// supplies the base size from the plans definition, so scaling compares the given size
        /// with it. Resize is not called, so no plan outline is built. flags is both ORed into the
        /// option flags and stored as the unit flags.
        /// </summary>
        public void CreateAsSubModel(string File1, short Width, short Depth, short Height, float xPos, float yPos, int Datum, double rot, long Colour = -1L, string face1 = "", string code = "", int flags = 0, float offsetX = 0.0f, float offsetY = 0.0f, float offsetZ = 0.0f)
        {
            mOptionFlags = mOptionFlags | flags;
            mColour = Colour;
            mU.Code = code;
            mU.Width = Width;
            mU.Depth = Depth;
            mU.Height = Height;
            mU.File1 = File1;
            mU.Face1 = face1;
            mU.offsetX = offsetX;
            mU.offsetY = offsetY;
            mU.offsetZ = offsetZ;
            mU.Flags = flags;
            X = xPos;
            Y = yPos;
            mDatum = (short)Datum;
            unitOrientation = rot;
            mfGlazed = modMain.AssetExists(FileGlazing());
            ReadDims();
            Create3D();
        }

        /// <summary>
        /// Reads the .3dr file in the .3dm record format and adds each face to the scene as a fixed
        /// dark polygon marked as oven glass. Each vertex position is scaled from base to unit
        /// size, turned by the orientation, and moved to the centre and datum. A read error
        /// silently ends the load.
        /// </summary>
        private void LoadReflectionFaces()
        {
            string Filename = File3D() + ".3dr";
            if (!modMain.AssetExists(Filename))
                return;
            var r = new System.IO.BinaryReader(modMain.GetAsset(Filename));
            try
            {
                while (r.PeekChar() != -1)
                {
                    int nVerts = r.ReadInt32();
                    int layer = r.ReadInt32();
                    int nFaces = r.ReadInt32();
                    {
                        int i;
                        var v = new float[nVerts * 6 * nFaces - 1 + 1];
                        int loopTo = Information.UBound(v, 1);
                        for (i = 0; i <= loopTo; i++)
                            v[i] = r.ReadSingle();
                        int j = 0;
                        int loopTo1 = nFaces - 1;
                        for (i = 0; i <= loopTo1; i++)
                        {
                            var P = new LORDETRA.CPolygon();
                            // Each face starts nVerts*6 floats further into the array, and the +3
                            // to +5 offsets skip the normal. Face index 2 of a quad mesh starts at
                            // float 48.
                            int p = i * (nVerts * 6);
                            int loopTo2 = nVerts - 1;
                            for (j = 0; j <= loopTo2; j++)
                            {
                                Point3D P0;
                                P0.X = v[p + 3] * mU.Width / mWidth;
                                P0.Y = v[p + 4] * mU.Height / mHeight;
                                P0.Z = v[p + 5] * mU.Depth / mDepth;
                                modFunctions.Rotate3D(ref P0, unitOrientation, 0.0d, 0.0d);
                                P.AddPoint(P0.X + X, P0.Y + mDatum, P0.Z + Y);
                                p = p + 6;
                            }

                            P.Color = Conversions.ToInteger(Information.RGB(48, 48, 48));
                            P.OvenGlass = true;
                            modMain.Scene.AddFace(P, true);
                            P = null;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Information.Err().Clear();
            }
            finally
            {
                r.Close();
            }
        }

        /// <summary>
        /// Hobs, sinks, a few listed files, robeInterior and items below the floor cast no shadow.
        /// Shower files also cast none when shrunk below half their base height, for example a
        /// height of 900 on a 2000 base.
        /// </summary>
        private bool CastShadow()
        {
            if (mU.File1.StartsWith(@"\Hob"))
                return false;
            if (mU.File1.StartsWith(@"\Sink"))
                return false;
            if (Operators.CompareString(mU.File1, @"\SCurtain", true) == 0)
                return false;
            if (Operators.CompareString(mU.File1, @"\Bottle", true) == 0)
                return false;
            if (Operators.CompareString(mU.File1, @"\TRack", true) == 0)
                return false;
            if (Operators.CompareString(mU.File1, @"\GridWR", true) == 0)
                return false;
            if (Operators.CompareString(mU.Code, "robeInterior", true) == 0)
                return false;
            if (mDatum < 0)
                return false;
            if (mU.File1.StartsWith(@"\Shower") & mU.Height < 0.5d * mHeight)
                return false;
            return true;
        }

        /// <summary>
        /// True for the six curved panel codes, compared ignoring case.
        /// </summary>
        private bool CurvedPanel()
        {
            string sCode = Code;
            if (Operators.CompareString(sCode, "PANEL CL", true) == 0 |
                Operators.CompareString(sCode, "PANEL CR", true) == 0 |
                Operators.CompareString(sCode, "PANEL GCL", true) == 0 |
                Operators.CompareString(sCode, "PANEL GCR", true) == 0 |
                Operators.CompareString(sCode, "PANEL GDCL", true) == 0 |
                Operators.CompareString(sCode, "PANEL GDCR", true) == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds \Models plus the trimmed File1 with any \OBJ removed, adds P when flag 4194304 is
        /// set, then .3dg. \OBJ\Vase gives \Models\Vase.3dg.
        /// </summary>
        private string FileGlazing()
        {
            string P;
            P = @"\Models" + mU.File1.Trim().Replace(@"\OBJ", "");
            if ((mU.Flags & 4194304) > 0)
                P = P + "P";
            P = P + ".3dg";
            return P;
        }

        /// <summary>
        /// Returns the base path, without extension, for the 3D assets. Unlike the glazing and 2D
        /// names it keeps \OBJ, and \ShowerSS gets R when ofHAND is set and L otherwise.
        /// </summary>
        private string File3D()
        {
            string P;
            P = @"\Models" + mU.File1.Trim();
            if ((mU.Flags & 4194304) > 0)
                P = P + "P";
            if (Operators.CompareString(mU.File1, @"\ShowerSS", true) == 0)
            {
                if ((mOptionFlags & ofHAND) > 0)
                    P = P + "R";
                else
                    P = P + "L";
            }

            return P;
        }

        /// <summary>
        /// Builds the .2dp path with \OBJ removed and the ShowerSS hand letter added, but without
        /// the P suffix.
        /// </summary>
        private string File2D()
        {
            string P;
            P = @"\Models" + mU.File1.Trim().Replace(@"\OBJ", "");
            if (Operators.CompareString(mU.File1, @"\ShowerSS", true) == 0)
            {
                if ((mOptionFlags & ofHAND) > 0)
                    P = P + "R";
                else
                    P = P + "L";
            }

            P = P + ".2dp";
            return P;
        }

        /// <summary>
        /// True for items with more than one shower option or with a code starting "PANEL G".
        /// </summary>
        public override bool FlipHinge
        {
            get
            {
                return mU.ShowerOptions() > 1 | Code.StartsWith("PANEL G");
            }
        }

        /// <summary>
        /// Only chimney hoods can carry the downlight.
        /// </summary>
        public override bool CanLight
        {
            get
            {
                return mU.ChimneyHood();
            }
        }

        /// <summary>
        /// Stored in the ofLIGHT bit; setting it marks the design dirty.
        /// </summary>
        public override bool DownLight
        {
            get
            {
                bool DownLight = (mOptionFlags & ofLIGHT) > 0;
                return DownLight;
            }
            set
            {
                if (value)
                {
                    mOptionFlags = mOptionFlags | ofLIGHT; // bit on
                }
                else
                    mOptionFlags = mOptionFlags & ~ofLIGHT;
                modMain.Def.Dirty = true;
            }
        }

        public override bool Costed
        {
            get
            {
                return mU.CostedItem();
            }
        }

        public override bool WallUnit
        {
            get
            {
                return (mU.Flags & 2) > 0;
            }
        }
    }
}
