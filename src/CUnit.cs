/*
 * Represents one placed unit on the plan, such as a cabinet, appliance, piece of furniture or room
 * fitting. It keeps the unit record mU, an offset X,Y from which the room-space centre is derived,
 * an orientation in degrees and a datum height, and turns these into a 2D plan outline and 3D
 * scene faces. Resize parses the unit's block from Plans.def into the local point table Points and
 * the index lists naming the plan, carcass, worktop, fascia and cornice outlines. Rotate then
 * turns those points about the centre, so Change, HandItem and ChangeOverhang reset
 * unitOrientation to 0, call Resize and rotate back. Plan drawing, snapping and hit tests read the
 * rotated Points plus X,Y, while Create3D picks a builder by unit code that slices outlines into
 * bottom and top rings and passes them to AddTop, AddBase, AddSides, FaceBuilder or CModel
 * sub-models.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA
{
    internal class CUnit : CItem
    {
        protected TUnit mU;             // Contains UID, code, size and texture

        private const int MM = 1;
        /// <summary>
        /// SPLAY, FRAME and DOORTH are also returned by GetAdj for the matching Plans.def keywords,
        /// so the plan outline and the 3D builders share these sizes.
        /// </summary>
        private const int SPLAY = 150;
        private const int FRAME = 50;
        protected const int DOORTH = 20;
        private const int CABTH = 22;
        /// <summary>
        /// CABTH2 is twice CABTH, so a part inset by CABTH at both ends spans Width - CABTH2; a
        /// 600-wide unit leaves 556 between its side panels.
        /// </summary>
        private const int CABTH2 = 44;
        /// <summary>
        /// GLASSTH is the glass shelf thickness in AddBathTower and AddBathDresser, the shelf model
        /// height in AddBasinStand, and the total inset of the stool seat in AddStool (6 on each
        /// side).
        /// </summary>
        private const int GLASSTH = 12;
        protected float X;              // `temporary' variables containing screen location
        protected float Y;              // (centre of unit)
        public double unitOrientation;           // orientation in degrees anticlockwise
        protected short mDatum;              // height of top of room unit over sloping floor level
        /// <summary>
        /// Per-instance option bits, named by ofHAND, ofWORKTOP and ofLIGHT below. FileWrite saves
        /// the whole value and FileRead restores it, so bits this class does not name survive a
        /// save and load unchanged.
        /// </summary>
        protected int mOptionFlags;
        /// <summary>
        /// Only stored and returned through OldPrice; nothing in this class writes it otherwise.
        /// </summary>
        private float mOldPrice;
        /// <summary>
        /// Half the width and half the overall depth, set by Resize. The room-space centre is X +
        /// centreX, Y + centreY, which is what CentreUnitX/Y and FileWrite compute, so X,Y itself
        /// is the offset of the unrotated unit's origin.
        /// </summary>
        protected float centreX;
        protected float centreY;            // (0,0) corresponds to top left corner of unit (0 degrees)

        /// <summary>
        /// Each outline below is an array of entries read by ReadPoints: an entry with one index
        /// names a corner in Points, an entry with several indices names the control points of a
        /// curved run between its neighbouring corners. polyPoints is the plan outline used for hit
        /// tests, plan drawing and, when carcass alignment is off, snapping.
        /// </summary>
        private int[][] polyPoints;
        /// <summary>
        /// Worktop outline, used for the plan when a worktop is shown, for the bounding box when
        /// Worktop is set, for worktop snap points and for the 3D slab in AddWorktop.
        /// </summary>
        private int[][] worktopPoints;
        /// <summary>
        /// Cornice outline, offered as cornice snap points and used for the top cornice in
        /// AddMantleTB.
        /// </summary>
        private int[][] cornicePoints;
        /// <summary>
        /// Body outline for the 3D carcass, legs and carcassCentroid, and for snapping and edge
        /// tests when Def.AlignCarcass is set.
        /// </summary>
        private int[][] carcassPoints;
        /// <summary>
        /// One or more fascia outlines; SplitPoints cuts the list into groups of four corners, and
        /// AddFascias builds the first group with Face1 and the second with Face2. An empty list
        /// means the unit has no fascias, which also changes how AddCarcass decorates the sides.
        /// </summary>
        private int[][] fasciaPoints;
        /// <summary>
        /// Rebuilt by Resize in unrotated unit-local coordinates and then turned in place by
        /// Rotate; every index list in this class points into this array.
        /// </summary>
        private PointF[] Points;        // these are points for outline of unit
        protected PointF[] LP;          // array with 1 element containing coordinates of light position
        protected float LRad;
        /// <summary>
        /// Number of extra plan lines and their index pairs; Draw joins Points[extraLines[i].X] to
        /// Points[extraLines[i].Y] for the first noExtraLines entries.
        /// </summary>
        private int noExtraLines;
        private POINTAPI[] extraLines;
        private int noOfHinges;       // 0, 1 or 2
        /// <summary>
        /// Index pairs into Points for the dashed door-swing lines of every hinge, stored one hinge
        /// after another; startOfHingeLines[h] gives where hinge h's pairs begin.
        /// </summary>
        private POINTAPI[] hingeLines;
        private int[] startOfHingeLines;
        /// <summary>
        /// Hob ring centres in unit coordinates, turned by Rotate with the rest of the unit.
        /// GetHobPoints fills them only for hobs; radHob is the shared ring radius and nHobRings
        /// the ring count.
        /// </summary>
        private PointF[] sPoints;
        private int radHob;
        private int nHobRings;
        /// <summary>
        /// Corner-post reference triangle from GetRefPoint: cPoints[0] is the point used for wall
        /// snapping and the bounding box, the other two lie 50 from it along each axis.
        /// </summary>
        private PointF[] cPoints;
        /// <summary>
        /// Drives the blue pen in Draw and, together with dragging, whether the outline is drawn
        /// with its handles.
        /// </summary>
        protected bool mSelected;
        /// <summary>
        /// Colour slot used only by the PlainObject branch of Create3D.
        /// </summary>
        protected colType mColourIndex;

        private const int ofHAND = 1;   // bit0 of unit optionFlags,set if handed door opening is chosen
        /// <summary>
        /// Set when the unit carries a worktop; Create3D then calls AddWorktop, and getPoints may
        /// show the worktop outline instead of the plan outline.
        /// </summary>
        private const int ofWORKTOP = 2;
        /// <summary>
        /// Set when a down light is fitted; CreateLighting adds the light only while this bit is
        /// on.
        /// </summary>
        private const int ofLIGHT = 4;

        /// <summary>
        /// LP always holds exactly one point, the light position; hingeLines and startOfHingeLines
        /// start with room for two entries and are filled by Resize.
        /// </summary>
        public CUnit()
        {
            LP = new PointF[1];

            hingeLines = new POINTAPI[2];
            startOfHingeLines = new int[2];
        }

        /// <summary>
        /// This overload leaves the item empty; a unit needs Init(TUnit) or FileRead before
        /// drawing, since those build Points through Resize.
        /// </summary>
        public void Init()
        {
        }

        /// <summary>
        /// Places a newly chosen unit with its centre at the room origin, unrotated and selected,
        /// then picks a starting height from its code. Resize must run before X and Y are set,
        /// because it is what computes centreX and centreY.
        /// </summary>
        public void Init(TUnit U)
        {
            mU = U;
            Resize();
            X = -centreX;
            Y = -centreY;
            unitOrientation = 0;
            Selected = true;

            // GetInitialDatum may leave mDatum at its current value for codes it does not list.
            GetInitialDatum();

            // Flag bit 512 of the unit record turns the worktop on or off from the default setting
            // at first placement only; later changes go through the Worktop property.
            if ((mU.Flags & 512) > 0)
            {
                Worktop = modMain.Def.AutoWorktop;
            }
        }

        /// <summary>
        /// Used by Clone to rebuild a copy at a given position, orientation, datum and option
        /// flags. The instance is fresh, so orientation starts at 0 and Rotate leaves it at rot
        /// with the points turned to match.
        /// </summary>
        protected void Init(TUnit U, float XV, float YV, double rot, short Datum, int flags)
        {
            mU = U;
            Resize();
            X = XV;
            Y = YV;
            mOptionFlags = flags;
            mDatum = Datum;
            Rotate(rot);
        }
        /// <summary>
        /// Same value as Angle.
        /// </summary>
        public override double orientation()
        {
            return this.unitOrientation;
        }

        #region Property Clone

        /// <summary>
        /// A new CUnit with the same record, offset, orientation, datum and option flags; selection
        /// state and OldPrice are not copied, so the clone starts unselected.
        /// </summary>
        public override CItem Clone
        {
            get
            {
                CUnit t = new CUnit();
                t.Init(mU, X, Y, unitOrientation, mDatum, mOptionFlags);
                return t;
            }
        }

        #endregion
        #region Method Change

        /// <summary>
        /// Swaps in a different unit record while keeping the room-space centre and the
        /// orientation. Orientation is zeroed before Resize because Resize rebuilds Points
        /// unrotated; Rotate then turns them back and restores the angle.
        /// </summary>
        internal override void Change(TUnit U)
        {
            float oldcX, oldcY;
            oldcX = centreX;
            oldcY = centreY;
            mU = U;
            double oldOrientation = unitOrientation;
            unitOrientation = 0;
            Resize();
            // Keeps the centre fixed when the size changes. Example: a 600-wide unit replaced by a
            // 900-wide one moves centreX from 300 to 450, so X drops by 150 and X + centreX stays
            // the same.
            X = X + oldcX - centreX;
            Y = Y + oldcY - centreY;
            Rotate(oldOrientation);
            modMain.Def.Dirty = true;
            // When the new record has flag bit 16 the down light is switched off; CanLight also
            // refuses such units.
            if ((mU.Flags & 16) > 0)
            {
                DownLight = false;
            }
        }

        #endregion
        #region Method AddObjectPlain

        /// <summary>
        /// Top and base faces are optional, the sides are always added; TextureTop goes to AddTop
        /// and RotateTexture to AddSides.
        /// </summary>
        public void AddObjectPlain(Point3D[] bv, Point3D[] tv, bool ShowTop, bool ShowBase, bool RotateTexture = false, bool TextureTop = true, colType ColorIndex = colType.colBASE)
        {
            if (ShowTop) AddTop(tv, ColorIndex, TextureTop);
            if (ShowBase) AddBase(bv, ColorIndex);
            AddSides(bv, tv, ColorIndex, RotateTexture);
        }

        #endregion
        #region Method AddBSink

        /// <summary>
        /// Sink base: plinth, a cabinet that stops 250 below the unit top, then a basin sub-model
        /// and a tap model placed in room coordinates.
        /// </summary>
        private void AddBSink()
        {
            Point3D[] bv;
            Point3D[] tv;
            bv = new Point3D[1];
            tv = new Point3D[1];

            AddPlinth();
            // The cabinet runs from the plinth top to 250 below the unit top; mDatum 0 and Height
            // 870 give top 620.
            int PLHeight = mDatum + modMain.Room.PLHeight;
            short top = (short)(mDatum + mU.Height - 250);

            // With the \Plain face the cabinet is open panels plus a fascia strip only 150 tall
            // just under the basin; otherwise a closed carcass with full-height fascias fills the
            // plinth top to top.
            if (mU.Face1.Trim().Equals("\\Plain", StringComparison.CurrentCultureIgnoreCase))
            {
                // The first block is a panel along the z = 0 side, the next two are the side
                // panels at x = Width and x = 0, and the last is the cabinet floor, the only one
                // given top and base faces.
                GetBlock(ref bv, ref tv, 0, 0, PLHeight, mU.Width, CABTH, top - PLHeight);
                AddObjectPlain(bv, tv, false, false, ColorIndex:colType.colBASE);
                GetBlock(ref bv, ref tv, mU.Width - CABTH, 0, PLHeight, CABTH, mU.Depth, top - PLHeight);
                AddObjectPlain(bv, tv, false, false, ColorIndex:colType.colBASE);
                GetBlock(ref bv, ref tv, 0, 0, PLHeight, CABTH, mU.Depth, top - PLHeight);
                AddObjectPlain(bv, tv, false, false, ColorIndex:colType.colBASE);
                GetBlock(ref bv, ref tv, 0, 0, PLHeight, mU.Width, mU.Depth, CABTH);
                AddObjectPlain(bv, tv, true, true, ColorIndex:colType.colBASE);
                AddFascias(top - 150, top);
            }
            else
            {
                AddCarcass(PLHeight, top);
                AddFascias(PLHeight, top);
            }
            // add basin
            tv = new Point3D[1];
            // Basin centre at mid-width and centreY + 85 along z, transformed to room coordinates
            // because the sub-model is placed in room space.
            tv[0].X = centreX;
            tv[0].Z = centreY + 85;

            modFunctions.Transform3D(ref tv, X, Y, unitOrientation, centreX, centreY);

            CModel model = new CModel();
            // Basin footprint is the full width by Depth - 30, 250 tall, sitting on the cut height
            // computed above.
            model.CreateAsSubModel("\\Belfast", mU.Width, (short)(mU.Depth - 100 + 70), 250, tv[0].X, tv[0].Z, (short)(mDatum + mU.Height - 250), unitOrientation, -1, "", "");
            // Add tap model
            tv[0].X = mU.Width / 2f;
            // The tap stands at mid-width, 50 in along z, on the worktop surface level (unit top
            // plus surfHeight).
            tv[0].Z = 50;
            modFunctions.Transform3D(ref tv, X, Y, unitOrientation, centreX, centreY);
            model = new CModel();
            model.CreateAsSubModel("\\TapB", 100, 100, 100, tv[0].X, tv[0].Z, (short)(mDatum + mU.Height + modMain.Room.surfHeight), unitOrientation, -1, "", "");

        }

        #endregion
        #region Method AddBed

        /// <summary>
        /// Divans are one solid block; other beds get four 100-square legs SPLAY tall, a headboard
        /// panel 25 deep, a base frame and a mattress block built on the frame's footprint.
        /// </summary>
        private void AddBed()
        {
            Point3D[] bv, tv;
            // This FRAME hides the class constant inside this method: the mattress starts 300
            // above the datum, not 50.
            const int FRAME = 300;

            bv = new Point3D[1];
            tv = new Point3D[1];

            if (Code.Equals("DIVAN", StringComparison.CurrentCultureIgnoreCase))
            {
                GetBlock(ref bv, ref tv, 0, 0, mDatum, mU.Width, mU.Depth, mU.Height);
                AddObject(bv, tv, true);
                return;
            }
            DrawLegs(100, SPLAY);
            // Headboard: full width, 25 deep, starting on the legs and mU.Height + SPLAY tall, so
            // it rises above the mattress.
            GetBlock(ref bv, ref tv, 0, 0, mDatum + SPLAY, mU.Width, 25, mU.Height + SPLAY);
            AddObjectPlain(bv, tv, true, true, ColorIndex:colType.colBASE);
            // Base frame: 150 tall, behind the headboard from z = 25 to Depth, its top face left
            // off because the mattress covers it.
            GetBlock(ref bv, ref tv, 0, 25, mDatum + SPLAY, mU.Width, mU.Depth - 25, 150);
            AddObjectPlain(bv, tv, false, true, ColorIndex:colType.colBASE);
            // Reuses the frame's four corners and only changes heights, so the mattress spans
            // mDatum + 300 to mDatum + Height; the ring has four corners because GetBlock was
            // given no fillet radius.
            for (int i = 0; i <= 3; i++)
            {
                bv[i].Y = mDatum + FRAME;
                tv[i].Y = (short)(mDatum + mU.Height);
            }
            AddObject(bv, tv, false);
        }

        #endregion
        #region Property Code

        /// <summary>
        /// Unit code with surrounding spaces removed; Create3D and most builders compare against
        /// this trimmed value.
        /// </summary>
        public override string Code
        {
            get
            {
                string tString;
                tString = mU.Code.Trim();
                return tString;
            }
        }

        #endregion
        #region Property UserCode

        public override string UserCode
        {
            get
            {
                string tString;
                tString = mU.UserCode.Trim();
                return tString;
            }
        }

        #endregion
        #region Property Description

        public override string Description
        {
            get
            {
                string tString;
                tString = mU.Description.Trim();
                return tString;
            }
        }

        #endregion
        #region Property Top

        /// <summary>
        /// Height of the unit's top. Flag bit 131072 together with room flag 16 pins it to room
        /// height less the cornice height; wall units (flag bit 2) other than chimney hoods sit at
        /// the room's wall-unit level plus datum; anything else is datum plus height, e.g. datum 0
        /// and Height 870 give 870.
        /// </summary>
        public override int Top
        {
            get
            {
                if ((mU.Flags & 131072) > 0 && (modMain.Room.Flags & 16) > 0)
                {
                    return (int)Math.Round(modMain.Room.Height) - modMain.Room.CornHeight;
                }
                else if ((mU.Flags & 2) > 0 && !mU.ChimneyHood())
                {
                    return modMain.Room.wUnitDFL + mDatum;
                }
                else
                {
                    return (short)(mDatum + mU.Height);
                }
            }
        }

        #endregion
        #region Property Bottom

        /// <summary>
        /// Read as this[fCarcass] and exposed as Bottom. Base units (flag bit 1) start at the
        /// datum, raised by the plinth height only when the carcass bottom is asked for and the
        /// unit stands on legs. Other units measure down from Top: the carcass bottom is Top -
        /// Height, and the overall bottom drops a further plinth height when a plinth is shown.
        /// Example: Top 2100, Height 700 and lRailHeight 50 give 1400 for the carcass and 1350
        /// overall.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Bottom")]
        public int this[bool fCarcass = false]
        {
            get
            {
                int bottom;
                if ((mU.Flags & 1) > 0)
                {
                    bottom = mDatum;
                    if (fCarcass & mU.LegOption())
                    {
                        bottom += PlinthHeight();
                    }
                }
                else
                {

                    if ((fCarcass | !mU.ShowPlinth()))
                    {
                        bottom = Top - mU.Height;
                    }
                    else
                    {
                        bottom = Top - mU.Height - PlinthHeight();
                    }
                    // Flag bit 16 overrides both answers with the room's sDFL plus surfHeight,
                    // whatever fCarcass is.
                    if ((mU.Flags & 16) > 0)
                    {
                        bottom = modMain.Room.sDFL + modMain.Room.surfHeight;
                    }
                }
                return bottom;
            }
        }

        #endregion
        #region Property U

        /// <summary>
        /// Returns the stored record; Change and HandItem are the places that replace it.
        /// </summary>
        internal override TUnit U
        {
            get
            {
                TUnit t = mU;
                return t;
            }
        }

        #endregion
        #region Property Datum

        public override short Datum
        {
            get
            {
                return mDatum;

            }
            set
            {
                // Any change to the datum marks the design dirty so it is saved.
                mDatum = value;
                modMain.Def.Dirty = true;
            }
        }

        #endregion
        #region Property FlipHinge

        /// <summary>
        /// The listed codes start as true. Then an L-shaped code forces true; otherwise a unit with
        /// exactly one hinge takes true only when flag bit 8 is clear, which can overturn a listed
        /// code. The tallUnit plan file forces true last. HandItem uses the result to decide
        /// whether to swap the hinge after a mirror or flip.
        /// </summary>
        public override bool FlipHinge
        {
            get
            {
                bool b = default(bool);
                switch (Code)
                {
                    case "600 F":
                    case "600 F/F":
                    case "700 F/F":
                    case "RF1V":
                        b = true;
                        break;
                }

                if (LShapedUnit) b = true;

                else if (noOfHinges == 1) b = ((mU.Flags & 8) == 0);

                if (mU.File1.Trim().Equals("\\tallUnit", StringComparison.CurrentCultureIgnoreCase)) b = true;

                return b;
            }
        }

        #endregion
        #region Property CanLight

        /// <summary>
        /// Codes starting with MIRRORF can always take a light; flag bits 16 or 64 rule a light
        /// out; anything else can only if it is a wall unit.
        /// </summary>
        public override bool CanLight
        {
            get
            {
                if (this.Code.StartsWith("MIRRORF")) return true;
                if ((mU.Flags & 16) > 0 | (mU.Flags & 64) > 0) return false;
                return WallUnit;
            }
        }

        /// <summary>
        /// Room-space centre: offset plus half the width. Models and the extra centre leg are
        /// placed here.
        /// </summary>
        public override float CentreUnitX
        {
            get
            {
                float s;
                s = centreX + X;
                return s;
            }
        }

        public override float CentreUnitY
        {
            get
            {
                float s;
                s = centreY + Y;
                return s;
            }
        }

        public override bool SquareCorner
        {
            get { return mU.SquareCorner(); }
        }

        #endregion
        #region Property Angle

        public override double Angle
        {
            get
            {
                double a;
                a = unitOrientation;
                return a;
            }
        }

        #endregion
        #region Property Selected

        public override bool Selected
        {
            get
            {
                bool s;
                s = mSelected;
                return s;
            }
            set
            {
                mSelected = value;
            }
        }

        #endregion
        #region Property BaseUnit

        /// <summary>
        /// Flag bit 1 marks base units and bit 2 wall units; Top, Bottom, PlinthHeight and
        /// AddPlinth branch on the same bits.
        /// </summary>
        public override bool BaseUnit
        {
            get { return ((mU.Flags & 1) > 0); }
        }

        #endregion
        #region Property WallUnit

        public override bool WallUnit
        {
            get { return ((mU.Flags & 2) > 0); }
        }

        #endregion
        #region Property Costed

        public override bool Costed
        {
            get { return mU.CostedItem(); }
        }

        #endregion
        #region Property Scheduled

        /// <summary>
        /// Room items are not scheduled, so Scheduled and RoomItem are always opposite.
        /// </summary>
        public override bool Scheduled
        {
            get { return !mU.RoomItem(); }
        }

        #endregion
        #region Property RoomItem

        public override bool RoomItem
        {
            get { return mU.RoomItem(); }
        }

        #endregion
        #region Property ChimneyHood

        public override bool ChimneyHood
        {
            get { return mU.ChimneyHood(); }
        }

        #endregion
        #region Property Flags

        public override int Flags
        {
            get
            {
                int i;
                i = mU.Flags;
                return i;
            }
        }

        #endregion
        #region Property Price

        /// <summary>
        /// Reads and writes the price held in the stored record mU.
        /// </summary>
        public override float Price
        {
            get
            {
                float p;
                p = mU.Price;
                return p;
            }
            set
            {
                mU.Price = value;
            }
        }

        #endregion
        #region Property OldPrice

        public override float OldPrice
        {
            get
            {
                float p;
                p = mOldPrice;
                return p;
            }
            set
            {
                mOldPrice = value;
            }
        }

        #endregion
        #region Property Width

        public override short Width
        {
            get
            {
                short w;
                w = mU.Width;
                return w;
            }
        }

        #endregion
        #region Property Depth

        public override short Depth
        {
            get
            {
                short d;
                d = mU.Depth;
                return d;
            }
        }

        #endregion
        #region Property Height

        public override short Height
        {
            get
            {
                short h;
                h = mU.Height;
                return h;
            }
        }

        #endregion
        #region Property Worktop

        public override bool Worktop
        {
            set
            {
                // Setting or clearing the bit marks the design dirty; the getter only tests the
                // bit.
                if (value) mOptionFlags |= ofWORKTOP; else mOptionFlags &= ~ofWORKTOP;
                modMain.Def.Dirty = true;
            }
            get { return (mOptionFlags & ofWORKTOP) > 0; }
        }

        #endregion
        #region Property HandDoor

        /// <summary>
        /// True when ofHAND is set; passed to BuildFacia for handed doors and used by AddAppliance
        /// to choose the handed model name.
        /// </summary>
        protected bool HandDoor
        {
            get
            {
                bool r;
                r = ((mOptionFlags & ofHAND) > 0);
                return r;
            }
        }
        #endregion
        #region Property LShapedUnit

        /// <summary>
        /// Codes ending in " LH" or " RH", with the leading space, count as L-shaped; FlipHinge
        /// always flips them.
        /// </summary>
        protected bool LShapedUnit
        {
            get
            {
                var b = Code.EndsWith(" LH") | Code.EndsWith(" RH");
                return b;
            }
        }

        #endregion
        #region Property DownLight

        public override bool DownLight
        {
            set
            {
                // Same bit handling as Worktop, for ofLIGHT.
                if (value) mOptionFlags |= ofLIGHT; else mOptionFlags &= ~ofLIGHT;
                modMain.Def.Dirty = true;
            }
            get { return (mOptionFlags & ofLIGHT) > 0; }
        }

        #endregion
        #region Property SnapToWorktopLevel

        /// <summary>
        /// The code 500 MW never snaps to worktop level; any other unit does when flag bit 256 is
        /// set.
        /// </summary>
        public override bool SnapToWorktopLevel
        {
            get
            {
                if (Code.Equals("500 MW", StringComparison.CurrentCultureIgnoreCase)) return false;
                return ((mU.Flags & 256) > 0);
            }
        }
        #endregion
        #region Method SwapHinge

        /// <summary>
        /// Toggles ofHAND. Draw then shows the second hinge's swing when there are two, and the
        /// fascia builders receive the new handing on the next 3D rebuild.
        /// </summary>
        public override void SwapHinge()
        {
            if ((mOptionFlags & ofHAND) > 0) mOptionFlags &= ~ofHAND; else mOptionFlags |= ofHAND;
            modMain.Def.Dirty = true;
        }

        #endregion
        #region Method OnEdge

        /// <summary>
        /// Tests the point (X,Y) against each edge of the carcass or plan outline, closing the last
        /// corner back to the first. At the first edge closer than the snap tolerance for which
        /// PtToLine also reports d2, X and Y are moved onto the returned foot point and L1, L2
        /// receive the edge ends. Curved runs do not take part, since getPoints keeps only corner
        /// entries.
        /// </summary>
        internal override bool OnEdge(ref float X, ref float Y, ref PointF L1, ref PointF L2)
        {
            int i;
            PointF pt1, pt2, dum = default(PointF);
            PointF[] pointArray;
            bool d2 = default(bool), onEdge = default(bool);
            if (modMain.Def.AlignCarcass)
            {
                pointArray = getPoints(carcassPoints, 0, 0, -1);
            }
            else
            {
                pointArray = getPoints(polyPoints, 0, 0, -1);
            }
            for (i = 0; i <= pointArray.GetUpperBound(0); i++)
            {
                pt1 = pointArray[i];
                if (i == pointArray.GetUpperBound(0))
                {
                    pt2 = pointArray[0];
                }
                else
                {
                    pt2 = pointArray[i + 1];
                }
                if (modFunctions.PtToLine(X, Y, pt1, pt2, ref dum, ref d2) < modMain.SnapMan.Tolerance && d2)
                {
                    onEdge = true;
                    X = dum.X;
                    Y = dum.Y;
                    L1 = pt1;
                    L2 = pt2;
                    break;
                }
            }
            return onEdge;
        }

        #endregion
        #region Method GetSnapPoints

        /// <summary>
        /// Offers only corner entries as snap points; control points of curves are left out because
        /// FlattenPoints is called without includeBezier.
        /// </summary>
        public override void GetSnapPoints()
        {
            if (modMain.Def.AlignCarcass)
            {
                AddSnapPoints(FlattenPoints(carcassPoints));
            }
            else
            {
                AddSnapPoints(FlattenPoints(polyPoints));
            }
        }

        #endregion
        #region Method GetWorktopSnapPoints

        public override void GetWorktopSnapPoints()
        {
            // Worktop and cornice corners are offered with priority when the unit has a corner
            // post.
            AddSnapPoints(FlattenPoints(worktopPoints), mU.CornerPost());
        }

        #endregion
        #region Method GetCorniceSnapPoints

        public override void GetCorniceSnapPoints()
        {
            AddSnapPoints(FlattenPoints(cornicePoints), mU.CornerPost());
        }

        #endregion
        #region Method BoundingBox

        /// <summary>
        /// Box around the worktop outline when the unit has one, else around the flattened plan
        /// outline. While a corner post is being dragged its reference point is appended so the box
        /// also covers it.
        /// </summary>
        public override RectangleF BoundingBox()
        {
            var p = Worktop ? GetBorderPoints(worktopPoints) : GetBorderPoints(polyPoints);
            if (ShowRefPoint())
            {
                // Grows the array by one element, keeping the existing points, and writes the
                // reference point in room coordinates into the new last slot.
                p = (PointF[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(p, new PointF[p.GetUpperBound(0) + 2]);
                p[p.GetUpperBound(0)].X = cPoints[0].X + X;
                p[p.GetUpperBound(0)].Y = cPoints[0].Y + Y;
            }
            return modFunctions.BoundingRectangle(p);
        }

        #endregion
        #region Method RotatePoint

        /// <summary>
        /// Turns point about the origin by angle degrees with the usual rotation matrix; 90 degrees
        /// maps (1,0) to (0,1).
        /// </summary>
        private PointF RotatePoint(PointF point, float angle)
        {
            var p = new PointF(point.X, point.Y);
            double radians = angle * Math.PI / 180;
            p.X = (float)(point.X * Math.Cos(radians) - point.Y * Math.Sin(radians));
            p.Y = (float)(point.Y * Math.Cos(radians) + point.X * Math.Sin(radians));
            return p;
        }

        #endregion
        #region Method getPoints

        /// <summary>
        /// Outline for plan drawing as runs of points. The worktop outline is used only when the
        /// unit has a worktop, the room shows worktops, the code is not 600 BS and nothing is being
        /// printed; otherwise the plan outline. Subclasses may override this.
        /// </summary>
        protected virtual PointF[][] getPoints()
        {
            bool showWorktop = Worktop & modMain.Room.ShowWorktops & !this.Code.Equals("600 BS",StringComparison.CurrentCultureIgnoreCase) & !modMain.Printing;
            if (showWorktop)
            {
                return GetBeizerPoints(worktopPoints);
            }
            else
            {
                return GetBeizerPoints(polyPoints);
            }          
        }
        #endregion

        #region Method create_dimensions

        /// <summary>
        /// Adds one ObjectDimensions under category with one Dimension per outline run, taken from
        /// the run's first point, so a curved run contributes only its first control point.
        /// </summary>
        private void create_dimensions(PointF[][] P, ref DrawingDimensions drawingDimensions, string category)
        {
            ObjectDimensions newObjectDimension = new ObjectDimensions();
            newObjectDimension.category = category;
            for (int j = 0; j < P.Length; j++)
            {
                Dimension newDimension = new Dimension();
                newDimension.horizontalDimension = P[j][0].X;
                newDimension.verticalDimension = P[j][0].Y;
                newObjectDimension.addDimension(newDimension);
            }
            drawingDimensions.addObjectDimension(newObjectDimension);
        }

        #endregion
        #region Method DrawWorktopSnapPoints

        /// <summary>
        /// Marks each worktop corner with a blue square three PixelSize units across, centred on
        /// the corner in room coordinates.
        /// </summary>
        public override void DrawWorktopSnapPoints(Graphics g)
        {
            int[] iP;
            float size;
            float x, y;

            iP= FlattenPoints(worktopPoints);
            size = 3 * modMain.Draw2D.PixelSize();
            foreach (int i in iP)
            {
                x = Points[i].X + X - size / 2;
                y = Points[i].Y + Y - size / 2;
                g.FillRectangle(Brushes.Blue, x, y, size, size);
            }

        }

        #endregion
        #region Method DrawCorniceSnapPoints

        /// <summary>
        /// Same as DrawWorktopSnapPoints, for the cornice corners.
        /// </summary>
        public override void DrawCorniceSnapPoints(Graphics g)
        {
            int[] iP;
            float size;
            float x, y;

            iP = FlattenPoints(cornicePoints);
            size = 3 * modMain.Draw2D.PixelSize();
            foreach (int i in iP)
            {
                x = Points[i].X + X - size / 2;
                y = Points[i].Y + Y - size / 2;
                g.FillRectangle(Brushes.Blue, x, y, size, size);
            }

        }

        #endregion
        #region Method AddOpenEnd

        /// <summary>
        /// Open shelving and related units: a plinth with a top, evenly spaced shelves, a panel
        /// along z = 0, side panels unless the code drops one, optional dividers with random
        /// bottles for racks, and extra pieces for the drawer-topped and blind-corner codes. odd
        /// counts the gaps between shelves.
        /// </summary>
        private void AddOpenEnd()
        {
            int i;
            int dividers = 0;
            float dividerSpacing = 0;
            float Xpos = 0;
            float shelfPos;
            bool loopShelf = false;
            float mT = 0;
            Point3D[] bv, tv;
            int bottom;
            int odd;
            bv = new Point3D[1];
            tv = new Point3D[1];

            // Carcass bottom and top; height is what the shelves and panels fill.
            bottom = this[true];
            int top = Top;
            int height = top - bottom;

            AddPlinth(true);

            // Per-code shelf count. 500 HLWR gets two gaps and the tambour and basket codes one;
            // BSC and 500 WBU DL add a drawer box and fascia at the top and then keep only the
            // bottom shelf.
            switch (Code)
            {
                case "500 HLWR":
                    odd = 2;
                    break;
                case "500 TMB":
                case "500 WBU":
                    odd = 1;
                    break;
                case "BSC":
                case "500 WBU DL":
                    // Drawer box over the carcass outline, TopDrawerHeight tall under the top; its
                    // top face is left off when a worktop covers it.
                    GetSliceC(ref bv, ref tv);
                    SetSlice(ref bv, ref tv, top - TopDrawerHeight(), top);
                    AddObjectPlain(bv, tv, !Worktop, true, false, false, colType.colBASE);
                    AddFascias(top - TopDrawerHeight(), top);
                    odd = 0;
                    break;
                case "150 SWR":
                case "300 SWR":
                case "900 OHWR":
                    // Rack codes use about 130 of height per gap, or 120 when the opening is under
                    // 400 tall, and one divider per 130 of width less one. Example: height 720 and
                    // width 300 give 5 gaps, 1 divider and spacing (300 - 22) / 2 = 139.
                    odd = height / 130;
                    if (height < 400) odd = height / 120;
                    dividers = mU.Width / 130 - 1;
                    dividerSpacing = (mU.Width - CABTH) / (dividers + 1f);
                    loopShelf = true;
                    break;
                default:
                    // Default: one gap per 300 of height with at least two, so height 720 gives 2
                    // gaps.
                    odd = height / 300;
                    if (odd < 2) odd = 2;
                    break;
            }

            // Shelf pitch chosen so the last shelf's top reaches bottom + height: height 720 with
            // 2 gaps gives 349, so shelves sit 0, 349 and 698 above bottom. With odd at 0, mT
            // stays 0 and only the bottom shelf is built.
            if (odd > 0) mT = (height - CABTH) / (float)odd;

            // 290 OE codes use the whole carcass outline for shelves; others use a block inset
            // CABTH from each side and from z = 0, reaching the full depth.
            if (Strings.InStr(this.Code, "290 OE", CompareMethod.Text) > 0)
                GetSliceC(ref bv, ref tv);
            else
                GetBlock(ref bv, ref tv, CABTH, CABTH, 0, mU.Width - CABTH2, mU.Depth - CABTH, CABTH);

            // Draws odd + 1 shelves; SetSlice only changes the heights of the same footprint on
            // each pass.
            shelfPos = bottom;
            for (i = 0; i <= odd; i += 1)
            {
                SetSlice(ref bv, ref tv, (int)Math.Round(shelfPos), (int)Math.Round(shelfPos) + CABTH);
                AddObjectPlain(bv, tv, true, true, ColorIndex:colType.colBASE);
                shelfPos += mT;
            }

            // Panel along z = 0: full width for 290 OE codes, otherwise between the side panels.
            if (Strings.InStr(this.Code, "290 OE", CompareMethod.Text) > 0)
                GetBlock(ref bv, ref tv, 0, 0, bottom, mU.Width, CABTH, height);
            else
                GetBlock(ref bv, ref tv, CABTH, 0, bottom, mU.Width - CABTH2, CABTH, height);
            AddObjectPlain(bv, tv, true, true, ColorIndex:colType.colBASE);
            // 290 OE R leaves out the side at x = Width and 290 OE L the side at x = 0.
            if (!Code.Equals("290 OE R", StringComparison.CurrentCultureIgnoreCase))
            {
                GetBlock(ref bv, ref tv, mU.Width - CABTH, 0, bottom, CABTH, mU.Depth, height);
                AddObjectPlain(bv, tv, true, true, ColorIndex:colType.colBASE);

            }
            if (!Code.Equals("290 OE L", StringComparison.CurrentCultureIgnoreCase))
            {
                GetBlock(ref bv, ref tv, 0, 0, bottom, CABTH, mU.Depth, height);
                AddObjectPlain(bv, tv, true, true, ColorIndex:colType.colBASE);
            }
            // Dividers start one spacing from x = 0 and step by dividerSpacing, running between
            // the bottom and top shelves.
            for (i = 0; i <= dividers - 1; i += 1)
            {
                Xpos += dividerSpacing;
                GetBlock(ref bv, ref tv, Xpos, 0, bottom + CABTH, CABTH, mU.Depth, height - CABTH2);
                AddObjectPlain(bv, tv, false, false, ColorIndex:colType.colBASE);
            }
            // One bottle chance per cell, starting mid-way between the side panel and the first
            // divider. VBMath.Rnd returns values in [0,1), so 20 * Rnd > 10 places a bottle in
            // about half the cells, differently on each rebuild.
            if (loopShelf)
            {
                tv = new Point3D[1];
                shelfPos = bottom + CABTH;
                for (int shelf = 0; shelf <= odd - 1; shelf += 1)
                {
                    Xpos = CABTH + (dividerSpacing - CABTH) / 2;
                    for (i = 0; i <= dividers; i += 1)
                    {
                        if (20 * VBMath.Rnd() > 10)
                        {
                            // Bottle placed at the shelf height, DOORTH beyond the Depth face,
                            // then moved into room coordinates for the model.
                            tv[0] = modFunctions.SetPoint(Xpos, shelfPos, mU.Depth + DOORTH);
                            modFunctions.Transform3D(ref tv, X, Y, unitOrientation, centreX, centreY);
                            CModel model = new CModel();
                            model.CreateAsBottle(tv[0].X, tv[0].Z, (short)Math.Round(tv[0].Y), unitOrientation);
                        }
                        Xpos += dividerSpacing;
                    }
                    shelfPos += mT;
                }
            }

            //  Blind corner open ends
            if (Code.Equals("500 HLWR", StringComparison.CurrentCultureIgnoreCase))
            {
                // 500 HLWR gets a face carrying Face1 across the z = Depth side, from just above
                // the bottom shelf up about half the opening.
                GetBlock(ref bv, ref tv, CABTH, 0, bottom + CABTH, mU.Width - CABTH2, mU.Depth, (height - 3 * CABTH) / 2f);
                CreateFace(bv[1], bv[2], tv[2], tv[1], colType.colBASE, (short)4, mU.Face1.Trim());
            }

        }

        #endregion
        #region Method TopDrawerHeight

        /// <summary>
        /// Height of the top drawer: 210 for 500 WBU DL when the door style uses an inset frame,
        /// otherwise the room's top-drawer height rounded to an integer.
        /// </summary>
        private int TopDrawerHeight()
        {
            if (Code.Equals("500 WBU DL", StringComparison.CurrentCultureIgnoreCase) && modMain.cMan.InsetFrame(GetDoorStyleIndex()))
            {
                return 210; //reduce to accomodate picture frame
            }
            else
            {
                return (int)Math.Round(modMain.Room.TopDrawerHeight);
            }
        }

        #endregion
        #region Method AddCanopy

        /// <summary>
        /// Canopy: a central block over the plan outline, then a band that flares forward and
        /// inward by 100 at its front corners, then outer panels from the band to the top.
        /// </summary>
        private void AddCanopy()
        {
            Point3D[] bv, tv;
            int bottom, top;
            bv = new Point3D[1];
            tv = new Point3D[1];

            top = Top;
            bottom = this[false];

            GetSlice(ref bv, ref tv);
            SetSlice(ref bv, ref tv, bottom, top);
            AddObjectPlain(bv, tv, true, true, false, false, colType.colBASE);

            // Use the bottom for the outer panels
            bv[0] = modFunctions.SetPoint(0, bottom, mU.Depth);
            // Band base in unit coordinates along the Depth face: the two full-width corners and
            // two points 100 forward and 100 in.
            bv[1] = modFunctions.SetPoint(100, bottom, mU.Depth + 100);
            bv[2] = modFunctions.SetPoint(mU.Width - 100, bottom, mU.Depth + 100);
            bv[3] = modFunctions.SetPoint(mU.Width, bottom, mU.Depth);

            modFunctions.Transform3D(ref bv, X, Y, unitOrientation, centreX, centreY);

            for (int i = 0; i <= 3; i++)
            {
                // Band top is Height / 5 above bottom at the same x and z, so Height 500 gives a
                // 100-tall band.
                tv[i] = modFunctions.SetPoint(bv[i].X, bottom + (mU.Height / 5f), bv[i].Z);
            }
            AddObjectPlain(bv, tv, false, true, ColorIndex:colType.colBASE);

            // The band's top ring becomes the base of the outer panels.
            for (int i = 0; i <= 3; i++)
            {
                bv[i] = tv[i];
            }

            // Now reset top for outer panel
            tv[0] = modFunctions.SetPoint(100, top, mU.Depth);
            tv[2] = modFunctions.SetPoint(mU.Width - 100, top, mU.Depth);
            tv[1] = tv[0];
            tv[3] = tv[2];

            modFunctions.Transform3D(ref tv, X, Y, unitOrientation, centreX, centreY);

            // Add front face
            CreateFace(bv[1], bv[2], tv[2], tv[1], colType.colBASE, (short)4, mU.Face1.Trim());
            // Add side faces
            CreateFace(bv[0], bv[1], tv[1], tv[0], colType.colBASE, (short)4);
            CreateFace(bv[2], bv[3], tv[3], tv[2], colType.colBASE, (short)4);
        }

        #endregion
        #region Method AddChimney

        /// <summary>
        /// Chimney extract: a FRAME-tall base following the first four plan corners, a taper from
        /// that ring to a 200-square flue at unit height, then the flue up to the room height or to
        /// ExtraDim - 1 when ExtraDim is set. The plan outline needs at least four corner entries.
        /// </summary>
        private void AddChimney()
        {
            int i;
            Point3D[] bv;
            Point3D[] tv;
            int[] P;

            bv = new Point3D[4];
            tv = new Point3D[4];
            // create bottom of chimney points
            P = FlattenPoints(polyPoints);
            for (i = 0; i <= 3; i++)
            {
                // Points are already rotated, so adding X and Y gives room coordinates without
                // another transform.
                tv[i] = modFunctions.SetPoint(X + Points[P[i]].X, mDatum + FRAME, Y + Points[P[i]].Y);
                bv[i] = tv[i];
                bv[i].Y = mDatum;
            }
            // Draw first section wall
            AddObjectPlain(bv, tv, false, true, ColorIndex:colType.colSTEEL);

            // create top of chimney points
            for (i = 0; i <= 3; i++)
            {
                bv[i] = tv[i];
            }
            // 600 ICH centres the flue on the unit; other chimneys put it against the z = 0 side,
            // from 0 to 200 along z.
            if (Code.Equals("600 ICH", StringComparison.CurrentCultureIgnoreCase))
            {
                tv[0] = modFunctions.SetPoint(centreX - 100, (short)(mDatum + mU.Height), centreY - 100);
                tv[1] = modFunctions.SetPoint(centreX - 100, (short)(mDatum + mU.Height), centreY + 100);
                tv[2] = modFunctions.SetPoint(centreX + 100, (short)(mDatum + mU.Height), centreY + 100);
                tv[3] = modFunctions.SetPoint(centreX + 100, (short)(mDatum + mU.Height), centreY - 100);
            }
            else
            {
                tv[0] = modFunctions.SetPoint(centreX - 100, (short)(mDatum + mU.Height), 0);
                tv[1] = modFunctions.SetPoint(centreX - 100, (short)(mDatum + mU.Height), 200);
                tv[2] = modFunctions.SetPoint(centreX + 100, (short)(mDatum + mU.Height), 200);
                tv[3] = modFunctions.SetPoint(centreX + 100, (short)(mDatum + mU.Height), 0);
            }
            // Now to orientated values
            modFunctions.Transform3D(ref tv, X, Y, unitOrientation, centreX, centreY);
            AddObjectPlain(bv, tv, false, false, ColorIndex:colType.colSTEEL);
            for (i = 0; i <= 3; i++)
            {
                bv[i] = tv[i];
                // A zero ExtraDim means the flue runs to the ceiling; any other value is taken as
                // an absolute height.
                if (mU.ExtraDim == 0)
                {
                    tv[i].Y = modMain.Room.Height;
                }
                else
                {
                    tv[i].Y = mU.ExtraDim - 1;
                }
            }
            // The flue is only built when its top lies above its base, so a low ExtraDim or room
            // height leaves it out.
            if (tv[0].Y > bv[0].Y) AddObjectPlain(bv, tv, true, false, ColorIndex:colType.colSTEEL);

        }

        #endregion
        #region Method Create3D

        /// <summary>
        /// Chooses one builder per unit code; unlisted codes go to AddAppliance when flag bit 8 is
        /// set and to AddStandardUnit otherwise. The robe codes SR, DR, 925 DC and DPCH also look
        /// at UserCode to pick their model set.
        /// </summary>
        public override void Create3D()
        {
            switch (Code.Trim())
            {
                case "500 TMB":
                    AddTambour();
                    break;
                case "500 WBU":
                case "500 WBU DL":
                    AddBasketUnit();
                    break;
                case "900 MC":
                    AddMondo();
                    break;
                case "DP":
                case "DPP":
                case "DPW":
                case "TG":
                case "TGP":
                case "TGW":
                case "MIRRORFL":
                case "MIRRORFR":
                    AddDecorPanel();
                    break;
                case "MIRRORFO":
                    AddRoundPanel();
                    break;
                case "ARCH":
                case "ARCHW":
                    AddArch();
                    break;
                case "Post":
                case "WALLP":
                case "PilU":
                case "TILEP":
                case "BRICKP":
                    AddPost();
                    break;
                case "SLOPEC":
                    AddSlope();
                    break;
                case "CSHELF":
                    AddCornerShelf();
                    break;
                case "290 OE R":
                case "290 OE L":
                case "500 DU":
                case "300 OE DU":
                case "500 HLWR":
                case "BSC":
                case "150 SWR":
                case "300 SWR":
                case "900 OHWR":
                    AddOpenEnd();
                    break;
                case "500 TR":
                case "150 TS":
                    AddTraySpace();
                    break;
                case "600 BS":
                    AddBSink();
                    break;
                case "BED":
                case "DIVAN":
                    AddBed();
                    break;
                case "MIRROR":
                case "MIRROR3":
                case "CHEVAL":
                    AddMirror();
                    break;
                case "Stool":
                    AddStool();
                    break;
                case "Table":
                case "TableR":
                    AddTable();
                    break;
                case "DTL":
                case "DTR":
                case "DPDT":
                    AddDressingTable();
                    break;
                case "800 CE":
                    AddCanopy();
                    break;
                case "600 ICH":
                case "600 WCH":
                    AddChimney();
                    break;
                case "BATHTT":
                    AddBathTower();
                    break;
                case "BATHMH":
                    AddBathMidHt();
                    break;
                case "BATHDRM":
                    AddBathDresser();
                    break;
                case "500 BST":
                    AddBasinStand();
                    break;
                case "GRID WR":
                    AddGrid();
                    break;
                case "MantleTB":
                case "Mantle2DTB":
                    AddMantleTB();
                    break;
                case "Mantle2D":
                    AddMantle2D();
                    break;
                case "Mantle":
                    AddMantle();
                    break;
                case "TV":
                    AddTV();
                    break;
                case "Radio":
                    AddRadio();
                    break;
                case "BathMat":
                    AddTexturedObject();
                    break;
                case "PlainObject":
                    Point3D[] bv;
                    Point3D[] tv;
                    bv = new Point3D[1];
                    tv = new Point3D[1];
                    // Plain block of the unit's size, coloured through mColourIndex.
                    GetBlock(ref bv, ref tv, 0, 0, mDatum, mU.Width, mU.Depth, mU.Height);
                    AddObjectPlain(bv, tv, true, true, ColorIndex:mColourIndex);
                    break;
                case "SLDRS":
                    AddHollowUnit("singleRobe", true);
                    break;
                case "SLDRD":
                    AddHollowUnit("doubleRobe", true);
                    break;
                case "SR": //robe single hollow
                    switch (UserCode)
                    {
                        case "500 3DR":
                            AddHollowUnit("singleRobe3Draw", false);
                            break;
                        case "500 4DR":
                            AddHollowUnit("singleRobe4Draw", false);
                            break;
                        default:
                            AddHollowUnit("singleRobe", false);
                            break;
                    }
                    break;
                case "DR": //robe Dble hollow
                    switch (UserCode)
                    {
                        case "1000 3DR":
                            AddHollowUnit("doubleRobe3Draw", false);
                            break;
                        case "1000 4DR":
                            AddHollowUnit("doubleRobe4Draw", false);
                            break;
                        default:
                            AddHollowUnit("doubleRobe", false);
                            break;
                    }
                    break;
                case "CNRL"://3DR Corner left hollow
                    AddHollowCRL("CRL", false);
                    break;
                case "CNRR"://3DR Corner right hollow
                    AddHollowCRL("CRL", true);
                    break;
                case "TR"://robe triple hollow
                    AddHollowUnit("tripleRobe");
                    break;
                case "925 DC":
                    switch (UserCode)
                    {
                        case "940 DCR":
                            AddHollowDCR("emptyLCRCore");
                            break;
                        default:
                            AddStandardUnit();
                            break;
                    }
                    break;
                case "925 C HL":
                    AddHollowLCR("emptyLCRCore");
                    break;
                case "DPCH":
                    switch (UserCode)
                    {
                        case "400 AER":
                            AddHollowAER("AER");
                            break;
                        default:
                            AddStandardUnit();
                            break;
                    }
                    break;
                default:
                    if ((mU.Flags & 8) > 0)
                    {
                        AddAppliance();
                    }
                    else
                    {
                        AddStandardUnit();
                    }
                    break;
            }
            // Extras are added after the body in this order: a filler to the ceiling, an extractor
            // for 600 E, the worktop slab, the midway band for flag bit 32, and an inset frame
            // when the door style needs one.
            if (Filler()) AddFiller();
            if (Code.Equals("600 E", StringComparison.CurrentCultureIgnoreCase)) AddExtractor();
            if (Worktop) AddWorktop();
            if ((mU.Flags & 32) > 0) AddMidway();
            if (modMain.cMan.InsetFrame(GetDoorStyleIndex())) AddFrame();
        }
        #endregion
        #region Method AddHollowCRL
        /// <summary>
        /// Corner robe built from sub-models: a doubleRobe body, a CRLPanel across Width - ExtraDim
        /// (moved by ExtraDim when right is set), and interior fillings unless a front was drawn,
        /// ExtraDim3 is -1 or a slope or wall cuts the carcass. Models are placed from the first
        /// carcass border point with local offsets.
        /// </summary>
        private void AddHollowCRL(string modelFilename, bool right, bool renderSeperators = false)
        {
            float carcassHeight;
            // Room flag 16 makes the carcass reach the room height less 30; otherwise the unit
            // height is used.
            if ((modMain.Room.Flags & 16) > 0)
            {
                carcassHeight = modMain.Room.Height - 30;
            }
            else
            {
                carcassHeight = mU.Height;
            }

            int carcassBase = this[true];
            int top = this.Top;
            AddPlinth(mU.CornerPost());
            // Removes the part below the carcass bottom beyond 100, then adds h2. Height 2200
            // gives h2 = -105.6 + 105.6 = 0, so with carcassBase 150 the carcass height becomes
            // 2150.
            carcassHeight -= carcassBase - 100f;

            double h2 = -105.6 + 0.048 * mU.Height; // add transistion to relate to teleporter in seperators.mdl
            carcassHeight += (float)h2;

            TFinish finish = GetFinish(colType.colBASE);
            bool fasciasDrawn = false;

            // True when the fascia builder drew a front; ExtraDim3 = -1 also counts, and failing
            // both, a slope or wall cutting the carcass does.
            fasciasDrawn = AddFascias(carcassBase, top, modMain.Def.Reflections, true, renderSeperators);
            if (fasciasDrawn == false)
            {
                fasciasDrawn = (mU.ExtraDim3 == -1);
            }

            Point3D[] bv;
            Point3D[] tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            // Carcass rings for the intersection test; ceilingIntersect may replace these arrays
            // with a clipped outline.
            GetSliceC(ref bv, ref tv);
            SetSlice(ref bv, ref tv, carcassBase, top);

            if (fasciasDrawn == false)
            {
                fasciasDrawn = ceilingIntersect(ref bv, ref tv);
            }

            CModel model = new CModel();
            Vec2 XY;
            XY = carcassCentroid();
            PointF[] p = GetBorderPoints(carcassPoints);
            float modelX;
            float modelY;
            float modelZ;
            modelX = mU.Width / 2f;
            modelY = 0;
            modelZ = mU.Depth / 2f;

            model.CreateAsSubModel("\\OBJ\\doubleRobe", (short)(mU.Width), (short)(mU.Depth), (short)Math.Round(carcassHeight), p[0].X, p[0].Y, (short)carcassBase, (double)this.unitOrientation, finish.Colour, finish.Texture, "robe", 0, modelX, modelY, modelZ);

            // add frame
            CModel model2 = new CModel();
            //x and z are flipped for some reason(Z is depth not Y)
            modelX = (short)(mU.Width - mU.ExtraDim) / 2f;
            // Panel width is Width - ExtraDim; right-hand corners shift its centre by ExtraDim.
            // Example: Width 1000 and ExtraDim 400 put it at 300, or 700 for right.
            if (right)
            {
                modelX += mU.ExtraDim;
            }
            modelY = 0;
            modelZ = mU.Depth - 10;
            model2.CreateAsSubModel("\\OBJ\\CRLPanel", (short)(mU.Width - mU.ExtraDim), (short)(DOORTH), (short)Math.Round((double)carcassHeight), p[0].X, p[0].Y, (short)carcassBase, (double)this.unitOrientation, finish.Colour, finish.Texture, "robe", 0, modelX, modelY, modelZ);
           
            // add fillings
            if (!fasciasDrawn)
            {
                var x = 0;
                var y = 0;
                var z = 0;
                string t = "\\OBJ\\"+modelFilename;
                CModel.ReadSizeDims(ref t, ref x, ref z, ref y);// model size is y and it is the z axis ref.
                // Filling count: area is Width scaled by 100 over the model's x size, and each
                // filling covers 250 of it. Example: x 100 and Width 1000 give area 1000, 4
                // fillings 250 wide, centred at -375, -125, 125 and 375 from the middle.
                float area = (float)(100 / (float)(x) * mU.Width);
                int number = (int)(Math.Ceiling((double)(area / 250)));
                float multiplier = (float)((float)mU.Width / (float)(number));
                for (int i = 0; i < number; i++)
                {
                    Vec2 unitVec = new Vec2(1f, 0f);
                    unitVec.rotate((float)(unitOrientation * Math.PI / 180f));

                    // Offset of filling i from the unit's middle along its width.
                    float length = (float)(((multiplier / 2f) + (i * multiplier)) - mU.Width / 2f);

                    Vec2 modelPos = new Vec2(0f, 0f);
                    modelPos = unitVec * length;
                    modelPos = modelPos + XY;

                    CModel model3 = new CModel();
                    int subtractHeight = 0;
                    // A positive ExtraDim2 shortens each filling by 400.
                    if (mU.ExtraDim2 > 0)
                    {
                        subtractHeight = subtractHeight + 400;
                    }
                    //x and z are flipped for some reason(Z is depth not Y)
                    
                    modelX = mU.Width / 2f - (length);
                    modelY = 0;
                    modelZ = mU.Depth / 2f;
                    // The interior model name ends with ExtraDim3, so each ExtraDim3 value selects
                    // a different interior.
                    model3.CreateAsSubModel("\\OBJ\\doubleRobeInterior" + mU.ExtraDim3, (short)Math.Round(multiplier), (short)(mU.Depth), (short)Math.Round((double)carcassHeight - subtractHeight), p[0].X, p[0].Y, (short)carcassBase, (double)this.unitOrientation, finish.Colour, finish.Texture, "robe", 0, modelX, modelY, modelZ);
                    
                }
            }
            // Plan files named \baseCorner also get a corner post.
            if (Strings.Trim(mU.File1).Equals("\\baseCorner", StringComparison.CurrentCultureIgnoreCase))
            {
                AddCornerPost();
            }
            return;
        }
        #endregion
        #region Method AddHollowAER
        /// <summary>
        /// Robe with two depths: the smaller of Depth and ExtraDim is the back section, the larger
        /// is the full depth, and the front model fills the difference. Fillings use
        /// singleRobeInterior2 sized to the back depth.
        /// </summary>
        private void AddHollowAER(string modelFilename, bool renderSeperators = false)
        {
            float carcassHeight;
            if ((modMain.Room.Flags & 16) > 0)
            {
                carcassHeight = modMain.Room.Height - 30;
            }
            else
            {
                carcassHeight = mU.Height;
            }

            int carcassBase = this[true];
            int top = this.Top;
            AddPlinth(mU.CornerPost());
            carcassHeight -= carcassBase - 100f;

            double h2 = -105.6 + 0.048 * mU.Height; // add transistion to relate to teleporter in seperators.mdl
            carcassHeight += (float)h2;

            TFinish finish = GetFinish(colType.colBASE);
            bool fasciasDrawn = false;

            fasciasDrawn = AddFascias(carcassBase, top, modMain.Def.Reflections, true, renderSeperators);
            if (fasciasDrawn == false)
            {
                fasciasDrawn = (mU.ExtraDim3 == -1);
            }

            Point3D[] bv;
            Point3D[] tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            GetSliceC(ref bv, ref tv);
            SetSlice(ref bv, ref tv, carcassBase, top);

            if (fasciasDrawn == false)
            {
                fasciasDrawn = ceilingIntersect(ref bv, ref tv);
            }

            CModel model = new CModel();
            Vec2 XY;
            XY = carcassCentroid();
            PointF[] p = GetBorderPoints(carcassPoints);
            float modelX;
            float modelY;
            float modelZ;
            float backWallDepth;
            float diagonalDepth;
            string FrontName;
            // Example: Depth 600 and ExtraDim 350 give a back 350 deep centred at z 175 and an
            // AERFront piece 250 deep centred at 475. When Depth is not the larger, AERFront2 is
            // used with the roles swapped.
            if (mU.Depth > mU.ExtraDim)
            {
                backWallDepth = mU.ExtraDim;
                diagonalDepth = mU.Depth;
                FrontName = "AERFront";
            }
            else
            {
                backWallDepth = mU.Depth;
                diagonalDepth = mU.ExtraDim;
                FrontName = "AERFront2";
            }


            modelX = mU.Width / 2f;
            modelY = 0;
            modelZ = backWallDepth / 2;
            //if one of the depths is smaller, front has to be next.
            model.CreateAsSubModel("\\OBJ\\" + "AERBack", (short)(mU.Width), (short)Math.Round(backWallDepth), (short)Math.Round((double)carcassHeight), p[0].X, p[0].Y, (short)carcassBase, (double)this.unitOrientation, finish.Colour, finish.Texture, "robe", 0, modelX, modelY, modelZ);
            //x and z are flipped for some reason(Z is depth not Y)
            CModel model2 = new CModel();
          
            modelX = mU.Width / 2f;
            modelY = 0;
            modelZ = ((diagonalDepth - backWallDepth) / 2)+ backWallDepth;
            
            model2.CreateAsSubModel("\\OBJ\\" + FrontName, (short)(mU.Width), (short)Math.Round(diagonalDepth - backWallDepth), (short)Math.Round((double)carcassHeight), p[0].X, p[0].Y, (short)carcassBase, (double)this.unitOrientation, finish.Colour, finish.Texture, "robe", 0, modelX, modelY, modelZ);
          
            // add fillings
            if (!fasciasDrawn)
            {
                var x = 0;
                var y = 0;
                var z = 0;
                string t = "\\OBJ\\" + modelFilename;
                CModel.ReadSizeDims(ref t, ref x, ref z, ref y);// model size is y and it is the z axis ref.
                float area = (float)(100 / (float)(x) * mU.Width);
                int number = (int)(Math.Ceiling((double)(area / 250)));
                float multiplier = (float)((float)mU.Width / (float)(number));
                for (int i = 0; i < number; i++)
                {
                    Vec2 unitVec = new Vec2(1f, 0f);
                    unitVec.rotate((float)(unitOrientation * Math.PI / 180f));

                    float length = (float)(((multiplier / 2f) + (i * multiplier)) - mU.Width / 2f);

                    Vec2 modelPos = new Vec2(0f, 0f);
                    modelPos = unitVec * length;
                    modelPos = modelPos + XY;

                    CModel model3 = new CModel();
                    int subtractHeight = 0;
                    if (mU.ExtraDim2 > 0)
                    {
                        subtractHeight = subtractHeight + 400;
                    }
                    //x and z are flipped for some reason(Z is depth not Y)
                    
                    modelX = mU.Width / 2f + (length);
                    modelY = 0;
                    modelZ = backWallDepth/2;
                    model3.CreateAsSubModel("\\OBJ\\singleRobeInterior2", (short)Math.Round(multiplier), (short)Math.Round(backWallDepth), (short)Math.Round((double)carcassHeight - subtractHeight), p[0].X, p[0].Y, (short)carcassBase, (double)this.unitOrientation, finish.Colour, finish.Texture, "robe", 0, modelX, modelY, modelZ);
                }
            }
            if (Strings.Trim(mU.File1).Equals("\\baseCorner", StringComparison.CurrentCultureIgnoreCase))
            {
                AddCornerPost();
            }
            return;
        }
        #endregion
        #region Method AddHollowDCR
        /// <summary>
        /// Corner robe from four sub-models on a grid: a Depth-square corner at the origin, Side1
        /// along x for the remaining width, Side2 along z out to ExtraDim, and Side3 filling the
        /// remaining rectangle.
        /// </summary>
        private void AddHollowDCR(string modelFilename, bool renderSeperators = false)
        {
            float carcassHeight;
            if ((modMain.Room.Flags & 16) > 0)
            {
                carcassHeight = modMain.Room.Height - 30;
            }
            else
            {
                carcassHeight = mU.Height;
            }

            int carcassBase = this[true];
            int top = this.Top;
            AddPlinth(mU.CornerPost());
            carcassHeight -= carcassBase - 100f;

            double h2 = -105.6 + 0.048 * mU.Height; // add transistion to relate to teleporter in seperators.mdl
            carcassHeight += (float)h2;

            TFinish finish = GetFinish(colType.colBASE);
            bool fasciasDrawn = false;

            fasciasDrawn = AddFascias(carcassBase, top, modMain.Def.Reflections, true, renderSeperators);
            if (fasciasDrawn == false)
            {
                fasciasDrawn = (mU.ExtraDim3 == -1);
            }

            Point3D[] bv;
            Point3D[] tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            GetSliceC(ref bv, ref tv);
            SetSlice(ref bv, ref tv, carcassBase, top);

            if (fasciasDrawn == false)
            {
                fasciasDrawn = ceilingIntersect(ref bv, ref tv);
            }

            CModel model = new CModel();
            Vec2 XY;
            XY = carcassCentroid();
            PointF[] p = GetBorderPoints(carcassPoints);
            float modelX;
            float modelY;
            float modelZ;
            modelX = mU.Depth / 2f;
            modelY = 0;
            modelZ = mU.Depth / 2f;

            model.CreateAsSubModel("\\OBJ\\" + modelFilename, (short)(mU.Depth), (short)(mU.Depth), (short)Math.Round(carcassHeight), p[0].X, p[0].Y, (short)carcassBase, (double)this.unitOrientation, finish.Colour, finish.Texture, "robe", 0, modelX, modelY, modelZ);
            //x and z are flipped for some reason(Z is depth not Y)
            CModel model2 = new CModel();
            // Example: Width 1000, Depth 500 and ExtraDim 900 give Side1 500 wide centred at x
            // 750, Side2 400 deep centred at z 700, and Side3 500 by 400 centred at (750, 700).
            modelX = (short)(mU.Width - mU.Depth) / 2f + mU.Depth;//equal to width
            modelY = 0;
            modelZ = mU.Depth / 2f;
            model2.CreateAsSubModel("\\OBJ\\" + modelFilename + "Side1", (short)(mU.Width - mU.Depth), (short)(mU.Depth), (short)Math.Round((double)carcassHeight), p[0].X, p[0].Y, (short)carcassBase, (double)this.unitOrientation, finish.Colour, finish.Texture, "robe", 0, modelX, modelY, modelZ);

            CModel model3 = new CModel();
            modelX = mU.Depth / 2f;
            modelY = 0;
            modelZ = (short)(mU.ExtraDim - mU.Depth) / 2f + mU.Depth;//equal to depth
            model3.CreateAsSubModel("\\OBJ\\" + modelFilename + "Side2", (short)(mU.Depth), (short)(mU.ExtraDim - mU.Depth), (short)Math.Round((double)carcassHeight), p[0].X, p[0].Y, (short)carcassBase, (double)this.unitOrientation, finish.Colour, finish.Texture, "robe", 0, modelX, modelY, modelZ);

            CModel model4 = new CModel();
            modelX = (short)(mU.Width - mU.Depth) / 2f + mU.Depth; 
            modelY = 0;
            modelZ = (short)(mU.ExtraDim - mU.Depth) / 2f + mU.Depth;
            model4.CreateAsSubModel("\\OBJ\\" + modelFilename + "Side3", (short)(mU.Width - mU.Depth), (short)(mU.ExtraDim - mU.Depth), (short)Math.Round((double)carcassHeight), p[0].X, p[0].Y, (short)carcassBase, (double)this.unitOrientation, finish.Colour, finish.Texture, "robe", 0, modelX, modelY, modelZ);

            // add fillings
            if (!fasciasDrawn)
            {
                var x = 0;
                var y = 0;
                var z = 0;
                string t = "\\OBJ\\"+modelFilename;
                CModel.ReadSizeDims(ref t, ref x, ref z, ref y);// model size is y and it is the z axis ref.
                float area = (float)(100 / (float)(x) * mU.Width);
                int number = (int)(Math.Ceiling((double)(area / 250)));
                float multiplier = (float)((float)mU.Width / (float)(number));
                for (int i = 0; i < number; i++)
                {
                    Vec2 unitVec = new Vec2(1f, 0f);
                    unitVec.rotate((float)(unitOrientation * Math.PI / 180f));

                    float length = (float)(((multiplier / 2f) + (i * multiplier)) - mU.Width / 2f);

                    Vec2 modelPos = new Vec2(0f, 0f);
                    modelPos = unitVec * length;
                    modelPos = modelPos + XY;

                    CModel model5 = new CModel();
                    int subtractHeight = 0;
                    if (mU.ExtraDim2 > 0)
                    {
                        subtractHeight = subtractHeight + 400;
                    }
                    //x and z are flipped for some reason(Z is depth not Y)
                   
                    modelX = mU.Width / 2f + (length);
                    modelY = -1;//to stop z-fighting
                    modelZ = mU.Depth / 2f;
                    model5.CreateAsSubModel("\\OBJ\\doubleRobeInterior2", (short)Math.Round(multiplier), (short)(mU.Depth), (short)Math.Round((double)carcassHeight - subtractHeight), p[0].X, p[0].Y, (short)carcassBase, (double)this.unitOrientation, finish.Colour, finish.Texture, "robe", 0, modelX, modelY, modelZ);
                }
            }
            if (Strings.Trim(mU.File1).Equals("\\baseCorner", StringComparison.CurrentCultureIgnoreCase))
            {
                AddCornerPost();
            }
            return;
        }
        #endregion
        #region Method AddHollowLCR
        /// <summary>
        /// Same construction as AddHollowDCR without the Side3 model, leaving an L of corner block,
        /// Side1 and Side2.
        /// </summary>
        private void AddHollowLCR(string modelFilename, bool renderSeperators = false)
        {
            float carcassHeight;
            if ((modMain.Room.Flags & 16) > 0)
            {
                carcassHeight = modMain.Room.Height - 30;
            }
            else
            {
                carcassHeight = mU.Height;
            }

            int carcassBase = this[true];
            int top = this.Top;
            AddPlinth(mU.CornerPost());
            carcassHeight -= carcassBase - 100f;

            double h2 = -105.6 + 0.048 * mU.Height; // add transistion to relate to teleporter in seperators.mdl
            carcassHeight += (float)h2;

            TFinish finish = GetFinish(colType.colBASE);
            bool fasciasDrawn = false;

            fasciasDrawn = AddFascias(carcassBase, top, modMain.Def.Reflections, true, renderSeperators);
            if (fasciasDrawn == false)
            {
                fasciasDrawn = (mU.ExtraDim3 == -1);
            }

            Point3D[] bv;
            Point3D[] tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            GetSliceC(ref bv, ref tv);
            SetSlice(ref bv, ref tv, carcassBase, top);

            if (fasciasDrawn == false)
            {
                fasciasDrawn = ceilingIntersect(ref bv, ref tv);
            }

            CModel model = new CModel();
            Vec2 XY;
            XY = carcassCentroid();
            PointF[] p = GetBorderPoints(carcassPoints);
            float modelX;
            float modelY;
            float modelZ;
            modelX = mU.Depth / 2f;
            modelY = 0;
            modelZ = mU.Depth / 2f;

            model.CreateAsSubModel("\\OBJ\\" + modelFilename, (short)(mU.Depth), (short)(mU.Depth), (short)Math.Round(carcassHeight), p[0].X, p[0].Y, (short)carcassBase, (double)this.unitOrientation, finish.Colour, finish.Texture, "robe", 0, modelX, modelY, modelZ);
            //z comes before y
            CModel model2 = new CModel();
            modelX = (short)(mU.Width - mU.Depth) / 2f + mU.Depth;//equal to width
            modelY = 0;
            modelZ = (mU.Depth / 2f);
            model2.CreateAsSubModel("\\OBJ\\" + modelFilename + "Side1", (short)(mU.Width - mU.Depth), (short)(mU.Depth), (short)Math.Round((double)carcassHeight), p[0].X, p[0].Y, (short)carcassBase, (double)this.unitOrientation, finish.Colour, finish.Texture, "robe", 0, modelX, modelY, modelZ);

            CModel model3 = new CModel();
            modelX = (mU.Depth / 2f);
            modelY = 0;
            modelZ = (short)(mU.ExtraDim - mU.Depth) / 2f + mU.Depth;//equal to depth
            model3.CreateAsSubModel("\\OBJ\\" + modelFilename + "Side2", (short)(mU.Depth), (short)(mU.ExtraDim - mU.Depth), (short)Math.Round((double)carcassHeight), p[0].X, p[0].Y, (short)carcassBase, (double)this.unitOrientation, finish.Colour, finish.Texture, "robe", 0, modelX, modelY, modelZ);


            // add fillings
            if (!fasciasDrawn)
            {
                var x = 0;
                var y = 0;
                var z = 0;
                string t = "\\OBJ\\"+modelFilename;
                CModel.ReadSizeDims(ref t, ref x, ref z, ref y);// model size is y and it is the z axis ref.
                float area = (float)(100 / (float)(x) * mU.Width);
                int number = (int)(Math.Ceiling((double)(area / 250)));
                float multiplier = (float)((float)mU.Width / (float)(number));
                for (int i = 0; i < number; i++)
                {
                    Vec2 unitVec = new Vec2(1f, 0f);
                    unitVec.rotate((float)(unitOrientation * Math.PI / 180f));

                    float length = (float)(((multiplier / 2f) + (i * multiplier)) - mU.Width / 2f);

                    Vec2 modelPos = new Vec2(0f, 0f);
                    modelPos = unitVec * length;
                    modelPos = modelPos + XY;

                    CModel model5 = new CModel();
                    int subtractHeight = 0;
                    if (mU.ExtraDim2 > 0)
                    {
                        subtractHeight = subtractHeight + 400;
                    }
                    //x and z are flipped for some reason(Z is depth not Y)
                    
                    modelX = mU.Width / 2f + (length);
                    modelY = -1;//to stop z-fighting
                    modelZ = mU.Depth / 2f;
                    model5.CreateAsSubModel("\\OBJ\\doubleRobeInterior2", (short)Math.Round(multiplier), (short)(mU.Depth), (short)Math.Round((double)carcassHeight - subtractHeight), p[0].X, p[0].Y, (short)carcassBase, (double)this.unitOrientation, finish.Colour, finish.Texture, "robe", 0, modelX, modelY, modelZ);
                }
            }
            if (Strings.Trim(mU.File1).Equals("\\baseCorner", StringComparison.CurrentCultureIgnoreCase))
            {
                AddCornerPost();
            }
            return;
        }
        #endregion

        #region Method AddHollowUnit
        /// <summary>
        /// Straight robe: one model centred on the carcass centroid, then interior fillings spread
        /// along the rotated width; their models are modelFilename plus Interior plus ExtraDim3.
        /// </summary>
        private void AddHollowUnit(string modelFilename, bool renderSeperators = false)
        {
            float carcassHeight;
            if ((modMain.Room.Flags & 16) > 0)
            {
                carcassHeight = modMain.Room.Height - 30;
            }
            else
            {
                carcassHeight = mU.Height;
            }

            int carcassBase = this[true];
            int top = this.Top;
            AddPlinth(mU.CornerPost());
            carcassHeight -= carcassBase - 100f;

            double h2 = -105.6 + 0.048 * mU.Height; // add transistion to relate to teleporter in seperators.mdl
            carcassHeight += (float)h2;

            TFinish finish = GetFinish(colType.colBASE);

            bool fasciasDrawn = AddFascias(carcassBase, top, modMain.Def.Reflections, true, renderSeperators);
            if (fasciasDrawn == false)
            {
                fasciasDrawn = (mU.ExtraDim3 == -1);
            }

            Point3D[] bv;
            Point3D[] tv;
            bv = new Point3D[1];
            tv = new Point3D[1];

            GetSliceC(ref bv, ref tv);
            SetSlice(ref bv, ref tv, carcassBase, top);
            if (fasciasDrawn == false)
            {
                fasciasDrawn = ceilingIntersect(ref bv, ref tv);
            }

            CModel model = new CModel();
            Vec2 XY;
            XY = carcassCentroid();
            model.CreateAsSubModel("\\OBJ\\" + modelFilename, (short)(mU.Width), (short)(mU.Depth), (short)Math.Round((double)carcassHeight), XY.X, XY.Y, (short)carcassBase, unitOrientation, finish.Colour, finish.Texture, "robe", 0, 0, 0, 0);

            // add fillings
            if (!fasciasDrawn)
            {
                var x = 0;
                var y = 0;
                var z = 0;
                string t = "\\OBJ\\"+modelFilename;
                CModel.ReadSizeDims(ref t, ref x, ref z, ref y);// model size is y and it is the z axis ref.
                float area = (float)(100 / (float)(x) * mU.Width);
                int number = (int)(Math.Ceiling((double)(area / 250)));
                float multiplier = (float)((float)mU.Width / (float)(number));
                for (int i = 0; i < number; i++)
                {
                    // Room-space position: the unit's x direction turned by the orientation,
                    // scaled by the offset and added to the centroid. Orientation 0 and offset
                    // -375 put a filling 375 toward negative x from the centroid.
                    Vec2 unitVec = new Vec2(1f, 0f);
                    unitVec.rotate((float)(unitOrientation * Math.PI / 180f));

                    float length = (float)(((multiplier / 2f) + (i * multiplier)) - mU.Width / 2f);

                    Vec2 modelPos = new Vec2(0f, 0f);
                    modelPos = unitVec * length;
                    modelPos = modelPos + XY;

                    CModel model2 = new CModel();
                    int subtractHeight = 0;
                    if (mU.ExtraDim2 > 0)
                    {
                        subtractHeight = subtractHeight + 400;
                    }

                    model2.CreateAsSubModel("\\OBJ\\" + modelFilename + "Interior" + mU.ExtraDim3, (short)Math.Round(multiplier), (short)(mU.Depth), (short)Math.Round((double)carcassHeight - subtractHeight), modelPos.X, modelPos.Y, (short)carcassBase, unitOrientation, finish.Colour, finish.Texture, "robe", 0, 0, 0, 0);
                }
            }
            if (Strings.Trim(mU.File1).Equals("\\baseCorner", StringComparison.CurrentCultureIgnoreCase))
            {
                AddCornerPost();
            }
            return;
        }
        #endregion
        #region method carcassCentroid
        /// <summary>
        /// Average of the carcass border points in room coordinates, not the area centroid; curved
        /// runs add many flattened points and pull the average toward themselves.
        /// </summary>
        public Vec2 carcassCentroid()
        {
            Vec2 centroid = new Vec2();
            PointF[] points = GetBorderPoints(carcassPoints);

            for (int j = 0; j < points.Length; j++)
            {
                centroid.X += points[j].X;
                centroid.Y += points[j].Y;
            }
            centroid.X = centroid.X / (float)points.Length;
            centroid.Y = centroid.Y / (float)points.Length;

            return centroid;
        }

        #endregion
        #region Method AddStandardUnit

        /// <summary>
        /// Default build: plinth or legs, carcass from carcass bottom to top with a textured top,
        /// fascias with reflections per settings, and a corner post for \baseCorner plans.
        /// </summary>
        private void AddStandardUnit()
        {
            int top = Top;
            int bottom = this[true];
            AddPlinth(mU.CornerPost());
            AddCarcass(bottom, top, true);
            AddFascias(bottom, top, modMain.Def.Reflections);
            if (Strings.Trim(mU.File1).Equals("\\baseCorner", StringComparison.CurrentCultureIgnoreCase))
            {
                AddCornerPost();
            }
        }

        #endregion
        #region Method PlinthHeight

        /// <summary>
        /// Base units use the room's plinth height, others the rail height lRailHeight.
        /// </summary>
        protected int PlinthHeight()
        {
            if ((mU.Flags & 1) > 0)
            {
                return modMain.Room.PLHeight;
            }

            return modMain.Room.lRailHeight;
        }

        #endregion
        #region Method Filler

        /// <summary>
        /// A filler above the unit only for units with flag bit 131072 in a room with flag 4, 8 or
        /// 16; sloped units with a slope set never get one.
        /// </summary>
        protected bool Filler()
        {
            bool filler = default(bool);
            if ((mU.Flags & 131072) > 0)
            {
                if (mU.UType() == UnitTypes.utSlopedUnit & (mU.ExtraDim > 0 | mU.ExtraDim2 > 0))
                {
                    filler = false;
                }
                else if ((modMain.Room.Flags & 4) > 0 | (modMain.Room.Flags & 8) > 0 | (modMain.Room.Flags & 16) > 0)
                {
                    filler = true;
                }
            }
            return filler;
        }

        #endregion
        #region Method FileRead

        /// <summary>
        /// Restores a saved unit. The file holds the centre, so X and Y become the centre less half
        /// the width and half the overall depth, the same values Resize computes as centreX and
        /// centreY. Resize must run before Rotate, since Rotate turns the points Resize builds.
        /// </summary>
        public void FileRead(IO.UnitEntry ue, TUnit U)
        {
            mU = U;
            this.X = (float)ue.CentreX;
            this.Y = (float)ue.CentreY;
            this.X = X - (mU.Width / 2f);
            this.Y = Y - (mU.OverallDepth() / 2f);
            this.mDatum = ue.Datum;
            double angle = ue.UnitOrientation;
            this.mOptionFlags = ue.OptionFlags;

            Resize();
            Rotate(angle);
        }

        #endregion
        #region Method FileWrite

        internal override IO.UnitEntry FileWrite(long RecNo)
        {
            // Saves the centre (X + centreX, Y + centreY) with datum, orientation and option
            // flags; FileRead reverses this.
            IO.UnitEntry ue = new IO.UnitEntry(mU, RecNo);

            ue.SetExtras(X + centreX, Y + centreY, mDatum, unitOrientation, mOptionFlags);
            return ue;
        }

        #endregion
        #region Method Resize

        /// <summary>
        /// Finds the Plans.def block whose header equals mU.File1 (ignoring case) and reads, in
        /// order: the point table, plan outline, extra lines, hinges, then carcass, worktop, fascia
        /// and cornice outlines. Points are unit-local and unrotated; hob centres, the reference
        /// point and the light position are rebuilt afterwards. Any read or parse failure becomes
        /// one exception naming the plan file, and the reader is closed in every case.
        /// </summary>
        protected virtual void Resize()
        {
            short w, d;
            int i;
            int noPt;
            float xC, yC;
            string s1;
            w = mU.Width;
            d = mU.OverallDepth();

            // Centre of the unrotated unit; Rotate turns everything about this point.
            centreX = w * 0.5f;
            centreY = d * 0.5f;

            System.IO.StringReader sr = modMain.Def.SrPlans;

            try
            {
                // Skips lines until the header; running out of text throws, which the catch
                // reports with the plan file name.
                do
                {
                    s1 = ReadLine(sr);
                    if (s1 == null) throw new Exception();
                }
                while (!s1.ToLower().Equals(mU.File1.ToLower()));

                noPt = Conversions.ToInteger(ReadLine(sr));
                Points = new PointF[noPt - 1 + 1];
                string[] sT;
                for (i = 0; i <= noPt - 1; i += 1)
                {
                    // Each point line has up to four fields split on spaces or commas: x and y
                    // fractions, then two GetAdj keywords. Example: width 600, x fraction 0.5 and
                    // DOORTH give 300 + 20 = 320.
                    sT = ReadLine(sr).Split(new char[] { ' ', ',' }, 4);
                    xC = Conversions.ToSingle(sT[0]);
                    yC = Conversions.ToSingle(sT[1]);
                    string s3 = sT[2];
                    string s4 = sT[3];
                    // get absolute position on current unit
                    Points[i].X = w * xC + GetAdj(s3);
                    Points[i].Y = d * yC + GetAdj(s4);

                    // Modified to work with DepthChange items
                    if (mU.DepthChange())
                    {
                        if (i == 2 | i == 4 | i == 7)
                        {
                            // Matches L&R Sloped unit points (2&7), Right width change (3) and L&R
                            // distance to wall pts. (4 & 5)
                            Points[i].Y = (mU.ExtraDim + GetAdj(s4));
                        }
                        else if (i == 1 | i == 5 | i == 6)
                        {
                            // Matches Bottom points (1 & 6) and R+L Width Change (2)
                            Points[i].Y = (mU.Depth + GetAdj(s4));
                        }
                    }
                }

                ReadPoints(sr, ref polyPoints);

                // read hob lines
                noExtraLines = Conversions.ToInteger(ReadLine(sr));
                if (noExtraLines > 0)
                {
                    extraLines = new POINTAPI[noExtraLines - 1 + 1];
                    for (i = 0; i <= noExtraLines - 1; i += 1)
                    {
                        sT = ReadLine(sr).Split(new char[] { ' ', ',' }, 2);
                        extraLines[i].X = Conversions.ToInteger(sT[0]);
                        extraLines[i].Y = Conversions.ToInteger(sT[1]);
                    }
                }

                // read hinge lines
                int start = 0;
                // Each hinge gives a line count and then that many index pairs; start accumulates,
                // so hinges of 2 and 3 lines begin at 0 and 2.
                noOfHinges = Conversions.ToInteger(ReadLine(sr));
                for (i = 0; i <= noOfHinges - 1; i += 1)
                {
                    int cnStat = Conversions.ToInteger(ReadLine(sr));
                    startOfHingeLines[i] = start;
                    for (int j = 0; j <= cnStat - 1; j += 1)
                    {
                        sT = ReadLine(sr).Split(new char[] { ' ', ',' }, 2);
                        hingeLines[start + j].X = Conversions.ToInteger(sT[0]);
                        hingeLines[start + j].Y = Conversions.ToInteger(sT[1]);
                    }
                    start += cnStat;
                }

                ReadPoints(sr, ref carcassPoints);
                ReadPoints(sr, ref worktopPoints);
                ReadPoints(sr, ref fasciaPoints);
                ReadPoints(sr, ref cornicePoints);


            }
            catch (Exception)
            {
                throw new Exception("Error while processing Plans.def : file = " + mU.File1.Trim());
            }
            finally
            {
                sr.Close();
            }

            if (mU.Hob()) GetHobPoints();
            if (mU.CornerPost()) GetRefPoint();

            GetLightPosition();
        }

        /// <summary>
        /// Reads a count, then one line of space-separated entries; each entry is indices joined by
        /// '-', so "4" is a corner and "4-5-6" a curved run. A count of 0 gives an empty array and
        /// reads no entry line.
        /// </summary>
        private void ReadPoints(System.IO.StringReader sr, ref int[][] Points)
        {
            int noOfPoints = Conversions.ToInteger(ReadLine(sr));
            Points = new int[noOfPoints - 1 + 1][];
            if (noOfPoints > 0)
            {
                string[] str = ReadLine(sr).Split(' ');
                for (int i = 0; i <= noOfPoints - 1; i += 1)
                {
                    string[] sT = str[i].Split('-');
                    int[] ip = new int[sT.Length - 1 + 1];
                    Points[i] = ip;
                    for (int j = 0; j <= sT.Length - 1; j += 1)
                    {
                        Points[i][j] = Conversions.ToInteger(sT[j]);
                    }
                }
            }
        }

        /// <summary>
        /// Next meaningful line: lines starting with an apostrophe or that are blank are skipped,
        /// and text from the first apostrophe on is cut off and the rest trimmed. Reaching the end
        /// throws.
        /// </summary>
        private string ReadLine(System.IO.StringReader sr)
        {
            string s;
            do
            {
                s = sr.ReadLine();
                if (s == null) throw new Exception();
            }
            while (s.StartsWith("'") | s.Trim().Equals(""));
            if (s.IndexOf("'") != -1)
            {
                s = s.Substring(0, s.IndexOf("'")).Trim();
            }
            return s;
        }
        #endregion
        #region Method GetAdj

        /// <summary>
        /// Maps a Plans.def offset keyword, matched without regard to case, to a length: WTOP terms
        /// use the room's worktop overhang, DEPTH terms use Depth and DOORSIZE terms ExtraDim.
        /// Unknown keywords give 0, so a misspelt keyword silently places the point with no offset.
        /// </summary>
        private int GetAdj(string strAdj)
        {

            string s = strAdj;

            switch (s.ToUpper())
            {
                case "DEPTH+DOORTH":
                    return mU.Depth + DOORTH;

                case "DEPTH+POST":
                    return (mU.Depth + FRAME);

                case "-DOORTH":
                    return -20;

                case "DOORTH":
                    return DOORTH;

                case "-DEPTH":
                    return -mU.Depth;

                case "DEPTH":
                    return mU.Depth;

                case "-DOORSIZE":
                    return -mU.ExtraDim;

                case "DOORSIZE":
                    return mU.ExtraDim;

                case "-SPLAY":
                    return -150;

                case "SPLAY":
                    return SPLAY;

                case "-FRAME":
                    return -50;

                case "FRAME":
                    return FRAME;

                case "FRAME+DOORTH":
                    return 70;

                case "-FRAME-DOORTH":
                    return -70;

                case "WTOP":
                    return modMain.Room.WorktopOverhang;

                case "-WTOP":
                    return -modMain.Room.WorktopOverhang;

                case "WTOP-DOORTH":
                    return modMain.Room.WorktopOverhang - DOORTH;

                case "DEPTH+WTOP":
                    return (mU.Depth + modMain.Room.WorktopOverhang);

                case "WTOP-SPLAY":
                    return (modMain.Room.WorktopOverhang - SPLAY);

                case "DOORTH-SPLAY":
                    return -130;

                case "BSW":
                    return 130;

                case "BST":
                    return 40;

                case "-BST":
                    return -40;

                case "WTOP+DOORBOW":
                    return modMain.Room.WorktopOverhang + FRAME;

                case "DOORTH+DOORBOW":
                    return 70;
            }

            return default(int);
        }

        #endregion
        #region Method TranslateBy

        public override void TranslateBy(float dx, float dy)
        {
            // TranslateBy and DragBy both move only the offset; Points are stored relative to X,Y,
            // so orientation and shape are unchanged.
            X += dx;
            Y += dy;
        }
        public override void DragBy(float dx, float dy)
        {
            X += dx;
            Y += dy;
        }
        #endregion
        #region Method Snap

        /// <summary>
        /// Corner-post units first try to snap their reference point to a wall; otherwise the
        /// outline, shifted by the proposed dx, dy, is snapped to the nearest known point. On
        /// success the correction is added to dx, dy and true is returned.
        /// </summary>
        public override bool Snap(ref float dx, ref float dy, ref float xSnap, ref float ySnap)
        {
            float npx = default(float), npy = default(float);
            if (mU.CornerPost() && modMain.SnapMan.SnapWall(cPoints[0].X + X + dx, cPoints[0].Y + Y + dy, ref npx, ref npy))
            {
                dx += npx;
                dy += npy;
                // xSnap, ySnap report where the reference point ends up after the correction.
                xSnap = cPoints[0].X + X + dx;
                ySnap = cPoints[0].Y + Y + dy;
                return true;
            }
            else
            {
                PointF[] srPolyPt;
                if (modMain.Def.AlignCarcass)
                {
                    srPolyPt = getPoints(carcassPoints, dx, dy, -1);
                }
                else
                {
                    srPolyPt = getPoints(polyPoints, dx, dy, -1);
                }
                if (modMain.SnapMan.SnapNearestPoint(srPolyPt, ref npx, ref npy, ref xSnap, ref ySnap))
                {
                    dx += npx;
                    dy += npy;
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Method OnPoint
        /// <summary>
        /// Moves (X,Y) onto the first outline corner within the snap tolerance; returns false when
        /// none is close enough.
        /// </summary>
        public override bool OnPoint(ref float X, ref float Y)
        {
            PointF[] srPolyPt;
            if (modMain.Def.AlignCarcass)
            {
                srPolyPt = getPoints(carcassPoints);
            }
            else
            {
                srPolyPt = getPoints(polyPoints);
            }
            int i;
            for (i = 0; i <= srPolyPt.GetUpperBound(0); i++)
            {
                if (modFunctions.WithinDistance(X, Y, srPolyPt[i].X, srPolyPt[i].Y, modMain.SnapMan.Tolerance))
                {
                    X = srPolyPt[i].X;
                    Y = srPolyPt[i].Y;
                    return true;
                }
            }

            return false;
        }

        #endregion
        #region Method InRectangle

        /// <summary>
        /// True only when every border point, including flattened curve points, lies inside R.
        /// </summary>
        public override bool InRectangle(RectangleF R)
        {
            PointF[] srPolyPt;
            int i;
            srPolyPt = GetBorderPoints(polyPoints);
            for (i = 0; i <= srPolyPt.GetUpperBound(0); i++)
            {
                if (!R.Contains(srPolyPt[i]))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
        #region Method RotateAt

        /// <summary>
        /// Rotates the unit's room-space centre about (XC, YC), rebuilds the offset from it, then
        /// turns the unit itself through the same angle.
        /// </summary>
        public override void RotateAt(double rot, float XC, float YC)
        {
            float a = X + centreX;
            float b = Y + centreY;
            modFunctions.Rotate2D(ref a, ref b, rot, XC, YC);
            X = a - centreX;
            Y = b - centreY;
            Rotate(rot);
        }

        #endregion
        #region Method Mirror

        /// <summary>
        /// Reflects across the vertical line x = XC: the centre moves by 2 * (XC - centre), and
        /// orientation a becomes -a by rotating through -2a, so 30 becomes -30, wrapped by ModDbl.
        /// HandItem then picks a handed version or flips the hinge.
        /// </summary>
        public override void Mirror(float XC)
        {
            float dx;
            dx = 2 * (XC - (X + centreX));
            Rotate(-unitOrientation * 2);
            X += dx;
            HandItem();
        }
        #endregion
        #region Method Flip

        /// <summary>
        /// Reflects across y = YC: orientation a becomes 180 - a by rotating through 2 * (90 - a),
        /// so 30 becomes 150.
        /// </summary>
        public override void Flip(float YC)
        {
            float dy;
            dy = 2 * (YC - (Y + centreY));
            Rotate(2 * (90 - unitOrientation));
            Y += dy;
            HandItem();
        }

        #endregion
        #region Method HandItem

        /// <summary>
        /// Follows a mirror or flip. Square corner units turn a further 90. If the unit or light
        /// list has a handed record, mU is replaced and the geometry rebuilt at the same
        /// orientation; otherwise the hinge is swapped when FlipHinge says so.
        /// </summary>
        private void HandItem()
        {
            if (SquareCorner)
            {
                Rotate(90);
            }

            if (modMain.UnitList.GetHandedVersion(ref mU) || modMain.LightList.GetHandedVersion(ref mU))
            {
                double t = unitOrientation;
                unitOrientation = 0;
                Resize();
                Rotate(t);
            }
            else
            {
                if (FlipHinge)
                {
                    SwapHinge();
                }
            }

        }
        #endregion
        #region Method OnMe

        public override bool OnMe(float X, float Y, bool BBOnly = false)
        {
            // Point-in-polygon test against the flattened plan outline.
            bool d = modFunctions.PtInPolygon(X, Y, GetBorderPoints(polyPoints));
            return d;
           
        }

        #endregion
        #region Method GetSlice

        /// <summary>
        /// Bottom and top rings with the plan outline's room-space x and z; heights stay 0 until
        /// SetSlice sets them.
        /// </summary>
        private void GetSlice(ref Point3D[] bv, ref Point3D[] tv)
        {
            PointF[] p;
            int i;
            p = GetBorderPoints(polyPoints);
            tv = new Point3D[p.GetUpperBound(0) + 1];
            bv = new Point3D[p.GetUpperBound(0) + 1];
            for (i = 0; i <= p.GetUpperBound(0); i += 1)
            {
                bv[i].X = p[i].X;
                bv[i].Z = p[i].Y;
                tv[i].X = bv[i].X;
                tv[i].Z = bv[i].Z;
            }
        }
        #endregion
        #region Method GetSliceA

        /// <summary>
        /// Rings from chosen Points indices in the given order, offset to room coordinates; the
        /// indices must exist in the plan file's point table.
        /// </summary>
        private void GetSliceA(ref Point3D[] bv, ref Point3D[] tv, params int[] iP)
        {
            int i;
            bv = new Point3D[iP.GetUpperBound(0) + 1];
            tv = new Point3D[iP.GetUpperBound(0) + 1];
            for (i = 0; i <= iP.GetUpperBound(0); i += 1)
            {
                bv[i].X = X + Points[iP[i]].X;
                bv[i].Z = Y + Points[iP[i]].Y;
                tv[i].X = bv[i].X;
                tv[i].Z = bv[i].Z;
            }
        }
        #endregion
        #region Method GetSliceC

        /// <summary>
        /// Same as GetSlice, on the carcass outline.
        /// </summary>
        private void GetSliceC(ref Point3D[] bv, ref Point3D[] tv)
        {

            PointF[] p;
            int i;

            p = GetBorderPoints(carcassPoints);
            tv = new Point3D[p.GetUpperBound(0) + 1];
            bv = new Point3D[p.GetUpperBound(0) + 1];
            for (i = 0; i <= p.GetUpperBound(0); i += 1)
            {
                bv[i].X = p[i].X;
                bv[i].Z = p[i].Y;
                tv[i].X = bv[i].X;
                tv[i].Z = bv[i].Z;
            }
        }
        #endregion
        #region Method GetSliceP

        /// <summary>
        /// Plinth footprint: fixed point orders for the CornerPost plan and 900 MC, the carcass
        /// outline otherwise.
        /// </summary>
        private void GetSliceP(ref Point3D[] bv, ref Point3D[] tv)
        {

            if (Strings.Trim(mU.File1).Equals("\\CornerPost", StringComparison.CurrentCultureIgnoreCase))
            {
                GetSliceA(ref bv, ref tv, 7, 8, 1, 0, 5, 6);
            }
            else if (Code.Equals("900 MC", StringComparison.CurrentCultureIgnoreCase))
            {
                GetSliceA(ref bv, ref tv, 0, 1, 2, 4, 5);
            }
            else
            {
                GetSliceC(ref bv, ref tv);
            }
        }

        #endregion
        #region Method GetSliceW

        /// <summary>
        /// Worktop ring; TableR rounds each corner with a radius of half the width.
        /// </summary>
        private void GetSliceW(ref Point3D[] bv, ref Point3D[] tv)
        {
            int i;
            PointF[] p;
            float[] R;

            p = GetBorderPoints(worktopPoints);
            if (Code.Equals("TableR", StringComparison.CurrentCultureIgnoreCase))
            {
                R = new float[] { Width / 2f, Width / 2f, Width / 2f, Width / 2f };
                PointF[] fillets = new PointF[4];
                p = modFillet.FilletPolygon(p, R, ref fillets);
            }
            tv = new Point3D[p.GetUpperBound(0) + 1];
            bv = new Point3D[p.GetUpperBound(0) + 1];
            for (i = 0; i <= p.GetUpperBound(0); i += 1)
            {
                bv[i].X = p[i].X;
                bv[i].Z = p[i].Y;
                tv[i].X = bv[i].X;
                tv[i].Z = bv[i].Z;
            }
        }

        #endregion
        #region Method GetSliceF;

        /// <summary>
        /// Ring for fascia group index; returns false and leaves bv, tv unchanged when there is no
        /// such group.
        /// </summary>
        private bool GetSliceF(ref Point3D[] bv, ref Point3D[] tv, short index = 0)
        {
            PointF[] p;
            int i;

            var fp = SplitPoints(fasciaPoints, 4);

            if (index > fp.GetUpperBound(0))
            {
                return false;
            }
            p = GetBorderPoints(fp[index]);
            tv = new Point3D[p.GetUpperBound(0) + 1];
            bv = new Point3D[p.GetUpperBound(0) + 1];
            for (i = 0; i <= p.GetUpperBound(0); i += 1)
            {
                bv[i].X = p[i].X;
                bv[i].Z = p[i].Y;
                tv[i].X = bv[i].X;
                tv[i].Z = bv[i].Z;
            }
            return true;
        }

        #endregion
        #region Method SetSlice

        /// <summary>
        /// Sets every bottom vertex to bot and every top vertex to top. Only four-vertex rings can
        /// slope: slopeLeft lowers top vertices 0 and 1, slopeRight vertices 2 and 3. Example: top
        /// 900 and slopeLeft 200 give 700 at vertices 0 and 1.
        /// </summary>
        private void SetSlice(ref Point3D[] bv, ref Point3D[] tv, int bot, int top, int slopeLeft = 0, int slopeRight = 0)
        {
            int i;
            for (i = 0; i <= bv.GetUpperBound(0); i += 1)
            {
                bv[i].Y = bot;
                tv[i].Y = top;
                if (bv.GetUpperBound(0) == 3)
                {
                    if (i < 2 & slopeLeft > 0)
                    {
                        tv[i].Y = top - slopeLeft;
                    }
                    else if (i >= 2 & slopeRight > 0)
                    {
                        tv[i].Y = top - slopeRight;
                    }
                }
            }
        }
        #endregion
        #region Method ceilingIntersect

        /// <summary>
        /// Checks the carcass rings against every SLOPEC and WALLP item in the room; a slope may
        /// replace bv and tv with a clipped outline. Returns true if any item intersects.
        /// </summary>
        public bool ceilingIntersect(ref Point3D[] bv, ref Point3D[] tv)
        {
            bool ok = false;

            foreach (CItem item in modMain.Room.Contents)
            {
                switch (item.Code)
                {
                    case "SLOPEC":
                        {
                            CUnit slope = (CUnit)item;
                            if (slopeIntersetctionCalculation(ref slope, ref bv, ref tv))
                            {
                                ok = true;
                            }
                            continue;
                        }
                    case "WALLP":
                        if (wallIntersect((CUnit)item, ref bv, ref tv))
                        {
                            ok = true;
                        }
                        break;
                    default:
                        break;
                }
            }

            return ok;
        }

        /// <summary>
        /// Builds the wall's footprint from its plan outline in x and z only; the heights set on
        /// the wall rings are not used in the test. Each carcass top corner moves 0.01 toward the
        /// carcass centroid before the inside test, so a carcass that only touches the wall's edge
        /// does not count as intersecting.
        /// </summary>
        private bool wallIntersect(CUnit wall,ref Point3D[] bv, ref Point3D[] tv)
        {
            Point3D[] wallBottom;
            Point3D[] wallTop;
            wallBottom = new Point3D[1];
            wallTop = new Point3D[1];

            wall.GetSlice(ref wallBottom, ref wallTop);
            wall.SetSlice(ref wallBottom, ref wallTop, (short)(wall.mDatum - wall.mU.Height), (short)wall.mDatum);
            wallBottom[1].Y = (short)(wall.mDatum - wall.mU.ExtraDim) - 0.1f;//An attempt to reduce z fighting
            wallBottom[2].Y = (short)(wall.mDatum - wall.mU.ExtraDim) - 0.1f;
            Polygon wallPolygon = new Polygon();
            for (int j = 0; j < wallBottom.Length; j++)
            {
                Vec3 line1;
                Vec3 line2;
                line1 = new Vec3(wallBottom[j].X, 0, wallBottom[j].Z);
                if (j == wallBottom.Length - 1)
                {
                    line2 = new Vec3(wallBottom[0].X, 0, wallBottom[0].Z);
                }
                else
                {
                    line2 = new Vec3(wallBottom[j + 1].X, 0, wallBottom[j + 1].Z);
                }

                Line line = new Line(ref line1, ref line2);

                wallPolygon.addLine(ref line);
            }

            Vec2 carcassCenter = this.carcassCentroid();
            Vec3 order2_3Dcenter = new Vec3(carcassCenter.X, 0, carcassCenter.Y);
            bool ok = false;
            for (int j = 0; j < tv.Length; j++)
            {
                Vec3 v = new Vec3(tv[j].X, 0, tv[j].Z); //top point

                Vec3 centreToPoint = new Vec3();
                centreToPoint = order2_3Dcenter - v;
                centreToPoint.normalise();
                centreToPoint = centreToPoint * 0.01f;
                v = v + centreToPoint;
                if (wallPolygon.internalTest(v))
                {
                    ok = true;
                    break;//dont need to check other roof points
                }
            }
            return ok;
        }

        /// <summary>
        /// The slope's underside is a plane through its first three bottom vertices, with vertices
        /// 1 and 2 lowered to datum - ExtraDim. If any carcass top corner falls inside the slope's
        /// footprint, each vertical carcass edge and each bottom and top ring edge is tested
        /// against the plane, and the hit points are gathered into new rings.
        /// </summary>
        private bool slopeIntersetctionCalculation(ref CUnit slope, ref Point3D[] bv, ref Point3D[] tv)
        {
            bool ok = false;

            float wallWidth;
            float wallHeight;
            wallWidth = slope.mU.Width;
            wallHeight = slope.mU.Depth;//slope calcs like its wall.
            Point3D[] bottom;
            Point3D[] top;
            bottom = new Point3D[1];
            top = new Point3D[1];
            slope.GetSlice(ref bottom, ref top);
            slope.SetSlice(ref bottom, ref top, (short)(slope.mDatum - slope.mU.Height), (short)slope.mDatum);
            bottom[1].Y = (short)(slope.mDatum - slope.mU.ExtraDim) - 0.1f;//An attempt to reduce z fighting
            bottom[2].Y = (short)(slope.mDatum - slope.mU.ExtraDim) - 0.1f;

            Vec3 slopePoint1 = new Vec3(bottom[0].X, bottom[0].Y, bottom[0].Z);
            Vec3 slopePoint2 = new Vec3(bottom[1].X, bottom[1].Y, bottom[1].Z);
            Vec3 slopePoint3 = new Vec3(bottom[2].X, bottom[2].Y, bottom[2].Z);

            Plane sloped = new Plane(ref slopePoint1, ref slopePoint2, ref slopePoint3);



            List<Vec3> intersectingHeightBottom = new List<Vec3>();
            List<Vec3> intersectingHeightTop = new List<Vec3>();

            //first check if its unit is even in the area of the slope
            Polygon heightPolygon = new Polygon();
            for (int j = 0; j < bottom.Length; j++)
            {
                Vec3 line1;
                Vec3 line2;
                line1 = new Vec3(bottom[j].X, 0, bottom[j].Z);
                if (j == bottom.Length - 1)
                {
                    line2 = new Vec3(bottom[0].X, 0, bottom[0].Z);
                }
                else
                {
                    line2 = new Vec3(bottom[j + 1].X, 0, bottom[j + 1].Z);
                }

                Line line = new Line(ref line1, ref line2);

                heightPolygon.addLine(ref line);
            }
            bool sharedSpace = false;

            for (int j = 0; j < tv.Length; j++)
            {
                Vec3 v = new Vec3(tv[j].X, 0, tv[j].Z); //top point
                if (heightPolygon.internalTest(v))
                {
                    sharedSpace = true;
                    break;//dont need to check other roof points
                }
            }

            if (sharedSpace == true)
            {
                bool heightDoneOnce = false;

                for (int j = 0; j < bottom.Length; j++)//Y is z and Z is Y. Also, unit height is not relative to itself but to the room.
                {
                    Vec3 p1 = new Vec3(bv[j].X, bv[j].Y, bv[j].Z);
                    Vec3 p2 = new Vec3(tv[j].X, tv[j].Y, tv[j].Z);
                    Line h1 = new Line(ref p1, ref p2);

                    Vec3 intersectionHeightPoint = new Vec3();

                    float multiplier = 0;
                    // Vertical edge j: a hit lowers this corner's top to the plane.
                    if (sloped.lineIntersect(ref h1, ref intersectionHeightPoint, ref multiplier))
                    {
                        p2.Y = intersectionHeightPoint.Y;
                        ok = true;
                    }
                    // The corner pair is kept when the call reports a positive multiplier.
                    if (multiplier > 0)
                    {
                        intersectingHeightBottom.Add(p1);
                        intersectingHeightTop.Add(p2);
                    }

                    Vec3 p3 = new Vec3(bv[j].X, bv[j].Y, bv[j].Z);
                    Vec3 p4;
                    if (j < bottom.Length - 1)
                    {
                        p4 = new Vec3(bv[j + 1].X, bv[j + 1].Y, bv[j + 1].Z);
                    }
                    else
                    {
                        p4 = new Vec3(bv[0].X, bv[0].Y, bv[0].Z);
                    }

                    // Bottom ring edge from corner j to the next, wrapping to 0; the same is then
                    // done for the top ring.
                    Line verticalProj = new Line(ref p3, ref p4);
                    Vec3 verticalIntersection = new Vec3();
                    multiplier = 0;
                    bool YprojIntersected = sloped.lineIntersect(ref verticalProj, ref verticalIntersection, ref multiplier);

                    Vec3 p5 = new Vec3(tv[j].X, tv[j].Y, tv[j].Z);
                    Vec3 p6;
                    if (j < bottom.Length - 1)
                    {
                        p6 = new Vec3(tv[j + 1].X, tv[j + 1].Y, tv[j + 1].Z);
                    }
                    else
                    {
                        p6 = new Vec3(tv[0].X, tv[0].Y, tv[0].Z);
                    }
                    Line verticalProjTop = new Line(ref p5, ref p6);
                    Vec3 verticalIntersectionTop = new Vec3();
                    multiplier = 0;
                    bool YprojIntersectedTop = sloped.lineIntersect(ref verticalProjTop, ref verticalIntersectionTop, ref multiplier);


                    // When both ring edges cross the plane, the crossing nearer its edge start is
                    // added first so the new outline stays in order; each crossing gets a partner
                    // at the carcass bottom height, the bottom one raised by 1.
                    if (YprojIntersectedTop & YprojIntersected)
                    {
                        //both intersect
                        ok = true;
                        heightDoneOnce = true;

                        Line projLinetop = new Line(ref p5, ref verticalIntersectionTop);
                        Line projLinebottom = new Line(ref p3, ref verticalIntersection);
                        if (projLinetop.magnitude() < projLinebottom.magnitude())
                        {

                            intersectingHeightTop.Add(new Vec3(verticalIntersectionTop));

                            verticalIntersectionTop.Y = p1.Y;
                            intersectingHeightBottom.Add(verticalIntersectionTop);

                            intersectingHeightBottom.Add(new Vec3(verticalIntersection));

                            verticalIntersection.Y = p1.Y + 1f;//An attempt to reduce z fighting
                            intersectingHeightTop.Add(verticalIntersection);
                        }
                        else
                        {
                            intersectingHeightBottom.Add(new Vec3(verticalIntersection));

                            verticalIntersection.Y = p1.Y + 1f;//An attempt to reduce z fighting
                            intersectingHeightTop.Add(verticalIntersection);

                            intersectingHeightTop.Add(new Vec3(verticalIntersectionTop));

                            verticalIntersectionTop.Y = p1.Y;
                            intersectingHeightBottom.Add(verticalIntersectionTop);
                        }
                    }
                    else
                    {
                        if (YprojIntersectedTop)
                        {
                            ok = true;
                            intersectingHeightTop.Add(new Vec3(verticalIntersectionTop));

                            verticalIntersectionTop.Y = p1.Y;
                            intersectingHeightBottom.Add(verticalIntersectionTop);
                        }
                        if (YprojIntersected)
                        {
                            heightDoneOnce = true;
                            ok = true;
                            intersectingHeightBottom.Add(new Vec3(verticalIntersection));

                            verticalIntersection.Y = p1.Y + 1f;//An attempt to reduce z fighting
                            intersectingHeightTop.Add(verticalIntersection);
                        }
                    }
                }
                // Rings are replaced only when no bottom ring edge crossed the plane; otherwise
                // the original arrays stay even though ok is true.
                if (heightDoneOnce == false)
                {
                    tv = new Point3D[intersectingHeightTop.Count - 1 + 1];
                    bv = new Point3D[intersectingHeightBottom.Count - 1 + 1];
                    for (int j = 0; j < tv.Length; j++)
                    {
                        tv[j].X = intersectingHeightTop[j].X;
                        tv[j].Y = intersectingHeightTop[j].Y;
                        tv[j].Z = intersectingHeightTop[j].Z;
                        bv[j].X = intersectingHeightBottom[j].X;
                        bv[j].Y = intersectingHeightBottom[j].Y;
                        bv[j].Z = intersectingHeightBottom[j].Z;
                    }
                }
            }
            return ok;
        }
        #endregion

        #region Method GetBlock

        /// <summary>
        /// Axis-aligned box in unit coordinates: x from x1 over W, z from z1 over D, y from y1 up
        /// by H; R &gt; 0 rounds all four corners. The base ring is transformed to room space and
        /// the top ring copies its x and z. Without R the corners come in the order (x1,z1),
        /// (x1,z1+D), (x1+W,z1+D), (x1+W,z1).
        /// </summary>
        private void GetBlock(ref Point3D[] bv, ref Point3D[] tv, float x1, float z1, float y1, float W, float D, float H, float R = 0)
        {
            int i;
            PointF[] z;
            float[] r;
            z = new PointF[4];
            z[0].X = x1;
            z[0].Y = z1;
            z[1].X = x1;
            z[1].Y = z1 + D;
            z[2].X = x1 + W;
            z[2].Y = z1 + D;
            z[3].X = x1 + W;
            z[3].Y = z1;
            if (R > 0)
            {
                r = new float[] { R, R, R, R };
                PointF[] fillets = new PointF[4];
                z = modFillet.FilletPolygon(z, r, ref fillets);
            }
            bv = new Point3D[z.GetUpperBound(0) + 1];
            tv = new Point3D[z.GetUpperBound(0) + 1];
            for (i = 0; i <= z.GetUpperBound(0); i += 1)
            {
                bv[i] = modFunctions.SetPoint(z[i].X, y1, z[i].Y);
            }
            modFunctions.Transform3D(ref bv, X, Y, unitOrientation, centreX, centreY);
            for (i = 0; i <= z.GetUpperBound(0); i += 1)
            {
                tv[i] = modFunctions.SetPoint(bv[i].X, y1 + H, bv[i].Z);
            }
        }

        #endregion

        #region Method GetHobPoints

        /// <summary>
        /// Ring count from the code: 4 by default, 5 or 6 when it contains 5B/5P or 6B/6P, 2 for
        /// 1000 A and 5 for 1100 RC. m is the margin from the edges. Radius and centres are in
        /// unrotated unit coordinates and are turned later by Rotate.
        /// </summary>
        private void GetHobPoints()
        {
            int m = 75;
            nHobRings = 4;

            // 5 & 6 ring hobs
            if (Strings.InStr(mU.Code, "5B", CompareMethod.Text) > 0 |
                Strings.InStr(mU.Code, "5P", CompareMethod.Text) > 0)
            {
                nHobRings = 5;
            }
            if (Strings.InStr(mU.Code, "6B", CompareMethod.Text) > 0 |
                Strings.InStr(mU.Code, "6P", CompareMethod.Text) > 0)
            {
                nHobRings = 6;
            }

            // 2 ring hob
            if (mU.Code.Equals("1000 A", StringComparison.CurrentCultureIgnoreCase))
            {
                nHobRings = 2;
            }
            if (mU.Code.Equals("1100 RC", StringComparison.CurrentCultureIgnoreCase))
            {
                nHobRings = 5;
            }

            switch (nHobRings - 2)
            {
                case 0:
                    // Two rings on the centre line at quarter widths, radius the least of Width/4,
                    // Depth/2 and 175; Width 300 gives 75.
                    radHob = (int)Math.Round(modFunctions.MinValue(new float[] { mU.Width / 4f, mU.Depth / 2f, 175 }));
                    sPoints = new PointF[2];
                    sPoints[0].X = (mU.Width / 4);
                    sPoints[0].Y = (mU.Depth / 2);
                    sPoints[1].X = (3 * mU.Width / 4);
                    sPoints[1].Y = (mU.Depth / 2);
                    break;
                case 1:
                    break;
                case 2:
                    // Integer division: Width 600 and Depth 600 give (600 - 225) / 4 = 93 for
                    // both, so rings of radius 93 centred 168 in from the edges.
                    var q = ((mU.Width - 3 * m) / 4);
                    var s = ((mU.Depth - 3 * m) / 4);
                    if (q > s)
                    {
                        radHob = s;
                    }
                    else
                    {
                        radHob = q;
                    }
                    sPoints = new PointF[(4)];
                    break;
                case 3:
                    // Five rings, four corners plus a middle one; Width 900 and Depth 600 give 125
                    // and 93, so the radius is 93.
                    float cR = ((mU.Width - 2 * m) / 6);
                    float r2 = ((mU.Depth - 3 * m) / 4);
                    if (cR > r2)
                    {
                        radHob = (int)r2;
                    }
                    else
                    {
                        radHob = (int)cR;
                    }
                    sPoints = new PointF[(5)];
                    sPoints[4].X = mU.Width / 2;
                    sPoints[4].Y = mU.Depth / 2;
                    break;
                case 4:
                    // Six rings: two middle rings on the centre line, each one radius plus m in
                    // from the Depth ends.
                    cR = ((mU.Width - 4 * m) / 6);
                    r2 = ((mU.Depth - 3 * m) / 4);
                    if (cR > r2)
                    {
                        radHob = (int)r2;
                    }
                    else
                    {
                        radHob = (int)cR;
                    }
                    sPoints = new PointF[(6)];
                    sPoints[4].X = mU.Width / 2;
                    sPoints[4].Y = radHob + m;
                    sPoints[5].X = mU.Width / 2;
                    sPoints[5].Y = mU.Depth - (radHob + m);
                    break;
            }
            // Corner rings one radius plus margin in from each corner, for every count of four or
            // more.
            if (nHobRings >= 4)
            {
                sPoints[0].X = (radHob + m);
                sPoints[0].Y = (radHob + m);
                sPoints[1].X = (mU.Width - (radHob + m));
                sPoints[1].Y = (radHob + m);
                sPoints[2].X = (mU.Width - (radHob + m));
                sPoints[2].Y = (mU.Depth - (radHob + m));
                sPoints[3].X = (radHob + m);
                sPoints[3].Y = (mU.Depth - (radHob + m));
            }
        }

        #endregion
        #region Method AddStool

        private void AddStool()
        {
            Point3D[] bv;
            Point3D[] tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            // Stool: four legs FRAME square, a seat block, then a cushion through AddObject. The
            // checked casts throw if the heights do not fit in a short.
            DrawLegs(FRAME, checked((short)(mU.Height - DOORTH)), true);
            GetBlock(ref bv, ref tv, 6, 6, checked((short)(mDatum + mU.Height - 100)), mU.Width - GLASSTH, mU.Depth - GLASSTH, 75);
            AddObjectPlain(bv, tv, true, true, true, ColorIndex:colType.colBASE);
            GetBlock(ref bv, ref tv, 25, 25, checked((short)(mDatum + mU.Height - FRAME)), mU.Width - FRAME, mU.Depth - FRAME, 50);
            AddObject(bv, tv, false);
        }

        #endregion
        #region Method AddTable

        /// <summary>
        /// Table: legs inset 70, or Width/5 for TableR; an apron inset 80 all round and 100 tall; a
        /// 40 top. TableR rounds the apron by half its width and the top by half the unit width.
        /// </summary>
        private void AddTable()
        {
            Point3D[] bv;
            Point3D[] tv;
            double r;
            bv = new Point3D[1];
            tv = new Point3D[1];
            DrawLegs(75, (short)(mU.Height - 40), ShowTop: false, Inset: (short)Math.Round((Code.Equals("TableR", StringComparison.CurrentCultureIgnoreCase))?(mU.Width / 5d):70));
            r = (Code.Equals("TableR", StringComparison.CurrentCultureIgnoreCase))?((mU.Width - 160) / 2f):0;
            GetBlock(ref bv, ref tv, 80, 80, checked((short)(mDatum + mU.Height - 140)), mU.Width - 160, mU.Depth - 160, 100, (float)r);
            AddObjectPlain(bv, tv, true, true, true, ColorIndex:colType.colBASE);
            r = (Code.Equals("TableR", StringComparison.CurrentCultureIgnoreCase))?(mU.Width / 2f):0;
            GetBlock(ref bv, ref tv, 0, 0, checked((short)(mDatum + mU.Height - 40)), mU.Width, mU.Depth, 40, (float)r);
            AddObjectPlain(bv, tv, true, true, true, ColorIndex:colType.colBASE);
        }

        #endregion
        #region Method AddBasinStand

        /// <summary>
        /// Basin stand: two 75-wide end frames, a 75 rail across the top and a glass shelf model at
        /// half height, SPLAY narrower than the unit.
        /// </summary>
        private void AddBasinStand()
        {
            Point3D[] bv;
            Point3D[] tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            GetBlock(ref bv, ref tv, (mU.Width - 75), 0, mDatum, 75, mU.Depth, mU.Height - 75);
            AddObjectPlain(bv, tv, !Worktop, true, false, false, colType.colBASE);
            GetBlock(ref bv, ref tv, 0, 0, mDatum, 75, mU.Depth, mU.Height - 75);
            AddObjectPlain(bv, tv, !Worktop, true, false, false, colType.colBASE);
            GetBlock(ref bv, ref tv, 0, 0, mDatum + mU.Height - 75, mU.Width, mU.Depth, 75);
            AddObjectPlain(bv, tv, true, true, true, ColorIndex:colType.colBASE);
            CModel Model = new CModel();
            Model.CreateAsSubModel("\\GlassShelf", (short)(mU.Width - SPLAY), mU.Depth, GLASSTH, CentreUnitX, CentreUnitY, (short)(mDatum + (short)Math.Round((double)mU.Height / 2)), unitOrientation, -1, "", "");
        }

        #endregion
        #region Method AddGrid

        /// <summary>
        /// Grid: one steel face over the top of the unit block carrying the GridWR graphic.
        /// </summary>
        private void AddGrid()
        {
            Point3D[] bv;
            Point3D[] tv;
            colType icol = colType.colSTEEL;
            bv = new Point3D[1];
            tv = new Point3D[1];
            CPolygon Pgon;
            Pgon = new CPolygon();
            GetBlock(ref bv, ref tv, 0, 0, mDatum, mU.Width, mU.Depth, mU.Height);
            Pgon.Direction = 1;
            Pgon.Shine = 3;
            Pgon.Add4Points(tv[1], tv[2], tv[3], tv[0]);
            AddFace(Pgon, icol, 1, "\\GridWR");
        }

        #endregion
        #region Method AddMirror

        /// <summary>
        /// Mirror on stands: two stand blocks with posts at half depth, then one framed glass for
        /// MIRROR and CHEVAL or three for MIRROR3.
        /// </summary>
        private void AddMirror()
        {
            Point3D[] bv;
            Point3D[] tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            int framesWide;
            int x, W = 0, Height;
            if (Code.Equals("MIRROR3", StringComparison.CurrentCultureIgnoreCase))
            {
                framesWide = 3;
            }
            else
            {
                framesWide = 1;
            }

            if (framesWide == 1)
            {
                x = 0;
                Height = (int)Math.Round(mU.Height / 2f);
            }
            else
            {
                // MIRROR3 places its stands inside the outer panels; Width 1100 gives x = 300 - 25
                // = 275.
                x = (int)Math.Round((3 * (mU.Width - 100) / 10f)) - 25;
                Height = mU.Height - 88;
            }
            GetBlock(ref bv, ref tv, x, 0, mDatum, 100, mU.Depth, 38);
            AddObjectPlain(bv, tv, true, true);
            GetBlock(ref bv, ref tv, x + 25, mU.Depth / 2f - 50, mDatum + 38, 50, 100, Height);
            AddObjectPlain(bv, tv, true, true);
            x = mU.Width - x - 100;
            GetBlock(ref bv, ref tv, x, 0, mDatum, 100, mU.Depth, 38);
            AddObjectPlain(bv, tv, true, true);
            GetBlock(ref bv, ref tv, x + 25, mU.Depth / 2f - 50, mDatum + 38, 50, 100, Height);
            AddObjectPlain(bv, tv, true, true);

            // Main Mirror
            float gT = 38;
            int floor;
            if (Code.Equals("CHEVAL", StringComparison.CurrentCultureIgnoreCase))
            {
                floor = 100;
            }
            else
            {
                floor = FRAME;
            }
            // Per frame: panel position x, width W and height. MIRROR3's main panel is 40% of
            // Width - 100, starting FRAME past the left panel; the side panels are 30% each and
            // FRAME lower. Width 1100 gives a 400 panel at 350 and sides 300 wide.
            for (int j = 1; j <= framesWide; j++)
            {
                switch (j - 1)
                {
                    case 0:                   // Main panel
                        if (framesWide == 1)
                        {
                            x = 75;
                            W = mU.Width - SPLAY;
                        }
                        else
                        {
                            W = (int)Math.Round((4 * (mU.Width - 100) / 10f));
                            x = (int)Math.Round((3 * (mU.Width - 100) / 10f)) + FRAME;
                        }
                        Height = mU.Height - floor;
                        break;
                    case 1: // Left panel
                        x = 0;
                        W = (int)Math.Round((3 * (mU.Width - 100) / 10f));
                        Height = mU.Height - floor - FRAME;
                        break;
                    case 2:// Right panel
                        W = (int)Math.Round((3 * (mU.Width - 100) / 10f));
                        x = mU.Width - W;
                        Height = mU.Height - floor - FRAME;
                        break;
                }
                // Four bars gT square form the frame, then the glass block sits between them.
                GetBlock(ref bv, ref tv, x, mU.Depth / 2f - gT / 2, mDatum + floor + gT, gT, gT, Height - 2 * gT);
                AddObjectPlain(bv, tv, true, true);
                GetBlock(ref bv, ref tv, x + W - gT, mU.Depth / 2f - gT / 2, mDatum + floor + gT, gT, gT, Height - 2 * gT);
                AddObjectPlain(bv, tv, true, true);
                GetBlock(ref bv, ref tv, x, mU.Depth / 2f - gT / 2, mDatum + floor, W, gT, gT);
                AddObjectPlain(bv, tv, true, true);
                GetBlock(ref bv, ref tv, x, mU.Depth / 2f - gT / 2, mDatum + Height + floor - gT, W, gT, gT);
                AddObjectPlain(bv, tv, true, true);
                // Glass
                GetBlock(ref bv, ref tv, x + gT, mU.Depth / 2f - 6, mDatum + floor + gT, W - 2 * gT, 12, Height - 2 * gT);

                // The glass face along z1 takes the base finish and the face along z1 + D carries
                // the mirror graphic.
                CreateFace(bv[3], bv[0], tv[0], tv[3], colType.colBASE, (short)4);
                CreateFace(bv[1], bv[2], tv[2], tv[1], colType.colWHITE, (short)2048, "\\mirror");
            }
        }

        #endregion
        #region Method DrawLegs

        /// <summary>
        /// Four D by D posts, H tall from the datum, Inset from each corner of the unit.
        /// </summary>
        private void DrawLegs(short D, short H, bool ShowTop = false, short Inset = 0)
        {
            Point3D[] bv;
            Point3D[] tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            GetBlock(ref bv, ref tv, Inset, Inset, mDatum, D, D, H);
            AddObjectPlain(bv, tv, ShowTop, true, false, true, colType.colBASE);
            GetBlock(ref bv, ref tv, (short)(mU.Width - D) - Inset, Inset, mDatum, D, D, H);
            AddObjectPlain(bv, tv, ShowTop, true, false, true, colType.colBASE);
            GetBlock(ref bv, ref tv, (short)(mU.Width - D) - Inset, (short)(mU.Depth - D) - Inset, mDatum, D, D, H);
            AddObjectPlain(bv, tv, ShowTop, true, false, true, colType.colBASE);
            GetBlock(ref bv, ref tv, Inset, (short)(mU.Depth - D) - Inset, mDatum, D, D, H);
            AddObjectPlain(bv, tv, ShowTop, true, false, true, colType.colBASE);
        }

        #endregion
        #region Method AddDressingTable

        /// <summary>
        /// Dressing table: drawer pedestals of width (Width - 550) / n for n pedestals; DPDT has
        /// two, DTL and DTR one on their named side. DPDT at Width 1350 gives two 400 pedestals
        /// around a 550 knee space.
        /// </summary>
        private void AddDressingTable()
        {
            Point3D[] bv, tv, sbv, stv;
            PointF[] P;
            bool DrawerLeft = false, DrawerRight = false;
            bv = new Point3D[1];
            tv = new Point3D[1];
            float dWidth;
            int h;
            int bottom;
            sbv = new Point3D[1];
            stv = new Point3D[1];
            CUnit owner;
            int recessWidthL;
            switch (Code)
            {
                case "DPDT":
                    recessWidthL = 2;
                    DrawerLeft = true;
                    DrawerRight = true;
                    break;
                case "DTL":
                    recessWidthL = 1;
                    DrawerLeft = true;
                    break;
                case "DTR":
                    recessWidthL = 1;
                    DrawerRight = true;
                    break;
                default:
                    recessWidthL = 1;
                    break;
            }
            dWidth = (mU.Width - 550) / (float)recessWidthL;
            h = modMain.Room.PLHeight;
            GetBlock(ref bv, ref tv, 0, 0, mDatum, dWidth, mU.Depth, h);
            GetBlock(ref sbv, ref stv, mU.Width - dWidth, 0, mDatum, dWidth, mU.Depth, h);
            // Legs stand at the first two corners of the shrunk carcass outline for a left
            // pedestal and the next two for a right one.
            if (mU.ShowLegs())
            {
                P = getPoints(carcassPoints);
                modFunctions.ShrinkPolygon(ref P, 30);
                if (DrawerLeft)
                {
                    modMain.Scene.AddLeg(P[0].X, mDatum, P[0].Y);
                    modMain.Scene.AddLeg(P[1].X, mDatum, P[1].Y);
                }
                if (DrawerRight)
                {
                    modMain.Scene.AddLeg(P[2].X, mDatum, P[2].Y);
                    modMain.Scene.AddLeg(P[3].X, mDatum, P[3].Y);
                }
            }
            else if (mU.ShowPlinth())
            {
                if (DrawerLeft)
                    AddObjectPlain(bv, tv, false, true, true, ColorIndex:colType.colPLINTH);
                if (DrawerRight)
                    AddObjectPlain(sbv, stv, false, true, true, ColorIndex:colType.colPLINTH);
            }
            // Pedestal height above the plinth; the bodies use it and their fascias sit at z =
            // Depth, DOORTH thick.
            h = (mU.Height - modMain.Room.PLHeight);
            if (DrawerLeft)
            {
                SetSlice(ref bv, ref tv, mDatum + modMain.Room.PLHeight, (short)(mDatum + mU.Height));
                AddObjectPlain(bv, tv, !Worktop, true, false, false, colType.colBASE);
                GetBlock(ref bv, ref tv, 0, mU.Depth, mDatum + modMain.Room.PLHeight, dWidth, DOORTH, h);
                owner = null;
                modMain.FaceBuilder.BuildFacia(bv, tv, GetFace(mU.Face1), GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), false, false, 1f, false, -1, -1, ref owner, false);
            }
            if (DrawerRight)
            {
                SetSlice(ref sbv, ref stv, mDatum + modMain.Room.PLHeight, (short)(mDatum + mU.Height));
                AddObjectPlain(sbv, stv, true, true, false, false, colType.colBASE);
                GetBlock(ref sbv, ref stv, mU.Width - dWidth, mU.Depth, mDatum + modMain.Room.PLHeight, dWidth, DOORTH, h);
                owner = null;
                modMain.FaceBuilder.BuildFacia(sbv, stv, GetFace(mU.Face1), GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), false, false, 1f, false, -1, -1, ref owner, false);
            }
            // A single pedestal gets a 25-wide end panel at the other end of the unit.
            if (recessWidthL == 1)
            {
                if (DrawerLeft)
                    GetBlock(ref bv, ref tv, mU.Width - 25, 0, mDatum, 25, mU.Depth, mU.Height);
                else
                    GetBlock(ref bv, ref tv, 0, 0, mDatum, 25, mU.Depth, mU.Height);
                AddObjectPlain(bv, tv, !Worktop, true, false, false, colType.colBASE);
            }
            // A 100-tall top rail over the knee space, 25 short of full depth, running between the
            // pedestals or between a pedestal and the end panel.
            bottom = (short)(mDatum + mU.Height) - 100;
            if (recessWidthL == 2)
                GetBlock(ref bv, ref tv, dWidth, 0, bottom, mU.Width - 2 * dWidth, mU.Depth - 25, 100);
            else if (DrawerLeft)
                GetBlock(ref bv, ref tv, dWidth, 0, bottom, mU.Width - dWidth - 25, mU.Depth - 25, 100);
            else
                GetBlock(ref bv, ref tv, 25, 0, bottom, mU.Width - dWidth, mU.Depth - 25, 100);
            AddObjectPlain(bv, tv, !Worktop, true, false, false, colType.colBASE);

        }

        #endregion
        #region Method AddBasketUnit

        /// <summary>
        /// Basket unit: open-end carcass, then two baskets stacked under a top rail hr tall. Height
        /// 720, PLHeight 150 and hr 80 give baskets 170 tall.
        /// </summary>
        private void AddBasketUnit()
        {
            int hr;

            int bHt;
            int top;
            AddOpenEnd();
            if (Code.Equals("500 WBU DL", StringComparison.CurrentCultureIgnoreCase))
            {
                hr = TopDrawerHeight();
            }
            else
            {
                hr = 80;
            }

            bHt = (mU.Height - modMain.Room.PLHeight - hr - SPLAY) / 2;
            // The first basket's top is FRAME below the rail; the second sits bHt + FRAME lower.
            top = (short)(mDatum + mU.Height) - hr - FRAME;
            AddBasket(top, bHt);
            AddBasket(top - bHt - FRAME, bHt);

        }

        #endregion
        #region Method AddTexturedObject

        /// <summary>
        /// Every face of the carcass prism gets Face1 as texture at 500 spacing. Top and base use
        /// the first four ring points, so the carcass outline needs at least four.
        /// </summary>
        private void AddTexturedObject()
        {
            Point3D[] v1, v2;
            int i;
            v1 = new Point3D[1];
            v2 = new Point3D[1];
            GetSliceC(ref v1, ref v2);
            SetSlice(ref v1, ref v2, this[false], Top);
            TFinish finish = mU.Finish;
            finish.Texture = mU.Face1;
            finish.SpacingY = 500;
            finish.SpacingX = 500;
            var cpNow = new CPolygon(v2[0], v2[1], v2[2], v2[3]);
            cpNow.Direction = 1;
            cpNow.Flags = 68;
            cpNow.SetFinish(finish, true, true);
            modMain.Scene.AddFace(cpNow, true);
            cpNow = null;
            cpNow = new CPolygon(v1[0], v1[1], v1[2], v1[3]);
            cpNow.Direction = -1;
            cpNow.Flags = 68;
            cpNow.SetFinish(finish, true, true);
            modMain.Scene.AddFace(cpNow, true);
            cpNow = null;
            for (i = 0; i <= v2.GetUpperBound(0); i += 1)
            {
                int k;
                if (i == v2.GetUpperBound(0))
                {
                    k = 0;
                }
                else
                {
                    k = i + 1;
                }

                cpNow = new CPolygon(v1[i], v1[k], v2[k], v2[i]);
                cpNow.Flags = 68;
                cpNow.SetFinish(finish, true, true);
                modMain.Scene.AddFace(cpNow, true);
                cpNow = null;
            }
        }

        #endregion
        #region Method AddTV

        /// <summary>
        /// TV box: black top and base; side 1 shows Face1, the last side Face2, the rest stay
        /// black.
        /// </summary>
        private void AddTV()
        {
            Point3D[] v1, v2;
            int i;
            v1 = new Point3D[1];
            v2 = new Point3D[1];
            GetSliceC(ref v1, ref v2);
            SetSlice(ref v1, ref v2, this[false], Top);
            //all black
            AddTop(v2, colType.colBLACK);
            AddBase(v1, colType.colBLACK);
            for (i = 0; i <= v2.GetUpperBound(0); i += 1)
            {
                int k;
                if (i == v2.GetUpperBound(0))
                {
                    k = 0;
                }
                else
                {
                    k = i + 1;
                }

                //TV buttons most to the front and the wooden bit most to the back.
                if (i == 1)
                {
                    CreateFace(v1[i], v1[k], v2[k], v2[i], colType.colWHITE, (short)0, Strings.Trim(mU.Face1));
                }
                else
                    if (i == v2.GetUpperBound(0))
                {
                    CreateFace(v1[i], v1[k], v2[k], v2[i], colType.colWHITE, (short)0, Strings.Trim(mU.Face2));
                }
                else
                {
                    CreateFace(v1[i], v1[k], v2[k], v2[i], colType.colBLACK, (short)0);
                }
            }
        }

        #endregion
        #region Method AddRadio

        /// <summary>
        /// Radio box in a fixed beech finish at 375 spacing; side 1 shows Face1 on white.
        /// </summary>
        private void AddRadio()
        {
            Point3D[] v1, v2;
            int i;
            var cpNow = default(CPolygon);
            v1 = new Point3D[1];
            v2 = new Point3D[1];
            GetSliceC(ref v1, ref v2);
            SetSlice(ref v1, ref v2, this[false], Top);
            TFinish finish;
            finish = new TFinish();
            finish.Colour = Information.RGB(249, 217, 154);
            finish.Texture = "\\beech";
            finish.SpacingY = 375;
            finish.SpacingX = 375;
            cpNow = new CPolygon(v2[0], v2[1], v2[2], v2[3]);
            cpNow.Direction = 1;
            cpNow.Flags = 68;
            cpNow.SetFinish(finish, true, true);
            modMain.Scene.AddFace(cpNow, true);
            cpNow = null;
            cpNow = new CPolygon(v1[0], v1[1], v1[2], v1[3]);
            cpNow.Direction = -1;
            cpNow.Flags = 68;
            cpNow.SetFinish(finish, true, true);
            modMain.Scene.AddFace(cpNow, true);
            cpNow = null;
            for (i = 0; i <= v2.GetUpperBound(0); i += 1)
            {
                int k;
                if (i == v2.GetUpperBound(0))
                {
                    k = 0;
                }
                else
                {
                    k = i + 1;
                }

                cpNow = new CPolygon(v1[i], v1[k], v2[k], v2[i]);
                if (i == 1)
                {
                    cpNow.SetFinish(colType.colWHITE, false, true);
                    cpNow.Graphic = mU.Face1;
                }
                else
                {
                    cpNow.Flags = 68;
                    cpNow.SetFinish(finish, true, true);
                }
                modMain.Scene.AddFace(cpNow, true);
                cpNow = null;
            }
        }

        #endregion
        #region Method AddBasket

        /// <summary>
        /// Baskets shorter than FRAME are skipped. The body is inset 50 from the sides; the rim is
        /// 30 tall with an inset of 25 at the top.
        /// </summary>
        private void AddBasket(int top, int ht)
        {
            Point3D[] bv;
            Point3D[] tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            if (ht < FRAME)
            {
                return;
            }
            GetBlock(ref bv, ref tv, 50, 50, top - ht, mU.Width - 100, mU.Depth - 100, ht);
            AddObject(bv, tv, true);
            GetBlock(ref bv, ref tv, 25, 25, top - FRAME, mU.Width - FRAME, mU.Depth - 25, 30);
            AddObjectPlain(bv, tv, true, true, ColorIndex:colType.colWICKER);
        }

        #endregion
        #region Method AddPost

        /// <summary>
        /// Posts fill the plan outline from the overall bottom to the top; the code picks the
        /// finish: PilU becomes a fascia, WALLP wall, the tile codes tile, BRICKP brick, others the
        /// base finish.
        /// </summary>
        private void AddPost()
        {
            Point3D[] bv, tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            GetSlice(ref bv, ref tv);
            SetSlice(ref bv, ref tv, this[false], Top);
            if (Code.Equals("PilU", StringComparison.CurrentCultureIgnoreCase))
            {
                CUnit owner = null;
                modMain.FaceBuilder.BuildFacia(bv, tv, Strings.Trim(mU.Face1), GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), false, false, 1f, false, -1, -1, ref owner, false);
            }
            else if (Code.Equals("WALLP", StringComparison.CurrentCultureIgnoreCase))
            {
                AddObjectPlain(bv, tv, true, true, false, false, colType.colWALL);
            }
            else if (Code.Equals("TILEP", StringComparison.CurrentCultureIgnoreCase) || Code.Equals("TILERP", StringComparison.CurrentCultureIgnoreCase) || Code.Equals("TILEBP", StringComparison.CurrentCultureIgnoreCase))
            {
                AddObjectPlain(bv, tv, true, true, ColorIndex:colType.colTILE);
            }
            else if (Code.Equals("BRICKP", StringComparison.CurrentCultureIgnoreCase))
            {
                AddObjectPlain(bv, tv, true, true, false, false, colType.colBRICK);
            }
            else
            {
                AddObjectPlain(bv, tv, true, true);
            }
        }

        #endregion
        #region Method AddSlope

        /// <summary>
        /// Slope piece hanging from the datum: underside corners 0 and 3 at datum - Height, corners
        /// 1 and 2 at datum - ExtraDim, top at the datum. slopeIntersetctionCalculation rebuilds
        /// the same underside to clip units.
        /// </summary>
        private void AddSlope()
        {
            Point3D[] bv, tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            GetSlice(ref bv, ref tv);
            SetSlice(ref bv, ref tv, (short)(mDatum - mU.Height), (short)mDatum);
            bv[1].Y = (short)(mDatum - mU.ExtraDim) - 0.1f;//An attempt to reduce z fighting
            bv[2].Y = (short)(mDatum - mU.ExtraDim) - 0.1f;

            zfightingOffset(ref bv, ref tv);
            AddObjectPlain(bv, tv, true, true, false, false, colType.colWALL);
        }

        /// <summary>
        /// Pushes each vertex 0.1 away from the carcass centroid in x and in z, so the piece sits
        /// just outside faces that share its position.
        /// </summary>
        private void zfightingOffset(ref Point3D[] bv, ref Point3D[] tv)
        {
            //calc centroid, 
            Vec2 centroid = carcassCentroid();
            float off = 0.1f;
            for (int k = 0; k < bv.Length; k++)
            {
                if (bv[k].X > centroid.X)
                {
                    bv[k].X = bv[k].X + off;
                    tv[k].X = tv[k].X + off;
                }
                else
                {
                    bv[k].X = bv[k].X - off;
                    tv[k].X = tv[k].X - off;
                }
                if(bv[k].Z>centroid.Y)
                {
                    bv[k].Z = bv[k].Z + off;
                    tv[k].Z = tv[k].Z + off;
                }
                else
                {
                    bv[k].Z = bv[k].Z - off;
                    tv[k].Z = tv[k].Z - off;
                }
            }
        }

        #endregion
        #region Method AddFiller

        /// <summary>
        /// Filler from the unit's top to the ceiling; nothing is built when the top is already
        /// above the room height.
        /// </summary>
        private void AddFiller()
        {
            Point3D[] bv;
            Point3D[] tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            if (Top > modMain.Room.Height)
            {
                return;
            }
            colType icol;
            if ((modMain.Room.Flags & 8) > 0)
            {
                icol = colType.colWALL;
            }
            else
            {
                icol = colType.colBASE;
            }
            GetSliceP(ref bv, ref tv);
            SetSlice(ref bv, ref tv, Top, (int)Math.Round(modMain.Room.Height));
            AddTop(tv, icol, false);
            AddSides(bv, tv, ColorIndex:icol, RotateTexture:(modMain.Room.Flags & 16) > 0);
        }

        #endregion
        #region Method AddArch

        /// <summary>
        /// Arch under the datum: a circular curve from the springing at datum - Height, x = 0, to
        /// the crown at mid-width 25 below the datum, mirrored for the right half and copied at z =
        /// Depth. The rise is capped at half the width, which makes a semicircle. Width 1000 with a
        /// 375 rise gives chord 625, a = asin(0.8) and radius 625 / 1.2, about 521.
        /// </summary>
        private void AddArch()
        {
            int np1, i;
            Point3D[] bv;
            Point3D[] tv;
            np1 = 49;
            bv = new Point3D[(np1) + 1];
            tv = new Point3D[(np1) + 1];
            colType icol;
            if (mU.Code.Equals("ARCHW", StringComparison.CurrentCultureIgnoreCase))
            {
                icol = colType.colWALL;
            }
            else
            {
                icol = colType.colRAIL;
            }
            Point3D S = modFunctions.SetPoint(0, (short)(mDatum - mU.Height), 0);
            Point3D F = modFunctions.SetPoint(mU.Width / 2f, mDatum - 25, 0);
            if ((F.Y - S.Y) > mU.Width / 2f)
            {
                F.Y = S.Y + mU.Width / 2f;
            }
            float dist = modFunctions.Distance3D(S, F);
            // a is the chord's angle from vertical; the circle centre lies R straight below the
            // crown.
            double a = modFunctions.ArcSin((F.X - S.X) / dist);
            float R = dist / (float)(2 * Math.Cos(a));
            float yc = F.X;
            float xc = F.Y - R;
            double s1 = 2 * a - (Math.PI / 2);

            // Calculate points on arc (at 15 degree increments)
            for (i = 0; i <= 12; i += 1)
            {
                a = s1 + i * ((Math.PI / 2) - s1) / 12;
                bv[i] = modFunctions.SetPoint((float)(yc - R * Math.Cos(a)), (float)(xc + R * Math.Sin(a)), 0);
            }
            // The right half mirrors the left about mid-width, in reverse order so the ring runs
            // on round the curve.
            for (i = 13; i <= 24; i += 1)
            {
                bv[i] = bv[24 - i];
                bv[i].X = mU.Width - bv[i].X;
            }
            // Points 25 to 49 repeat 24 down to 0 at z = Depth, closing a 50-point ring.
            for (i = 25; i <= np1; i += 1)
            {
                bv[i] = bv[np1 - i];
                bv[i].Z = mU.Depth;
            }
            //Reset to suit appereance on the screen at this orientation
            modFunctions.Transform3D(ref bv, X, Y, unitOrientation, centreX, centreY);
            // tv is the same ring at the datum, giving the flat top of the arch.
            for (i = 0; i <= np1; i += 1)
            {
                tv[i] = bv[i];
                tv[i].Y = mDatum;
            }
            // Faces between the arch ring and the datum ring: the curved soffit and the panels up
            // to the datum.
            for (i = 0; i <= (np1); i += 1)
            {
                int k;
                if (i == np1)
                {
                    k = 0;
                }
                else
                {
                    k = i + 1;
                }
                CreateFace(tv[i], tv[k], bv[k], bv[i], icol, (short)4);
            }
            for (i = 0; i <= 23; i += 1)
            {
                // Left side
                CreateFace(tv[i], tv[np1 - i], tv[np1 - i - 1], tv[i + 1], icol);
                // Right Side
                CreateFace(bv[i], bv[i + 1], bv[np1 - i - 1], bv[np1 - i], icol);
            }

        }

        #endregion
        #region Method FlattenPoints

        /// <summary>
        /// One Points index per entry: corners always, curved runs only with includeBezier, taking
        /// the middle index, e.g. index 1 of a three-index run. An outline with no qualifying entry
        /// still yields a one-element array holding 0.
        /// </summary>
        private int[] FlattenPoints(int[][] points, bool includeBezier = false)
        {
            int tPts = 0;
            int[] iP = new int[1];

            foreach (int[] ips in points)
            {

                if (ips.Length == 1 | includeBezier)
                {
                    iP = (int[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(iP, new int[tPts + 1]);
                    iP[tPts] = ips[(int)Math.Round(Math.Floor((double)ips.Length / 2))];
                    tPts = tPts + 1;
                }

            }
            return iP;
        }

        /// <summary>
        /// Splits an outline into groups of itemsPerItem corners, keeping curved entries in the
        /// group they fall in; eight corners give two groups of four.
        /// </summary>
        private int[][][] SplitPoints(int[][] points, int itemsPerItem = 4)
        {
            int itemCount = 0;
            int segment = 0;
            int i = 0;
            int[][][] segments = new int[1][][];

            foreach (int[] ips in points)
            {
                // A new group starts only when another entry arrives after the count reached
                // itemsPerItem, so curved entries after the last corner of a group stay in it.
                if (i == itemsPerItem)
                {
                    i = 0;
                    segment = segment + 1;
                    itemCount = 0;
                    segments = (int[][][])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(segments, new int[segment + 1][][]);
                }
                segments[segment] = (int[][])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(segments[segment], new int[itemCount + 1][]);
                segments[segment][itemCount] = ips;
                itemCount = itemCount + 1;
                if (ips.Length == 1)
                {
                    i = i + 1;
                }
            }
            return segments;
        }
        #endregion
        #region Method GetFace

        /// <summary>
        /// With flag bit 1024, a suffix is added for the first of flag bits 2048, 16384, 4096 and
        /// 8192 that is set, and a trailing * stays at the end: with 2048, \Door* becomes
        /// \DoorMH$*.
        /// </summary>
        private string GetFace(string FaceName)
        {
            string fN = Strings.Trim(FaceName);
            bool fStar = false;

            if ((mU.Flags & 1024) != 0)
            {
                if (Strings.Right(fN, 1).Equals("*", StringComparison.CurrentCultureIgnoreCase))
                {
                    fStar = true;
                    fN = Strings.Left(fN, Strings.Len(fN) - 1);
                }
                if ((mU.Flags & 2048) > 0)
                {
                    fN = fN + "MH$";
                }
                else if ((mU.Flags & 16384) > 0)
                {
                    fN = fN + "MF$";
                }
                else if ((mU.Flags & 4096) > 0)
                {
                    fN = fN + "GH$";
                }
                else if ((mU.Flags & 8192) > 0)
                {
                    fN = fN + "G8$";
                }

                if (fStar)
                {
                    fN = fN + "*";
                }
            }
            return fN;
        }

        #endregion
        #region Method AddObject

        /// <summary>
        /// Soft or wicker box: beds and stools use Face2 on top and Face1 on every side, wicker
        /// units fixed wicker graphics, other codes the default colour slot and no graphic.
        /// </summary>
        private void AddObject(Point3D[] bv, Point3D[] tv, bool ShowBase)
        {
            colType icol = default(colType);

            string fN = "", fB = "";

            switch (Code)
            {
                case "BED":
                case "DIVAN":
                case "Stool":
                    icol = colType.colAPP;
                    fN = Strings.Trim(mU.Face2);
                    fB = Strings.Trim(mU.Face1);
                    break;

                case "500 WBU":
                case "500 WBU DL":
                    icol = colType.colWICKER;
                    fN = "\\wickertop";
                    fB = "\\wicker";
                    break;

            }
            AddTop(tv, icol, false, fN);
            if (ShowBase)
            {
                AddBase(bv, icol, true);
            }
            AddSides(bv, tv, icol, RotateTexture:false, TextureSides:false, Graphic:fB, GraphicOnAllSides:true);
        }

        #endregion
        #region Method AddMidway

        /// <summary>
        /// Band 200 tall directly under the overall bottom, with the midway graphic on one side.
        /// </summary>
        private void AddMidway()
        {
            Point3D[] bv;
            Point3D[] tv;
            const int TH = 200;
            bv = new Point3D[1];
            tv = new Point3D[1];
            int bottom;
            bottom = this[false];
            GetSliceC(ref bv, ref tv);
            SetSlice(ref bv, ref tv, bottom - TH, bottom);
            AddBase(bv);
            AddSides(bv, tv, Graphic:"\\midway");
        }

        #endregion

        #region Method GetFinishSlidingDoorFrame

        /// <summary>
        /// this is intended as a compromise method due to the fact that the sliding door has legacy support
        /// </summary>
        /// <returns></returns>
        public TFinish GetFinishSlidingDoorFrame()
        {
            if (mU.isLegacySlidingDoor()) {
                return GetFinish(colType.colBASE);
            } else {
                return mU.FinishF[mU.FinishF.Count - 1];
            }
        }
        #endregion 
        #region Method GetFinish

        /// <summary>
        /// The unit's own finish when flag bit 8388608 is set, for base-like slots, for steel on
        /// chimney hoods and for rail on ARCH; FinishF[0] for doors when flag bit 16777216 is set;
        /// otherwise the default finish for the slot from cMan.
        /// </summary>
        public TFinish GetFinish(colType iCol)
        {
            switch (iCol)
            {
                case colType.colSTEEL:
                    if (mU.ChimneyHood())
                    {
                        if ((mU.Flags & 8388608) > 0)
                        {
                            return mU.Finish;
                        }
                    }
                    break;

                case colType.colRAIL:
                    if (mU.Code.Equals("ARCH",StringComparison.CurrentCultureIgnoreCase)){
                        if ((mU.Flags & 8388608) > 0)
                        {
                            return mU.Finish;
                        }
                    }
                    break;
                case colType.colBASE:
                case colType.colBRICK:
                case colType.colWALL:
                case colType.colTILE:
                case colType.colBOARD:
                case colType.colSOCKETS:
                case colType.colRADIATOR:
                    if ((mU.Flags & 8388608) > 0)
                    {
                        return mU.Finish;
                    }
                    break;

                case colType.colUDOOR:
                    if ((mU.Flags & 16777216) > 0)
                    {
                        return mU.FinishF[0];
                    }
                    break;

            }
            return modMain.cMan.get_Finish(iCol);
        }

        /// <summary>
        /// List form of GetFinish for the fascia builder; the door slot returns the unit's whole
        /// FinishF list, the others a single entry.
        /// </summary>
        protected List<TFinish> GetFinishF(colType iCol)
        {
            List<TFinish> finishF = new List<TFinish>();
            switch (iCol)
            {
                case colType.colSTEEL:
                    if (mU.ChimneyHood())
                    {
                        if ((mU.Flags & 8388608) > 0)
                        {
                            finishF.Add (mU.Finish);
                            return finishF;
                        }
                    }
                    break;

                case colType.colRAIL:
                    if (mU.Code.Equals("ARCH", StringComparison.CurrentCultureIgnoreCase))
                    {
                        if ((mU.Flags & 8388608) > 0)
                        {
                            finishF.Add(mU.Finish);
                            return finishF;
                        }
                    }
                    break;
                case colType.colBASE:
                case colType.colBRICK:
                case colType.colWALL:
                case colType.colTILE:
                case colType.colBOARD:
                case colType.colSOCKETS:
                case colType.colRADIATOR:
                    if ((mU.Flags & 8388608) > 0)
                    {
                        finishF.Add(mU.Finish);
                        return finishF;
                    }
                    break;

                case colType.colUDOOR:
                    if ((mU.Flags & 16777216) > 0)
                    {
                        return mU.FinishF;
                    }
                    break;

            }
            finishF.Add(modMain.cMan.get_Finish(iCol));
            return finishF;
        }

        /// <summary>
        /// -1 for codes containing BF or starting with TG; otherwise the unit's own door style when
        /// flag bit 16777216 is set, else the current default.
        /// </summary>
        protected short GetDoorStyleIndex()
        {
            if (this.Code.Contains("BF") | this.Code.StartsWith("TG")) return -1;
            short di = modMain.cMan.DoorStyleIndex;
            if ((mU.Flags & 16777216) > 0)  di = mU.DoorStyleIndex;
            return di;
        }
        // items using custom doortypes:
        //doors, already covered in unitclass
        //TG, no doors
        //BF, bifold and flat bifolds, they always require a specific door
        //TGW, no doors

        #endregion
        #region Method CreateFace

        protected void CreateFace(Point3D v1, Point3D v2, Point3D v3, Point3D v4, colType colType, short Flags = 0, string Graphic = "")
        {
            // Flags 4 or 8 force the finish colour, a finish with Rotated 2 adds flag 64, and
            // steel and tile faces get Shine 3.
            bool forceCol;
            CPolygon cpNow;
            forceCol = (Flags & 4) > 0 | (Flags & 8) > 0;
            cpNow = new CPolygon(v1, v2, v3, v4);
            cpNow.SetFinish(GetFinish(colType), forceCol, true);
            TFinish testing = GetFinish(colType);
            if (testing.Rotated == 2) Flags |= 64;
            cpNow.Graphic = Graphic;
            cpNow.Flags = Flags;
            if (colType == LORDETRA.colType.colSTEEL | colType == LORDETRA.colType.colTILE)
            {
                cpNow.Shine = 3;
            }
            modMain.Scene.AddFace(cpNow, true);
            return;
        }

        /// <summary>
        /// Unlike CreateFace, ORs Flags into the polygon's existing flags, so bits set by the
        /// caller, such as the splashback's 1, are kept.
        /// </summary>
        protected void AddFace(CPolygon pgon, colType colType, short Flags = 0, string Graphic = "", bool DisableReflection = true)
        {
            bool forceTex;
            bool forceCol;
            TFinish finB;
            finB = GetFinish(colType);
            if (finB.Rotated == 2)
            {
                Flags = (short)(Flags | 64);
            }
            forceTex =  (Flags & 4) > 0;
            forceCol = (Flags & 8) > 0;
            forceCol = (Flags & 4) > 0 | (Flags & 8) > 0;
            pgon.SetFinish(GetFinish(colType), forceCol, DisableReflection);
            pgon.Graphic = Graphic;
            pgon.Flags |= Flags;
            modMain.Scene.AddFace(pgon, true);
        }

        /// <summary>
        /// Top ring in the given order with Direction 1. Textured tops take flag 4 and a grain
        /// rotation; tiles set flag 8 and TileTop instead; ChoppingB and ShowerBoard add 512; Table
        /// adds shine.
        /// </summary>
        private void AddTop(Point3D[] tv, colType colType = LORDETRA.colType.colBASE, bool TextureTop = true, string Graphic = "")
        {
            CPolygon pgon = new CPolygon();
            pgon.Direction = 1;
            for (int i = 0; i <= tv.GetUpperBound(0); i++)
            {
                pgon.AddPointV(tv[i]);
            }
            short Flags = default(short);
            if (TextureTop)
            {
                Flags = 4;
                pgon.TextureRotation = TextureRotation(colType);
            }
            else
            {
                pgon.Direction = 1;
            }
            if (colType == LORDETRA.colType.colTILE)
            {
                pgon.Shine = 3;
                pgon.TileTop = true;
                Flags = 4 + 4;
            }
            if (this.Code.Equals("ChoppingB", StringComparison.CurrentCultureIgnoreCase) | this.Code.Equals("ShowerBoard", StringComparison.CurrentCultureIgnoreCase))
            {
                Flags = (short)(Flags | 512);
            }
            if (this.Code.Equals("Table", StringComparison.CurrentCultureIgnoreCase))
            {
                pgon.Shine = 3;
            }
            AddFace(pgon, colType, Flags, Graphic);
        }

        /// <summary>
        /// Base ring in reverse order with Direction -1, so its winding is opposite the top's.
        /// </summary>
        protected void AddBase(Point3D[] bv, colType colType = LORDETRA.colType.colBASE, bool TextureBottom = true, string Graphic = "")
        {
            CPolygon pgon = new CPolygon();
            pgon.Direction = -1;
            for (int i = bv.GetUpperBound(0); i >= 0; i += -1)
            {
                pgon.AddPointV(bv[i]);
            }
            short Flags = default(short);
            if (TextureBottom)
            {
                Flags = 4;
                pgon.TextureRotation = TextureRotation(colType);
            }
            AddFace(pgon, colType, Flags, Graphic);
        }

        /// <summary>
        /// One quad per ring edge from vertex i to i + 1, wrapping to 0. Tile and brick sides use
        /// flag 8, others 4. The graphic goes on edge n - 2 unless GraphicOnAllSides; for a
        /// four-corner GetBlock ring that is edge 1, the z1 + D side. Tile adds flag 32 from edge 2
        /// on, and it stays set for the later edges.
        /// </summary>
        protected void AddSides(Point3D[] bv, Point3D[] tv, colType ColorIndex = colType.colBASE, bool RotateTexture = false, bool TextureSides = true, string Graphic = "", bool GraphicOnAllSides = false)
        {
            short Flags = default(short);
            if (TextureSides)
            {
                if (ColorIndex == colType.colTILE | ColorIndex == colType.colBRICK)
                {
                    Flags = 8;
                }
                else
                {
                    Flags = 4;
                }
            }
            bool wallp = RotateTexture;
            TFinish finSi = GetFinish(ColorIndex);
            if (wallp | finSi.Rotated == 2) Flags |= 64;
            for (int i = 0; i <= tv.GetUpperBound(0); i += 1)
            {
                string graph;
                if (GraphicOnAllSides)
                {
                    graph = Graphic;
                }
                else if (i == tv.GetUpperBound(0) - 2)
                {
                    graph = Graphic;
                }
                else
                {
                    graph = "";
                }
                if (ColorIndex == colType.colTILE & i >= 2)
                {
                    Flags = (short)(Flags | 32);
                }
                int j;
                if (i == tv.GetUpperBound(0))
                {
                    j = 0;
                }
                else
                {
                    j = i + 1;
                }
                CreateFace(bv[i], bv[j], tv[j], tv[i], ColorIndex, Flags, graph);
            }
        }

        /// <summary>
        /// Legs when the unit shows legs; otherwise, when a plinth is shown, a plinth PLHeight tall
        /// from the datum for base units, or a rail of lRailHeight directly under the carcass for
        /// others.
        /// </summary>
        private void AddPlinth(bool ShowTop = false)
        {
            if (mU.ShowLegs())
            {
                AddLegs();
            }
            else
            {
                if (mU.ShowPlinth())
                {
                    Point3D[] bv, tv;
                    bv = new Point3D[1];
                    tv = new Point3D[1];
                    int bottom;
                    int top;
                    colType icol;
                    if ((mU.Flags & 1) > 0)
                    {
                        bottom = mDatum;
                        top = mDatum + modMain.Room.PLHeight;
                        icol = colType.colPLINTH;
                    }
                    else
                    {
                        bottom = Top - mU.Height - modMain.Room.lRailHeight;
                        top = (bottom + modMain.Room.lRailHeight);
                        icol = colType.colRAIL;
                    }
                    GetSliceP(ref bv, ref tv);
                    SetSlice(ref bv, ref tv, bottom, top);
                    AddObjectPlain(bv, tv, ShowTop, true, true, true, icol);
                }
            }
        }

        /// <summary>
        /// The legs stand at the carcass corners, those of the Plans block unless the unit hands in
        /// its own, shrunk by 30.
        /// </summary>
        protected void AddLegs(PointF[] p = null)
        {
            // Units narrower or shallower than SPLAY get no legs.
            if (mU.Depth < SPLAY | mU.Width < SPLAY)
            {
                return;
            }
            p = p ?? getPoints(carcassPoints);
            // Blind corners and 290 OE codes drop point 2 of the outline before it is shrunk.
            if (mU.BlindCorner())
            {
                modFunctions.RemovePoint(ref p, 2);
            }
            if (Strings.InStr(this.Code, "290 OE", CompareMethod.Text) > 0)
            {
                modFunctions.RemovePoint(ref p, 2);
            }
            modFunctions.ShrinkPolygon(ref p, 30);
            for (int i = 0; i <= p.GetUpperBound(0); i += 1)
            {
                modMain.Scene.AddLeg(p[i].X, mDatum, p[i].Y);
            }
            // Units wider than 600 that are not square corners get a fifth leg at the centre.
            if (mU.Width > 600 & !mU.SquareCorner())
            {
                modMain.Scene.AddLeg(CentreUnitX, mDatum, CentreUnitY);
            }
        }

        /// <summary>
        /// Carcass prism between bot and top. Colour slot: door finish for corner posts, board for
        /// ChoppingB and ShowerBoard, radiator or sockets by code prefix; later tests override
        /// earlier ones.
        /// </summary>
        private void AddCarcass(int bot, int top, bool TextureTop = false) 
        {
            Point3D[] bv, tv;

            bv = new Point3D[1];
            tv = new Point3D[1];
            colType icol;
            if (mU.CornerPost())
            {
                icol = colType.colUDOOR;
            }
            else
            {
                icol = colType.colBASE;
            }
            if (mU.Code.Equals("ChoppingB", StringComparison.CurrentCultureIgnoreCase) | mU.Code.Equals("ShowerBoard", StringComparison.CurrentCultureIgnoreCase))
            {
                icol = colType.colBOARD;
            }
            if (mU.Code.StartsWith("Radiator"))
            {
                icol = colType.colRADIATOR;
            }
            if (mU.Code.StartsWith("Socket"))
            {
                icol = colType.colSOCKETS;
            }
            GetSliceC(ref bv, ref tv);
            // Sloped units with a slope set lower their top at left and right by ExtraDim and
            // ExtraDim2.
            if (mU.UType() == UnitTypes.utSlopedUnit & (mU.ExtraDim > 0 | mU.ExtraDim2 > 0))
            {
                SetSlice(ref bv, ref tv, bot, top, mU.ExtraDim, mU.ExtraDim2);
            }
            else
            {
                SetSlice(ref bv, ref tv, bot, top);
            }
            if (mU.Code.Equals("ChoppingB", StringComparison.CurrentCultureIgnoreCase) | mU.Code.Equals("ShowerBoard", StringComparison.CurrentCultureIgnoreCase) | mU.Code.Equals("", StringComparison.CurrentCultureIgnoreCase))
            {
                AddTop(tv, icol, TextureTop, Strings.Trim(mU.Face1));
            }
            else
            {
                AddTop(tv, icol, TextureTop);
            }
            AddBase(bv, icol);
            if (mU.Code.Equals("Raditor", StringComparison.CurrentCultureIgnoreCase))
            {
                AddSides(bv, tv, icol, Graphic:Strings.Trim(mU.Face2), GraphicOnAllSides:true);
            }
            else if(fasciaPoints.Length==0 &!(mU.Code.Equals("ChoppingB", StringComparison.CurrentCultureIgnoreCase)) &!(mU.Code.Equals("ShowerBoard", StringComparison.CurrentCultureIgnoreCase)))
            {
                // Without fascias the carcass sides carry Face1 on edge n - 2, standing in for a
                // front.
                AddSides(bv, tv, icol, Graphic:Strings.Trim(mU.Face1));
            }
            else
            {
                AddSides(bv, tv, icol);
            }

        }

        /// <summary>
        /// Builds fascias from the first two fascia groups, with Face1 and Face2, and returns true
        /// when the builder reports drawing either. For a sloped unit whose first group has at most
        /// four corners the front follows the slope, with st = 1 - min(ExtraDim, ExtraDim2) / (top
        /// - bot); 100 over 700 gives about 0.857. The second group is never sloped.
        /// </summary>
        private bool AddFascias(int bot, int top, bool ShowReflections = false,bool toggleable=false,bool slidingdoor = false)
        {
            bool blnReturn = false;
            if (fasciaPoints.Length != 0)
            {
                Point3D[] bv, tv;
                bv = new Point3D[1];
                tv = new Point3D[1];
            
                float st;
                int sLong, sShort;
                CUnit owner;

                GetSliceF(ref bv, ref tv,0);
                st = 1f;
                sLong = 0;
                sShort = 0;
                if (mU.UType() == UnitTypes.utSlopedUnit & (bv.GetUpperBound(0) < 4) & (mU.ExtraDim > 0 | mU.ExtraDim2 > 0))
                {
                    sLong = mU.ExtraDim;
                    sShort = mU.ExtraDim2;
                    st = (float)(1 - (Math.Min(sLong, sShort) / (double)(top - bot)));
                }

                SetSlice(ref bv, ref tv, bot, top, sLong, sShort);
                owner = this;
                if (modMain.FaceBuilder.BuildFacia(bv, tv, GetFace(mU.Face1), GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), HandDoor, ShowReflections, st, toggleable, top, bot, ref owner, slidingdoor))
                {
                    blnReturn = true;
                }
                
	            if (GetSliceF(ref bv, ref tv, 1)) {
    	            SetSlice(ref bv, ref tv, bot, top);
    	            owner = this;
    	            if(modMain.FaceBuilder.BuildFacia(bv, tv, GetFace(mU.Face2), GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), HandDoor, ShowReflections, st, toggleable, top, bot, ref owner, slidingdoor)) {
    	                blnReturn = true;
    	            }
    	        }
            }
            return blnReturn;
        }

        /// <summary>
        /// Appliance as a sub-model: hot plate and dock codes use Face2, others Face1 with H
        /// appended when handed. Flag bit 8388608 tints the model with the unit colour, and bit
        /// 262144 adds a splashback.
        /// </summary>
        private void AddAppliance()
        {
            string face2;

            switch (Code)
            {
                case "600 SO":
                case "C4B":
                case "C5B":
                case "C6B":
                case "C4P":
                case "C5P":
                case "C6P":
                    {
                        // Hot Plate or worktop dock
                        face2 = Strings.Trim(mU.Face2);
                        break;
                    }
                default:
                    {
                        // appliance
                        if (HandDoor)
                            face2 = Strings.Trim(mU.Face1) + "H";
                        else
                            face2 = mU.Face1;
                        break;
                    }
            }

            CModel model;
            model = new CModel();
            if ((mU.Flags & 8388608) > 0)
            {
                model.CreateAsSubModel(face2, mU.Width, mU.Depth, mU.Height, CentreUnitX, CentreUnitY, mDatum, unitOrientation, mU.Finish.Colour, "", "");
            }
            else
            {
                model.CreateAsSubModel(face2, mU.Width, mU.Depth, mU.Height, CentreUnitX, CentreUnitY, mDatum, unitOrientation, -1, "", "");
            }
            if ((mU.Flags & 262144) > 0)
            {
                AddSplashBack();
            }
        }

        /// <summary>
        /// Splashback on hobs only: ExtraDim tall from the unit top, on the edge between the first
        /// and fourth vertices of the plan outline.
        /// </summary>
        private void AddSplashBack()
        {
            Point3D[] bv;
            Point3D[] tv;
            if (!mU.Hob())
            {
                return;
            }
            bv = new Point3D[1];
            tv = new Point3D[1];
            GetSlice(ref bv, ref tv);
            SetSlice(ref bv, ref tv, (short)(mDatum + mU.Height), (short)(mDatum + mU.Height) + mU.ExtraDim);
            CPolygon cpSplash;
            cpSplash = new CPolygon(bv[0], bv[3], tv[3], tv[0]);
            cpSplash.FaceType = CPolygon.FaceTypeEnum.ftSPLASHBACK;
            cpSplash.Flags = 1;
            AddFace(cpSplash, colType.colSTEEL);
        }

        /// <summary>
        /// Worktop slab surfHeight thick on the unit top: the upper face has reflections enabled
        /// and flags 4 + 1024, the lower face is reversed, then textured sides follow.
        /// </summary>
        private void AddWorktop()
        {
            Point3D[] bv;
            Point3D[] tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            GetSliceW(ref bv, ref tv);
            SetSlice(ref bv, ref tv, (short)(mDatum + mU.Height), (short)(mDatum + mU.Height) + modMain.Room.surfHeight);
            colType icol = colType.colWORKTOP;
            CPolygon cpWorktop;
            cpWorktop = new CPolygon();
            cpWorktop.Direction = 1;
            cpWorktop.Shine = 3;

            cpWorktop.TextureRotation = TextureRotation(colType.colWORKTOP);


            for (int i = 0; i <= tv.GetUpperBound(0); i += 1)
            {
                cpWorktop.AddPointV(tv[i]);
            }
            AddFace(cpWorktop, colType.colWORKTOP, (short)(4 + 1024), DisableReflection: false);
            cpWorktop = null;
            cpWorktop = new CPolygon();
            cpWorktop.Direction = -1;

            cpWorktop.TextureRotation = TextureRotation(colType.colWORKTOP);


            for (int i = bv.GetUpperBound(0); i >= 0; i += -1)
            {
                cpWorktop.AddPointV(bv[i]);
            }
            AddFace(cpWorktop, colType.colWORKTOP, Flags: 4, Graphic: "", DisableReflection: true);
            cpWorktop = null;

            // Now do the Sides
            AddSides(bv, tv, icol, RotateTexture:true);
        }

        /// <summary>
        /// Panel fascia from the plan outline; DPP and TGP start above the plinth, others span
        /// bottom to top. MirrorFL uses the base finish.
        /// </summary>
        private void AddDecorPanel()
        {
            Point3D[] bv, tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            colType icol = colType.colUDOOR;
            GetSlice(ref bv, ref tv);
            if (Code.Equals("DPP", StringComparison.CurrentCultureIgnoreCase) | Code.Equals("TGP", StringComparison.CurrentCultureIgnoreCase))
            {
                SetSlice(ref bv, ref tv, mDatum + modMain.Room.PLHeight, (short)(mDatum + mU.Height));
            }
            else
            {
                SetSlice(ref bv, ref tv, this[false], Top);
            }
            if (Code.Equals("MirrorFL", StringComparison.CurrentCultureIgnoreCase))
            {
                icol = colType.colBASE;
            }
            CUnit owner = null;
            modMain.FaceBuilder.BuildFacia(bv, tv, Strings.Trim(mU.Face1), GetDoorStyleIndex(), GetFinishF(icol), false, false, 1f, false, -1, -1, ref owner, false);
        }

        /// <summary>
        /// Oval panel of 36 segments over Width and Height: rim quads, a fan to the centre on the z
        /// = Y face, and a fan with the Face1 graphic on the z = Y + Depth face. Positions start
        /// unrotated from X, Y and the bottom, then turn about the unit centre.
        /// </summary>
        private void AddRoundPanel()
        {
            int numberVertices, i;

            Point3D[] bv;
            Point3D[] tv;
            Point2D[] gC;
            Point3D cp, ep;
            CPolygon cpPoly;
            TFinish finish;

            numberVertices = 36;
            bv = new Point3D[numberVertices - 1 + 1];
            tv = new Point3D[numberVertices - 1 + 1];
            gC = new Point2D[numberVertices - 1 + 1];
            cpPoly = new CPolygon();
            finish = GetFinish(colType.colBASE);

            cp.X = (float)(Width / 2.0) + X;
            cp.Y = (float)(Height / 2.0) + this[false];
            cp.Z = Y;
            ep = cp;
            ep.Z = Y + Depth;


            double mAng;
            for (i = 0; i <= bv.GetUpperBound(0); i += 1)
            {
                mAng = (2 * Math.PI * i) / numberVertices;
                bv[i].X = Convert.ToSingle(Math.Cos(mAng) * Width / 2.0) + cp.X;
                bv[i].Y = Convert.ToSingle(Math.Sin(mAng) * Height / 2.0) + cp.Y;
                bv[i].Z = cp.Z;
                tv[i] = bv[i];
                tv[i].Z = ep.Z;
                // Graphic coordinates map the ring into the unit square [0,1] for the image.
                gC[i].X = Convert.ToSingle(Math.Cos(mAng) * 0.5) + 0.5;
                gC[i].Y = Convert.ToSingle(Math.Sin(mAng) * 0.5) + 0.5;
            }
            modFunctions.Transform3D(ref cp, 0, 0, unitOrientation, CentreUnitX, CentreUnitY);
            modFunctions.Transform3D(ref ep, 0, 0, unitOrientation, CentreUnitX, CentreUnitY);
            modFunctions.Transform3D(ref bv, 0, 0, unitOrientation, CentreUnitX, CentreUnitY);
            modFunctions.Transform3D(ref tv, 0, 0, unitOrientation, CentreUnitX, CentreUnitY);

            int j;
            for (i = 0; i <= bv.GetUpperBound(0); i += 1)
            {
                if (i == bv.GetUpperBound(0))
                {
                    j = 0;
                }
                else
                {
                    j = i + 1;
                }
                cpPoly = new CPolygon(bv[i], bv[j], tv[j], tv[i]);
                cpPoly.Flags = 4;
                cpPoly.SetFinish(finish, true, false);
                modMain.Scene.AddFace(cpPoly, true);
                cpPoly = null;
            }
            // Upper Part
            for (i = 0; i <= bv.GetUpperBound(0); i += 1)
            {
                if (i == tv.GetUpperBound(0))
                {
                    j = 0;
                }
                else
                {
                    j = i + 1;
                }

                cpPoly = new CPolygon();
                cpPoly.Flags = 4;
                cpPoly.SetFinish(finish, true, false);
                cpPoly.AddPointV(bv[j]);
                cpPoly.AddPointV(bv[i]);
                cpPoly.AddPointV(cp);
                modMain.Scene.AddFace(cpPoly, true);
                cpPoly = null;
            }
            // Lower Part
            for (i = 0; i <= tv.GetUpperBound(0); i += 1)
            {
                if (i == tv.GetUpperBound(0))
                {
                    j = 0;
                }
                else
                {
                    j = i + 1;
                }

                cpPoly = new CPolygon();
                cpPoly.Graphic = Strings.Trim(mU.Face1);
                cpPoly.Color = ColorTranslator.ToOle(Color.White);
                cpPoly.Flags = (short)(cpPoly.Flags | 2048 | 1024);


                // Each graphic triangle uses slots 1 and 2 for its rim points; ep is added twice
                // so the face has four vertices.
                Point2D[] tmp = new Point2D[4];
                tmp[1] = gC[i];
                tmp[2] = gC[j];
                cpPoly.GraphicCoords = tmp;
                cpPoly.AddPointV(ep);
                cpPoly.AddPointV(tv[i]);
                cpPoly.AddPointV(tv[j]);
                cpPoly.AddPointV(ep);
                cpPoly.CalcPlaneData();
                modMain.Scene.AddFace(cpPoly, false);
                modMain.Scene.AddShadowPlane(cpPoly);
                cpPoly = null;
            }
        }

        /// <summary>
        /// Corner post from fixed Points indices, carcass bottom to top, in the door finish.
        /// </summary>
        private void AddCornerPost()
        {
            Point3D[] bv;
            Point3D[] tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            
            GetSliceA(ref bv, ref tv, 9, 10, 3, 11, 12, 7);

            SetSlice(ref bv, ref tv, this[true], Top);
            AddObjectPlain(bv, tv, true, true, false, false, colType.colUDOOR);
        }

        /// <summary>
        /// Block 100 tall directly below the overall bottom, 75 deeper than the unit, in oven
        /// colour.
        /// </summary>
        private void AddExtractor()
        {
            Point3D[] bv;
            Point3D[] tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            GetBlock(ref bv, ref tv, 0, 0, this[false] - 100, mU.Width, mU.Depth + 75, 100);
            AddObjectPlain(bv, tv, ShowTop: true, ShowBase: true, ColorIndex:colType.colOVEN);
        }

        /// <summary>
        /// Tambour: a top, a panel along z = 0 and sides of thickness INSET, then a roller face at
        /// Depth - INSET.
        /// </summary>
        private void AddTambour()
        {
            Point3D[] bv;
            Point3D[] tv;
            const int INSET = 22, INSET2 = 44;
            int bot, top;
            bv = new Point3D[1];
            tv = new Point3D[1];
            top = Top;
            bot = this[false];
            GetBlock(ref bv, ref tv, INSET, INSET, top - INSET, mU.Width - INSET2, mU.Depth - INSET, INSET);
            AddObjectPlain(bv, tv, true, true, false, false, colType.colBASE);
            GetBlock(ref bv, ref tv, INSET, 0, bot, mU.Width - INSET2, INSET, top - bot);
            AddObjectPlain(bv, tv, true, true, false, false, colType.colBASE);
            GetBlock(ref bv, ref tv, 0, 0, bot, INSET, mU.Depth, top - bot);
            AddObjectPlain(bv, tv, true, true, false, false, colType.colBASE);
            GetBlock(ref bv, ref tv, mU.Width - INSET, 0, bot, INSET, mU.Depth, top - bot);
            AddObjectPlain(bv, tv, true, true, false, false, colType.colBASE);
            GetBlock(ref bv, ref tv, INSET, mU.Depth - INSET2, bot, mU.Width - INSET2, INSET, top - bot - INSET);
            CPolygon pgon = new CPolygon(bv[1], bv[2], tv[2], tv[1]);
            pgon.Graphic = "\\Roller";
            pgon.SetFinish(colType.colSTEEL, true, false);
            pgon.Flags = 256;
            modMain.Scene.AddFace(pgon, true);
        }

        /// <summary>
        /// Wood textures get a grain rotation of 90 minus the orientation, in radians; orientation
        /// 90 gives 0. Other textures are not rotated.
        /// </summary>
        protected float TextureRotation(colType iCol)
        {
            TFinish f;
            f = GetFinish(iCol);
            switch (f.Texture)
            {
                case "\\ash":
                case "\\oak":
                case "\\beech":
                case "\\pine":
                case "\\rosew":
                case "\\cherry":
                case "\\bblock":
                    return (float)((90 - unitOrientation) * Math.PI / 180f);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Worktop outlines use the overhang through GetAdj, so units with a worktop rebuild their
        /// points at the current orientation.
        /// </summary>
        public override void ChangeOverhang()
        {
            if (Worktop)
            {
                double t = unitOrientation;
                unitOrientation = 0;
                Resize();
                Rotate(t);
            }
        }

        /// <summary>
        /// Light position and radius in unrotated unit coordinates: the centre by default, with
        /// radius half of min(100, smaller side), so 600 by 300 gives 50. Square corners,
        /// depth-change units, blind corners and chimney hoods move it.
        /// </summary>
        protected void GetLightPosition()
        {
            LP[0].X = mU.Width / 2f;
            LP[0].Y = mU.Depth / 2f;
            LRad = System.Math.Min(100, (int)System.Math.Min(mU.Depth, mU.Width)) / 2f;
            if (SquareCorner)
            {
                LP[0].X = mU.Depth / 2f;
            }
            else
            {
                if (mU.DepthChange())
                {
                    // Depth-change units place the light a quarter of Depth + ExtraDim in.
                    LP[0].Y = ((short)(mU.ExtraDim + mU.Depth)) / 4f;
                    LRad = System.Math.Min(100f, System.Math.Min((short)(mU.Depth + mU.ExtraDim) / 2f, mU.Width)) / 2;
                }
                else if (mU.BlindCorner())
                {
                    // Blind corners with L in the code light the far end, half ExtraDim from x =
                    // Width; others half ExtraDim from x = 0.
                    if (Strings.InStr(this.Code, "L", CompareMethod.Text) > 0)
                    {
                        LP[0].X = mU.Width - mU.ExtraDim / 2f;
                    }
                    else
                    {
                        LP[0].X = mU.ExtraDim / 2f;
                    }
                }
                else if (mU.ChimneyHood())
                {
                    LP[0].Y = mU.Depth / 3f;
                    LRad = System.Math.Min(100f, System.Math.Min(mU.Depth / 1.5f, mU.Width)) / 2;
                }
            }
        }
        #endregion
        #region Method CreateLighting

        /// <summary>
        /// Adds a down light at the light position when ofLIGHT is set, at the wall-unit level plus
        /// datum less height, or at the datum for chimney hoods.
        /// </summary>
        public override void CreateLighting()
        {
            if (DownLight == true)
            {
                double lift;
                lift = modMain.Room.wUnitDFL + mDatum - mU.Height;
                if (mU.ChimneyHood())
                    lift = mDatum;    // Gives room for bulb
                modMain.Scene.AddLight(LP[0].X + X, (float)lift, LP[0].Y + Y, modMain.cMan.get_Colour(colType.colDOWNLIGHT), CLightSource.LightTypeEnum.ltDOWNLIGHT);
            }
        }

        #endregion
        #region Method AddCornerShelf

        /// <summary>
        /// Corner shelf: plinth, a prism on fixed points for the full height, then incS + 1 shelves
        /// on a second fixed outline. incS is one per 300 of height, at least two.
        /// </summary>
        private void AddCornerShelf()
        {
            Point3D[] bv, tv;
            int ws, lS, incS;
            float iS;

            bv = new Point3D[1];
            tv = new Point3D[1];
            AddPlinth();
            int bot = this[true];
            ws = Top - bot;
            incS = ws / 300;
            if (incS < 2) incS = 2;

            GetSliceA(ref bv, ref tv, 0, 1, 2, 5, 6, 7, 8, 9, 3, 4);

            SetSlice(ref bv, ref tv, bot, bot + ws);
            AddObjectPlain(bv, tv, true, true, false, false, colType.colBASE);


            GetSliceA(ref bv, ref tv, 7, 6, 5, 9, 8);

            // shelves
            for (lS = 0; lS <= incS; lS += 1)
            {
                // Shelf lS sits at bot + (ws - CABTH) * lS / incS, so the last tops out at bot +
                // ws; only the last shelf's top is untextured.
                iS = bot + ((ws - CABTH) * lS) / (float)incS;
                SetSlice(ref bv, ref tv, (int)Math.Round(iS), (int)Math.Round(iS + CABTH), 0, 0);
                AddObjectPlain(bv, tv, true, true, false, (lS < incS), colType.colBASE);
            }

        }

        #endregion
        #region Method GetRefPoint

        /// <summary>
        /// Reference triangle at (-ExtraDim, -ExtraDim) in unit coordinates with two points 50
        /// along each axis; Rotate turns it with the unit.
        /// </summary>
        private void GetRefPoint()
        {
            cPoints = new PointF[3];

            cPoints[0].X = (short)(-mU.ExtraDim);
            cPoints[0].Y = (short)(-mU.ExtraDim);

            cPoints[1].X = cPoints[0].X + 50;
            cPoints[1].Y = cPoints[0].Y;

            cPoints[2].X = cPoints[0].X;
            cPoints[2].Y = cPoints[0].Y + 50;
        }

        #endregion
        #region Method ShowRefPoint

        private bool ShowRefPoint()
        {
            // Only while this corner-post unit is the current item and is being dragged.
            if (mU.CornerPost() && modMain.Selection.Dragging && object.ReferenceEquals(modMain.Selection.CurrentItem, this))
            {
                return true;
            }
            return false;
        }

        #endregion
        #region Method Rotate

        /// <summary>
        /// Turns the outline, hob rings, reference and light points about the centre and adds rot
        /// to the orientation.
        /// </summary>
        public override void Rotate(double rot)
        {
            // Orientation is wrapped with ModDbl; the point arrays are turned in place, so a
            // second call adds to the first.
            unitOrientation = modFunctions.ModDbl(unitOrientation + rot, 360);
            modFunctions.Rotate2D(ref Points, rot, centreX, centreY);
            modFunctions.Rotate2D(ref sPoints, rot, centreX, centreY);
            modFunctions.Rotate2D(ref cPoints, rot, centreX, centreY);
            modFunctions.Rotate2D(ref LP, rot, centreX, centreY);
        }

        #endregion
        #region Method Draw

        /// <summary>
        /// The outline (worktop or unit), then the hob lines, the hob rings and the door swing of
        /// the chosen hinge, all from the Plans.def block.
        /// </summary>
        public override void Draw(Graphics g, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(null)] ref DrawingDimensions drawingDimensions, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(null)] ref PartsList partsList, string category = "")
        {
            // Outline runs in room coordinates; dimensions, when requested, take one point per
            // run.
            PointF[][] P = getPoints();
            if (drawingDimensions != null)
            {
                create_dimensions(P, ref drawingDimensions, category);
            }
            modFunctions.VBBeizerPolygon(g, P, mSelected, !(modMain.Printing | mSelected & modMain.Selection.Dragging));

            Pen pen = mSelected ? modMain.Draw2D.BluePen : modMain.Draw2D.BlackPen;
            SizeF XY = new SizeF(X, Y);
            // Extra lines join pairs of Points in the same pen as the outline.
            for (int i = 0; i <= noExtraLines - 1; i++)
            {
                g.DrawLine(pen, Points[extraLines[i].X] + XY, Points[extraLines[i].Y] + XY);
            }
            if (mU.Hob() && sPoints != null)
            {
                foreach (PointF ring in sPoints)
                {
                    g.DrawEllipse(pen, ring.X + X - radHob, ring.Y + Y - radHob, 2 * radHob, 2 * radHob);
                }
            }
            if (noOfHinges > 0)
            {
                // With two hinges the handed option picks the second one.
                int h = (noOfHinges > 1 && (mOptionFlags & ofHAND) > 0) ? 1 : 0;
                // Lines of hinge h run up to the next hinge's start, or to the end of hingeLines
                // for the last hinge.
                int last = (h + 1 < noOfHinges) ? startOfHingeLines[h + 1] : hingeLines.Length;
                using (Pen hinge = (Pen)pen.Clone())
                {
                    hinge.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    for (int i = startOfHingeLines[h]; i <= last - 1; i++)
                    {
                        g.DrawLine(hinge, Points[hingeLines[i].X] + XY, Points[hingeLines[i].Y] + XY);
                    }
                }
            }
            if (ShowRefPoint())
            {
                DrawRefPoint(g);
            }
        }

        public override void DrawSlice(Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, ref PartsList partsList, string category)
        {
            // Vertical section of the plan outline between the overall bottom and Top, drawn only
            // when the slice line crosses it.
            int bottom = this[false];
            bool intersects = false;
            PointF[][] slice = modFunctions.getVerticalSlice(Top - bottom, bottom, GetBeizerPoints(polyPoints), sliceLine, ref drawingDimensions, ref intersects, category);
            if (intersects)
            {
                modFunctions.DrawVerticalSlice(g, slice);
            }
        }

        #endregion
        #region Method DrawRefPoint

        /// <summary>
        /// Blue outline of the reference triangle in room coordinates.
        /// </summary>
        private void DrawRefPoint(Graphics g)
        {
            PointF[] screenplanes = new PointF[3];
            screenplanes[0].X = cPoints[0].X + X;
            screenplanes[0].Y = cPoints[0].Y + Y;
            screenplanes[1].X = cPoints[1].X + X;
            screenplanes[1].Y = cPoints[1].Y + Y;
            screenplanes[2].X = cPoints[2].X + X;
            screenplanes[2].Y = cPoints[2].Y + Y;
            g.DrawPolygon(Pens.Blue, screenplanes);
        }

        #endregion
        #region Method getPoints

        /// <summary>
        /// Corner entries only, offset by X + dx, Y + dy; curved runs are skipped. With no corner
        /// entries the result is one default point.
        /// </summary>
        private PointF[] getPoints(int[][] iP, float dx = 0, float dy = 0, int OmitPt = -1)
        {
            int i, j;
            PointF[] p;

            j = iP.GetUpperBound(0);
            int t = 0;
            p = new PointF[1];
            for (i = 0; i <= j; i += 1)
            {
                if (iP[i].Length == 1)
                {
                    p = (PointF[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(p, new PointF[t + 1]);
                    p[t].X = Points[iP[i][0]].X + X + dx;
                    p[t].Y = Points[iP[i][0]].Y + Y + dy;
                    t = t + 1;
                }
            }
            return p;
        }

        /// <summary>
        /// Flattened outline: corners as they are, and each curved run turned into a Bezier through
        /// its neighbouring corners, flattened, with both end points dropped because the neighbours
        /// are added on their own. A run of t + 1 control points builds t + 3 points, so two
        /// control points make one cubic segment. A curved run needs a corner entry before and
        /// after it in the list.
        /// </summary>
        private PointF[] GetBorderPoints(int[][] iP, float dx = 0, float dy = 0, int OmitPt = -1)
        {
            int i, j;
            PointF[] p;
            int t, o;

            j = iP.GetUpperBound(0);
            t = 0;
            o = 0;
            p = new PointF[1];
            for (i = 0; i <= j; i += 1)
            {
                t = iP[i].GetUpperBound(0);

                if (t > 0)
                {
                    System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
                    var pf = new PointF[t + 2 + 1];
                    pf[0] = Points[iP[i - 1][0]];
                    pf[t + 2] = Points[iP[i + 1][0]];
                    for (int k = 0; k <= t; k += 1)
                    {
                        pf[k + 1] = Points[iP[i][k]];
                    }
                    gp.AddBeziers(pf);
                    gp.Flatten();
                    for (int k = 1; k <= gp.PathPoints.GetUpperBound(0) - 1; k += 1)
                    {
                        p = (PointF[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(p, new PointF[o + 1]);
                        p[o].X = gp.PathPoints[k].X + X + dx;
                        p[o].Y = gp.PathPoints[k].Y + Y + dy;
                        o = o + 1;
                    }
                }
                else
                {
                    p = (PointF[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(p, new PointF[o + 1]);
                    p[o].X = Points[iP[i][0]].X + X + dx;
                    p[o].Y = Points[iP[i][0]].Y + Y + dy;
                    o = o + 1;
                }
            }
            return p;
        }

        /// <summary>
        /// Outline runs kept separate with all their indices, in room coordinates; the plan drawing
        /// and vertical slices take the runs as curves.
        /// </summary>
        private PointF[][] GetBeizerPoints(int[][] iP, float dx = 0, float dy = 0, int OmitPt = -1)
        {
            int i, j;
            PointF[][] p;
            int noPt;

            j = iP.GetUpperBound(0);
            noPt = 0;
            p = new PointF[j + 1][];
            for (i = 0; i <= j; i += 1)
            {
                noPt = iP[i].GetUpperBound(0);
                p[i] = new PointF[noPt + 1];
                for (int k = 0; k <= noPt; k += 1)
                {
                    p[i][k].X = Points[iP[i][k]].X + X + dx;
                    p[i][k].Y = Points[iP[i][k]].Y + Y + dy;
                }
            }
            return p;
        }

        /// <summary>
        /// Adds each chosen corner, in room coordinates, to the snap manager with the given
        /// priority.
        /// </summary>
        private void AddSnapPoints(int[] iP, bool fPriority = false)
        {
            int i;
            bool cs;
            float ox;
            float oy;

            for (i = 0; i <= iP.GetUpperBound(0); i += 1)
            {
                ox = Points[iP[i]].X + X;
                oy = Points[iP[i]].Y + Y;
                cs = false;
                modMain.SnapMan.AddPoint(ox, oy, ref fPriority, ref cs);
            }
        }
        #endregion

        /// <summary>
        /// Bath tower: plinth, drawer carcasses dH tall at the top and above the plinth, their
        /// fascias (Face2 above, Face1 below), a glass shelf and open panels between the drawers.
        /// sDFL 500 and a plinth of 100 give dH 400.
        /// </summary>
        private void AddBathTower()
        {
            Point3D[] bv, tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            CUnit owner;
            int plH = PlinthHeight();
            int dH = modMain.Room.sDFL - plH;
            int bot = this[false];
            int top = this.Top;
            AddPlinth();
            AddCarcass(top - dH, top, false);
            AddCarcass(bot + plH, bot + plH + dH, true);
            GetSliceF(ref bv, ref tv);
            SetSlice(ref bv, ref tv, top - dH, top);
            owner = null;
            modMain.FaceBuilder.BuildFacia(bv, tv, GetFace(mU.Face2), GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), HandDoor, false, 1f, false, -1, -1, ref owner, false);
            SetSlice(ref bv, ref tv, bot + plH, bot + plH + dH);
            owner = null;
            modMain.FaceBuilder.BuildFacia(bv, tv, GetFace(mU.Face1), GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), HandDoor, false, 1f, false, -1, -1, ref owner, false);
            GetSliceC(ref bv, ref tv);
            // The glass shelf is centred between the plinth top and the unit top.
            float t2 = bot + (top - bot + plH - GLASSTH) / 2f;
            GetBlock(ref bv, ref tv, CABTH, CABTH, t2, mU.Width - CABTH2, mU.Depth - CABTH, GLASSTH);
            AddObjectPlain(bv, tv, ShowTop: true, ShowBase: true, ColorIndex:colType.colBASE);
            bot = bot + plH + dH;
            t2 = top - 2 * dH - plH;
            GetBlock(ref bv, ref tv, CABTH, 0, bot, mU.Width - CABTH2, CABTH, t2);
            AddObjectPlain(bv, tv, ShowTop: false, ShowBase: false, ColorIndex:colType.colBASE);
            GetBlock(ref bv, ref tv, mU.Width - CABTH, 0, bot, CABTH, mU.Depth, t2);
            AddObjectPlain(bv, tv, ShowTop: false, ShowBase: false, ColorIndex:colType.colBASE);
            GetBlock(ref bv, ref tv, 0, 0, bot, CABTH, mU.Depth, t2);
            AddObjectPlain(bv, tv, ShowTop: false, ShowBase: false, ColorIndex:colType.colBASE);
        }

        /// <summary>
        /// Mid-height bath unit: carcass above the plinth, a Face1 fascia over the lower dH and
        /// Face2 from there to the top.
        /// </summary>
        private void AddBathMidHt()
        {
            Point3D[] bv, tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            CUnit owner;
            int plH = PlinthHeight();
            int dH = modMain.Room.sDFL - plH;
            int bot = this[false];
            int top = this.Top;
            AddPlinth();
            AddCarcass(bot + plH, top, false);
            GetSliceF(ref bv, ref tv);
            SetSlice(ref bv, ref tv, bot + plH, bot + plH + dH);
            owner = null;
            modMain.FaceBuilder.BuildFacia(bv, tv, GetFace(mU.Face1), GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), HandDoor, false, 1f, false, -1, -1, ref owner, false);
            SetSlice(ref bv, ref tv, bot + plH + dH, top);
            owner = null;
            modMain.FaceBuilder.BuildFacia(bv, tv, GetFace(mU.Face2), GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), HandDoor, false, 1f, false, -1, -1, ref owner, false);
        }

        /// <summary>
        /// Bath dresser: a drawer carcass and fascias plH tall at the top, where plH is sDFL -
        /// PLHeight, a glass shelf centred below it, a bottom board and three open panels.
        /// </summary>
        private void AddBathDresser()
        {
            int plH = modMain.Room.sDFL - modMain.Room.PLHeight;
            int top = this.Top;
            int bot = top - mU.Height;
            AddCarcass(top - plH, top);
            AddFascias(top - plH, top);
            float t2 = bot + (top - plH - bot - GLASSTH) / 2f;
            Point3D[] bv, tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            GetBlock(ref bv, ref tv, CABTH, CABTH, t2, mU.Width - CABTH2, mU.Depth - CABTH, GLASSTH);
            AddObjectPlain(bv, tv, ShowTop: true, ShowBase: true, ColorIndex:colType.colBASE);
            GetBlock(ref bv, ref tv, CABTH, CABTH, bot, mU.Width - CABTH2, mU.Depth - CABTH, CABTH);
            AddObjectPlain(bv, tv, ShowTop: true, ShowBase: true, ColorIndex:colType.colBASE);
            t2 = top - plH - bot;
            GetBlock(ref bv, ref tv, CABTH, 0, bot, mU.Width - CABTH2, CABTH, t2);
            AddObjectPlain(bv, tv, ShowTop: false, ShowBase: false, ColorIndex:colType.colBASE);
            GetBlock(ref bv, ref tv, mU.Width - CABTH, 0, bot, CABTH, mU.Depth, t2);
            AddObjectPlain(bv, tv, ShowTop: false, ShowBase: false, ColorIndex:colType.colBASE);
            GetBlock(ref bv, ref tv, 0, 0, bot, CABTH, mU.Depth, t2);
            AddObjectPlain(bv, tv, ShowTop: false, ShowBase: false, ColorIndex:colType.colBASE);
        }
        #region Method GetInitialDatum

        /// <summary>
        /// Starting datum for a new unit by code; chimney hoods start at 1600 unless their code is
        /// listed below as well. Codes not listed keep the current value.
        /// </summary>
        private void GetInitialDatum()
        {
            if (ChimneyHood)
                mDatum = 1600;
            switch (Code)
            {
                case "500 MW":
                case "Mantle":
                case "Mantle2D":
                case "MantleTB":
                case "Mantle2DTB":
                    mDatum = (short)(modMain.Room.sDFL + modMain.Room.surfHeight);
                    break;
                case "ARCH":
                    mDatum = mU.Height;
                    break;
                case "ARCHW":
                    mDatum = (short)Math.Round(modMain.Room.Height);
                    break;
                case "SLOPEC":
                    mDatum = (short)Math.Round(modMain.Room.Height);
                    break;
                case "VD":
                    mDatum = (short)(modMain.Room.sDFL - mU.Height);
                    break;
                case "MirrorFL":
                case "MirrorFO":
                    mDatum = -25;
                    break;
                case "SocketS":
                case "SocketD":
                    mDatum = 1100;
                    break;
                case "Radiator":
                case "RadiatorS":
                    mDatum = 100;
                    break;
                case "TV":
                    mDatum = 1200;
                    break;
            }

        }

        #endregion
        #region Method AddMondo

        /// <summary>
        /// Mondo: carcass plus the Mondo model, Width square, placed 1 above the carcass bottom.
        /// </summary>
        private void AddMondo()
        {
            int bottom = this[true];
            int top = Top;

            AddPlinth(true);
            AddCarcass(bottom, top);

            CModel model;
            model = new CModel();
            model.CreateAsSubModel("\\Mondo", mU.Width, mU.Width, (short)(top - bottom), CentreUnitX, CentreUnitY, (short)(bottom + 1), unitOrientation, -1, "", "");
        }

        #endregion
        #region Method AddTraySpace

        /// <summary>
        /// Tray space: a floor board and a full-height panel along z = 0; 500 TR also gets a rack
        /// model at vertex 2 of that panel.
        /// </summary>
        private void AddTraySpace()
        {
            Point3D[] bv;
            Point3D[] tv;
            int bottom;
            bv = new Point3D[1];
            tv = new Point3D[1];
            bottom = this[true];
            AddPlinth();

            // parts 1 & 2 of unit cabinet
            GetSliceC(ref bv, ref tv);
            SetSlice(ref bv, ref tv, bottom, bottom + CABTH);
            AddObjectPlain(bv, tv, true, true);
            GetBlock(ref bv, ref tv, 0, 0, bottom, mU.Width, CABTH, Top - bottom);
            AddObjectPlain(bv, tv, true, false);
            if (Code.Equals("150 TS", StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }

            // Add a tray Space model
            CModel model;
            model = new CModel();
            model.CreateAsSubModel("\\TRack", SPLAY, mU.Depth, SPLAY, bv[2].X, bv[2].Z, (short)(mDatum + mU.Height - 100), unitOrientation, -1, "", "");
        }

        #endregion
        #region Method AddFrame
        /// <summary>
        /// Inset frame for 500 WBU DL below its top drawer, without a front, and for 500 DU and 500
        /// WBU over the full height; other codes get none. The first fascia outline is used, or a
        /// 20-deep block at z = Depth when there are no fascias.
        /// </summary>
        private void AddFrame()
        {
            Point3D[] bv;
            Point3D[] tv;
            bool DrawFront = true;
            bv = new Point3D[1];
            tv = new Point3D[1];

            int bottom, top;
            if (Code.Equals("500 WBU DL", StringComparison.CurrentCultureIgnoreCase))
            {
                bottom = this[true];
                top = Top - TopDrawerHeight();
                DrawFront = false;
            } else if (Code.Equals("500 DU", StringComparison.CurrentCultureIgnoreCase) | Code.Equals("500 WBU", StringComparison.CurrentCultureIgnoreCase))
            {
                bottom = this[true];
                top = Top;
            }
            else
            {
                return;
            }
            if (fasciaPoints.Length > 0)
            {
                GetSliceF(ref bv, ref tv);
                SetSlice(ref bv, ref tv, bottom, top);
            }
            else
            {
                GetBlock(ref bv, ref tv, 0, mU.Depth, mDatum + PlinthHeight(), mU.Width, 20, mU.Height - PlinthHeight());
            }
            modMain.FaceBuilder.BuildFrame(bv, tv, DrawFront, GetFinish(colType.colUDOOR));
        }
        #endregion

        #region Method AddMantle

        /// <summary>
        /// Mantle: two ExtraDim-wide uprights as fascias, a 235 lintel between them, a shelf 25
        /// past each end and SPLAY deeper, a cornice on the shelf's top ring and two corbels under
        /// it.
        /// </summary>
        private void AddMantle()
        {

            Point3D[] bv, tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            CUnit owner;
            GetBlock(ref bv, ref tv, 0, 0, mDatum, mU.ExtraDim, mU.Depth, mU.Height);
            owner = null;
            modMain.FaceBuilder.BuildFacia(bv, tv, "\\MantleU", GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), true, false, 1f, false, -1, -1, ref owner, false);
            GetBlock(ref bv, ref tv, (short)(mU.Width - mU.ExtraDim), 0, mDatum, mU.ExtraDim, mU.Depth, mU.Height);
            owner = null;
            modMain.FaceBuilder.BuildFacia(bv, tv, "\\MantleU", GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), false, false, 1f, false, -1, -1, ref owner, false);
            GetBlock(ref bv, ref tv, mU.ExtraDim, 0, (short)(mDatum + mU.Height) - 235, (mU.Width - 2 * mU.ExtraDim), mU.Depth, 235);//next fascia bit
            owner = null;
            modMain.FaceBuilder.BuildFacia(bv, tv, "\\MantleC", GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), false, false, 1f, false, -1, -1, ref owner, false);
            GetBlock(ref bv, ref tv, -25, 0, (short)(mDatum + mU.Height), mU.Width + FRAME, mU.Depth + SPLAY,16);
            AddObjectPlain(bv, tv, true, true, true, false);

            CCornice cornice = new CCornice();
            cornice.Init(tv);
            cornice.Create3D();

            AddCorbel((mU.ExtraDim) / 2f - 40, mU.Depth + DOORTH, (short)(mDatum+mU.Height)-SPLAY, 80, 100, 150);
            AddCorbel((mU.Width) - (mU.ExtraDim) / 2f - 40, mU.Depth + DOORTH, (short)(mDatum+mU.Height)-SPLAY, 80, 100, 150);
        }

        /// <summary>
        /// As AddMantle, but each upright and the lintel get a solid body behind a 20-deep front.
        /// </summary>
        private void AddMantle2D()
        {
            Point3D[] bv, tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            CCornice cornice = new CCornice();
            CUnit owner;
            float h;
            h = mU.Height;
            GetBlock(ref bv, ref tv, 0, 0, mDatum, mU.ExtraDim, mU.Depth, h);
            AddTop(tv, colType.colBASE, false);
            AddBase(bv, colType.colBASE);
            AddSides(bv, tv, colType.colBASE);
            GetBlock(ref bv, ref tv, 0, mU.Depth, mDatum, mU.ExtraDim, 20, h);
            owner = null;
            modMain.FaceBuilder.BuildFacia(bv, tv, "\\UprightM", GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), true, false, 1f, false, -1, -1, ref owner, false);
            GetBlock(ref bv, ref tv, (short)(mU.Width - mU.ExtraDim), 0, mDatum, mU.ExtraDim, mU.Depth, h);
            AddTop(tv, colType.colBASE, false);
            AddBase(bv, colType.colBASE);
            AddSides(bv, tv, colType.colBASE);
            GetBlock(ref bv, ref tv, (short)(mU.Width - mU.ExtraDim), mU.Depth, mDatum, mU.ExtraDim, 20, h);
            owner = null;
            modMain.FaceBuilder.BuildFacia(bv, tv, "\\UprightM", GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), false, false, 1f, false, -1, -1, ref owner, false);
            GetBlock(ref bv, ref tv, mU.ExtraDim, 0, mDatum + h - 235, (mU.Width - 2 * mU.ExtraDim), mU.Depth, 235);
            AddTop(tv, colType.colBASE, false);
            AddBase(bv, colType.colBASE);
            AddSides(bv, tv, colType.colBASE);
            GetBlock(ref bv, ref tv, mU.ExtraDim, mU.Depth, mDatum + h - 235, (mU.Width - 2 * mU.ExtraDim), 20, 235);
            owner = null;
            modMain.FaceBuilder.BuildFacia(bv, tv, "\\MantleC", GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), false, false, 1f, false, -1, -1, ref owner, false);
            GetBlock(ref bv, ref tv, -25, 0, mDatum + h, mU.Width + FRAME, mU.Depth + SPLAY,16);
            AddObjectPlain(bv, tv, true, true, true, false);

            cornice.Init(tv);
            cornice.Create3D();
            AddCorbel(mU.ExtraDim / 2f - 40, mU.Depth + DOORTH, mDatum + h - 150, 80, 100, 150);
            AddCorbel(mU.Width - (mU.ExtraDim) / 2f - 40, mU.Depth + DOORTH, mDatum + h - 150, 80, 100, 150);

        }

        /// <summary>
        /// Mantle with top box: uprights 920 tall, a box of the remaining height h above them, a
        /// cornice along the cornice outline at the unit top, an arch under the box, a shelf strip
        /// and corbels. Height 1200 gives h 280 and a box starting 920 above the datum.
        /// </summary>
        private void AddMantleTB()
        {
            Point3D[] bv, tv;
            bv = new Point3D[1];
            tv = new Point3D[1];
            CCornice cornice = new CCornice();
            CUnit owner;
            float h;
            float th;
            string appName;
            h = mU.Height - 720f - 200f;
            th = (short)(mDatum + mU.Height)-h;
            if (mU.Code.Equals("MantleTB",StringComparison.CurrentCultureIgnoreCase))
            {
                appName = "\\MantleU";
            }
            else
            {
                appName = "\\UprightM";
            }
            GetBlock(ref bv, ref tv, 0, 0, mDatum, mU.ExtraDim, mU.Depth, mU.Height - h);
            AddTop(tv, colType.colBASE, false);
            AddBase(bv, colType.colBASE);
            AddSides(bv, tv, colType.colBASE);
            GetBlock(ref bv, ref tv, 0, mU.Depth, mDatum, mU.ExtraDim, 20, mU.Height - h);
            owner = null;
            modMain.FaceBuilder.BuildFacia(bv, tv, appName, GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), true, false, 1f, false, -1, -1, ref owner, false);
            GetBlock(ref bv, ref tv, (short)(mU.Width - mU.ExtraDim), 0, mDatum, mU.ExtraDim, mU.Depth, mU.Height - h);
            AddTop(tv, colType.colBASE, false);
            AddBase(bv, colType.colBASE);
            AddSides(bv, tv, colType.colBASE);
            GetBlock(ref bv, ref tv, (short)(mU.Width - mU.ExtraDim), mU.Depth, mDatum, mU.ExtraDim, 20, mU.Height - h);
            owner = null;
            modMain.FaceBuilder.BuildFacia(bv, tv, appName, GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), false, false, 1f, false, -1, -1, ref owner, false);
            GetBlock(ref bv, ref tv, 0,0, th, mU.Width, mU.Depth, h);
            AddTop(tv, colType.colBASE, false);
            AddBase(bv, colType.colBASE);
            AddSides(bv, tv, colType.colBASE);
            GetBlock(ref bv, ref tv, 0, mU.Depth, th, mU.Width, 20, h);
            owner = null;
            modMain.FaceBuilder.BuildFacia(bv, tv, "\\MantleT", GetDoorStyleIndex(), GetFinishF(colType.colUDOOR), false, false, 1f, false, -1, -1, ref owner, false);

            cornice.InitTB(getPoints(cornicePoints), (short)(mDatum + mU.Height));
            cornice.Create3D();

            //arch
            AddArchM(th);
           

            //arch cornice
            GetBlock(ref bv, ref tv,50,mU.Depth+DOORTH, th-16, mU.Width-100,130 ,16);
            AddObjectPlain(bv, tv, true, true, true, false);
            //side corbels
            AddCorbel(mU.ExtraDim / 2f - 40, mU.Depth + DOORTH, th-16-150, 80, 100, 150);
            AddCorbel(mU.Width - (mU.ExtraDim) / 2f - 40, mU.Depth + DOORTH, th-16-150, 80, 100, 150);

        }


        /// <summary>
        /// Arch below height T between the uprights: bv[0] at x = ExtraDim, then a curve from S,
        /// FRAME in and SPLAY below T, to the crown FRAME below T, mirrored and copied DOORTH
        /// deeper. The circle is built the same way as in AddArch.
        /// </summary>
        private void AddArchM(float T)
        {
            colType ic = colType.colUDOOR;
            int np1 = 51;
            Point3D[] bv = new Point3D[np1 + 1];
            Point3D[] tv = new Point3D[np1 + 1];
   
            Point3D S = modFunctions.SetPoint(mU.ExtraDim + FRAME, T - SPLAY, mU.Depth);
            Point3D F = modFunctions.SetPoint(mU.Width / 2f, T - FRAME, mU.Depth);
            if ((F.Y - S.Y) > (mU.Width / 2f))
            {
                F.Y = S.Y + mU.Width / 2f;
            }
            float dist = modFunctions.Distance3D(S, F);
            double a = modFunctions.ArcSin((F.X - S.X) / dist);
            float R = (float)(dist / (2 * Math.Cos(a)));
            float yc = F.X;
            float xc = F.Y - R;
            double s1 = 2 * a - (Math.PI / 2);

            // Calculate points on arc (at 15 degree increments)

            bv[0] = modFunctions.SetPoint(mU.ExtraDim, S.Y, S.Z);

            for (int i = 1; i <= 13; i++)
            {
                a = s1 + (i - 1) * ((Math.PI / 2) - s1) / 12;
                bv[i] = modFunctions.SetPoint(
                    (float)(yc - R * Math.Cos(a)),     // X
                    (float)(xc + R * Math.Sin(a)), // Y
                    (float)(mU.Depth));
            }

            // Mirrored as x = Width - x in reverse order, so bv[25] mirrors bv[0].
            for (int i = 14; i <= 25; i++) //symmetrical
            {
                bv[i] = modFunctions.SetPoint(mU.Width - bv[25 - i].X, bv[25 - i].Y, bv[25 - i].Z);
            }

            //Go back round, 26th point is on bottom

            for (int i = 26; i <= np1; i++)
            {
                bv[i] = bv[np1 - i];
                bv[i].Z = mU.Depth + DOORTH;
            }
            //Reset to suit appereance on the screen at this orientation
            modFunctions.Transform3D(ref bv, X, Y, unitOrientation, centreX, centreY);

            //set all object top, same height as shelf below arch
            for (int i = 0; i <= np1; i++)
            {
                tv[i] = bv[i];
                tv[i].Y = T;
            }

            for (int i = 0; i <= np1; i++)
            {

                int h;// demarks the end effecively
                if (i == np1)
                {
                    h = 0;
                }
                else
                {
                    h = i + 1;
                }
                CreateFace(tv[i], tv[h], bv[h], bv[i], ic, 4);
            }
            for (int i = 0; i <= 24; i++)
            {
                // Left side

                CreateFace(tv[i], tv[np1 - i], tv[np1 - i - 1], tv[i + 1], ic);
                // Right Side
                CreateFace(bv[i], bv[i + 1], bv[np1 - i - 1], bv[np1 - i], ic);
            }
        }

        /// <summary>
        /// Tapered bracket W wide: the base at y1 is 25 deep, the top at y1 + H is 100 deep.
        /// </summary>
        private void AddCorbel(float x1,
                                float z1,
                                float y1,
                                float W,
                                float D,
                                float H)
        {

            Point3D[] a = new Point3D[4];
            Point3D[] b = new Point3D[4];

            a[0] = modFunctions.SetPoint(x1, y1, z1);
            a[1] = modFunctions.SetPoint(x1, y1, z1 + 25);
            a[2] = modFunctions.SetPoint(x1 + W, y1, z1 + 25);
            a[3] = modFunctions.SetPoint(x1 + W, y1, z1);
            b[0] = modFunctions.SetPoint(x1, y1 + H, z1);
            b[1] = modFunctions.SetPoint(x1, y1 + H, z1 + 100);
            b[2] = modFunctions.SetPoint(x1 + W, y1 + H, z1 + 100);
            b[3] = modFunctions.SetPoint(x1 + W, y1 + H, z1);
            modFunctions.Transform3D(ref a, X, Y, unitOrientation, centreX, centreY);
            modFunctions.Transform3D(ref b, X, Y, unitOrientation, centreX, centreY);
            AddObjectPlain(a, b, false, true, false, true, colType.colUDOOR);
        }
        #endregion
    }
}
