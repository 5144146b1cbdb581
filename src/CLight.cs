/*
 * Models a light fitting placed on the plan as a CItem. It keeps the catalogue unit mU, a centre
 * point, a datum and an angle, and passes code, size and flag queries on to the unit. A newly
 * placed light goes through the public Init, while FileRead and Clone use the private one.
 * FileWrite packs the unit, centre, datum and angle into a UnitEntry, and FileRead restores a
 * light from an entry's CentreX, CentreY, Datum and UnitOrientation. Drawing, hit tests and the
 * bounding box all use one circle, whose radius comes from the unit width. CreateLighting adds a
 * single downlight to modMain.Scene.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;

namespace LORDETRA
{
    /// <summary>
    /// A worktop or wall light from the light list (unit flag modUnit.ufLIGHT). X and Y are its
    /// centre; it is drawn as a disc of the unit's width over the rest of the plan and lights the
    /// 3D scene from its datum.
    /// </summary>
    internal class CLight : CItem
    {
        /// <summary>
        /// Supplies the code, description, size and flags; Change swaps it and keeps the position,
        /// datum and angle as they are.
        /// </summary>
        private TUnit mU;
        private float X;
        private float Y;
        /// <summary>
        /// A new light takes the room's wUnitDFL here; Top and Datum both return this value
        /// unchanged.
        /// </summary>
        private short mDatum;
        private double unitOrientation;
        private bool mSelected;

        /// <summary>
        /// Sets up a newly placed light: at the origin, at the room's default datum, unrotated and
        /// already selected, ready to be moved into place.
        /// </summary>
        public void Init(TUnit U)
        {
            mU = U;
            X = 0f;
            Y = 0f;
            mDatum = (short)modMain.Room.wUnitDFL;
            unitOrientation = 0d;
            Selected = true;
        }

        /// <summary>
        /// Unlike the public Init, this leaves mSelected as it is, so a light made by Clone starts
        /// unselected.
        /// </summary>
        private void Init(TUnit U, float XV, float YV, double rot, short Datum)
        {
            mU = U;
            X = XV;
            Y = YV;
            unitOrientation = rot;
            mDatum = Datum;
        }

        public void FileRead(LORDETRA.IO.UnitEntry entry, TUnit U)
        {
            Init(U, (float)entry.CentreX, (float)entry.CentreY, entry.UnitOrientation, entry.Datum);
        }

        internal override LORDETRA.IO.UnitEntry FileWrite(long RecNo)
        {
            LORDETRA.IO.UnitEntry entry = new LORDETRA.IO.UnitEntry(mU, RecNo);
            // The centre, datum and angle travel as the entry's extras, next to the unit the entry
            // is built from.
            entry.SetExtras(X, Y, mDatum, unitOrientation, 0);
            return entry;
        }

        internal override void Change(TUnit U)
        {
            mU = U;
            modMain.Def.Dirty = true;
        }

        internal override TUnit U
        {
            get { return mU; }
        }

        public override string Code
        {
            get { return Strings.Trim(mU.Code); }
        }

        public override string UserCode
        {
            get { return Strings.Trim(mU.UserCode); }
        }

        public override string Description
        {
            get { return Strings.Trim(mU.Description); }
        }

        public override short Width
        {
            get { return mU.Width; }
        }

        public override short Depth
        {
            get { return mU.Depth; }
        }

        public override short Height
        {
            get { return mU.Height; }
        }

        public override int Flags
        {
            get { return mU.Flags; }
        }

        public override float CentreUnitX
        {
            get { return X; }
        }

        public override float CentreUnitY
        {
            get { return Y; }
        }

        public override double Angle
        {
            get { return unitOrientation; }
        }

        public override bool Selected
        {
            get { return mSelected; }
            set { mSelected = value; }
        }

        public override bool Visible
        {
            // Lights are shown or hidden all together by the room's ShowLights setting, not one by
            // one.
            get { return modMain.Room.ShowLights; }
        }

        /// <summary>
        /// Lights are drawn after everything else, so they show over the shade of the lights mode.
        /// </summary>
        public override bool DrawAfter
        {
            get { return true; }
        }

        public override int Top
        {
            get { return mDatum; }
        }

        public override short Datum
        {
            get { return mDatum; }
            set
            {
                mDatum = value;
                modMain.Def.Dirty = true;
            }
        }

        public override CItem Clone
        {
            get
            {
                CLight light = new CLight();
                light.Init(mU, X, Y, unitOrientation, mDatum);
                return light;
            }
        }

        /// <summary>
        /// The radius is half the width, or 50 for a light listed without one.
        /// </summary>
        private float Radius
        {
            // Example: a unit 300 wide gives a radius of 150, and a width of 0 or less gives 50.
            get { return mU.Width > 0 ? mU.Width / 2f : 50f; }
        }

        public override void Create3D()
        {
        }

        public override void CreateLighting()
        {
            // The datum is passed as the second coordinate and the plan Y as the third, with the
            // spotlight colour from the colour manager.
            modMain.Scene.AddLight(X, mDatum, Y, modMain.cMan.get_Colour(colType.colSPOTLIGHT), CLightSource.LightTypeEnum.ltDOWNLIGHT);
        }

        public override void Draw(Graphics g, [Optional, DefaultParameterValue(null)] ref DrawingDimensions drawingDimensions, [Optional, DefaultParameterValue(null)] ref PartsList partsList, string category = "")
        {
            float r = Radius;
            Pen pen = mSelected ? modMain.Draw2D.BluePen : modMain.Draw2D.BlackPen;
            // The yellow fill is left out when printing; the outline and the cross are drawn
            // either way, in blue when selected.
            if (!modMain.Printing)
            {
                g.FillEllipse(Brushes.Yellow, X - r, Y - r, 2f * r, 2f * r);
            }
            g.DrawEllipse(pen, X - r, Y - r, 2f * r, 2f * r);
            g.DrawLine(pen, X - r, Y, X + r, Y);
            g.DrawLine(pen, X, Y - r, X, Y + r);
        }

        public override void DrawSlice(Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, ref PartsList partsList, string category)
        {
        }

        public override double orientation()
        {
            return unitOrientation;
        }

        public override void Rotate(double rotation)
        {
            unitOrientation = modFunctions.ModDbl(unitOrientation + rotation, 360);
        }

        public override void RotateAt(double rotation, float XC, float YC)
        {
            // Moves the centre around (XC, YC), then turns the stored angle by the same amount so
            // the position and the angle stay in step.
            modFunctions.Rotate2D(ref X, ref Y, rotation, XC, YC);
            Rotate(rotation);
        }

        public override void DragBy(float dx, float dy)
        {
            X += dx;
            Y += dy;
        }

        public override void TranslateBy(float dx, float dy)
        {
            X += dx;
            Y += dy;
        }

        public override void Mirror(float XC)
        {
            // Reflects across the vertical line x = XC: with XC at 100 and X at 40, X becomes 160.
            // The angle is left unchanged.
            X = 2f * XC - X;
        }

        public override void Flip(float YC)
        {
            Y = 2f * YC - Y;
        }

        /// <summary>
        /// The centre snaps, tested at the position the drag would reach.
        /// </summary>
        public override bool Snap(ref float dx, ref float dy, ref float xSnap, ref float ySnap)
        {
            PointF[] P = new PointF[] { new PointF(X + dx, Y + dy) };
            float sdx = 0f, sdy = 0f;
            // On a hit, the offset from the tested point to the snap target is added to the drag,
            // so the centre lands on the target; with no hit, dx and dy stay as given.
            if (modMain.SnapMan.SnapNearestPoint(P, ref sdx, ref sdy, ref xSnap, ref ySnap))
            {
                dx += sdx;
                dy += sdy;
                return true;
            }
            return false;
        }

        public override RectangleF BoundingBox()
        {
            float r = Radius;
            return new RectangleF(X - r, Y - r, 2f * r, 2f * r);
        }

        public override bool InRectangle(RectangleF R)
        {
            // The whole bounding square must lie inside R, so a light the rectangle only partly
            // covers is not included.
            return R.Contains(BoundingBox());
        }

        public override bool OnMe(float X, float Y, [Optional, DefaultParameterValue(false)] bool BBOnly)
        {
            // The parameters hide the fields, so the centre is read through this. The test uses
            // the exact disc: with a radius of 150, an offset of 100 and 100 gives 20000, which is
            // within 22500 and hits, while 110 and 110 gives 24200 and misses.
            float dx = X - this.X;
            float dy = Y - this.Y;
            return dx * dx + dy * dy <= Radius * Radius;
        }
    }
}
