/*
 * Models a cabinet unit whose front follows a quarter-elliptical curve between its back and side,
 * mirrored when its code ends in R. Resize derives the plan outlines from the unit's width and
 * depth into five point arrays. Rotate turns all five about one shared centre. Drawing, snapping,
 * hit tests and bounding boxes read these local outlines and add the unit's X and Y. Create3D
 * samples the curve again and adds carcass sides, top and base, door fascia, handles, legs,
 * worktop and filler to the scene, mostly from PD, PW and the curve points. These steps all read
 * arrays and a centre that Resize sets.
 */
using Microsoft.VisualBasic;
using System;
using System.Drawing;

namespace LORDETRA
{
	[Microsoft.VisualBasic.CompilerServices.OptionText()]
	partial class CUnitQ : CUnit
	{

		/// <summary>
		/// Plan corners of the whole unit, width by depth, in local coordinates before X and Y are
		/// added. They give the bounding box, and they are the align points unless AlignCarcass is
		/// set.
		/// </summary>
		private PointF[] Points;
		/// <summary>
		/// The same rectangle inset by DOORTH on the two door sides. The hinge line and carcass
		/// alignment use these corners.
		/// </summary>
		private PointF[] CarcassPoints;
		/// <summary>
		/// Each holds the back corner followed by the 37 curve points that Resize asks GetCurve
		/// for, 38 entries in all. PF serves hit tests and cornice points, PD the 3D carcass ring
		/// and legs, and PW the worktop.
		/// </summary>
		private PointF[] PF, PD, PW; //Points Face, Points Doors, Points Worktop - plan view

		/// <summary>
		/// Both corner arrays start as four zero points, and PF, PD and PW stay null here.
		/// </summary>
		public CUnitQ():base()
		{
			Points = new PointF[4];
			CarcassPoints = new PointF[4];
		}

		/// <summary>
		/// The copy is a new instance set up through Init with this unit's data, position,
		/// orientation, datum and option flags.
		/// </summary>
		public override CItem Clone {
			get {
				CUnitQ i = new CUnitQ();
				i.Init(mU, X, Y, unitOrientation, mDatum, mOptionFlags);
				return i;
			}

		}

		/// <summary>
		/// Builds the outlines from the unit's size, unturned like CUnit's: Points and
		/// CarcassPoints are the corners of the unit and of its carcass behind the DOORTH door,
		/// handed through Transpose. PF, PD and PW run from the back corner round the door front,
		/// the carcass front behind the door, and that pushed out by the worktop overhang.
		/// </summary>
		protected override void Resize()
		{
			float W = mU.Width;
			float D = mU.Depth;
			PointF[] PC = null;
			PointF[] PCB = null;
			Point3D[] NC = null;
			Point3D[] NB = null;
			float[] SS = null;
			int I;

			// The centre is set before GetCurve runs, because GetCurve turns its points about
			// centreX and centreY. Rotate turns the outlines about the same pivot.
			centreX = W / 2;
			centreY = mU.OverallDepth() / 2f;
			Points = new PointF[] { new PointF(0, 0), new PointF(W, 0), new PointF(W, D), new PointF(0, D) };
			// Example: width W, depth D and door thickness d give carcass corners (0,0), (W-d,0),
			// (W-d,D-d) and (0,D-d).
			CarcassPoints = new PointF[] { new PointF(0, 0), new PointF(W - DOORTH, 0), new PointF(W - DOORTH, D - DOORTH), new PointF(0, D - DOORTH) };
			// For a right-hand unit, indices 0 to 3 then name mirrored, reversed corners, and
			// DrawHinge's right-hand branch indexes these.
			if (RHUnit) {
				Transpose(Points);
				Transpose(CarcassPoints);
			}
			// ExtraDim3 equal to 1 chooses the convex shape. NC is filled here but not read below.
			GetCurve(ref PC, ref NC, ref SS, 36, mU.ExtraDim3 == 1, true);
			// The back curve's normals NB are what push it outward for the worktop in the loop
			// below.
			GetCurve(ref PCB, ref NB, ref SS, 36, mU.ExtraDim3 == 1, false);
			PF = Outline(PC);
			PD = Outline(PCB);
			// Each back-curve point moves along its unit normal by the room's worktop overhang,
			// and N keeps plan Y in Z. PointF is a value type, so Outline copied these points and
			// PD keeps the unshifted ones.
			for (I = 0; I <= Information.UBound(PCB, 1); I++) {
				PCB[I].X += NB[I].X * modMain.Room.WorktopOverhang;
				PCB[I].Y += NB[I].Z * modMain.Room.WorktopOverhang;
			}
			PW = Outline(PCB);
			GetLightPosition();
		}

		/// <summary>
		/// The back corner, then the curve as GetCurve gives it, which winds the outline as the
		/// top faces (Direction 1) and sides built from it need. A concave curve's ends run along
		/// the back and the side, and its back curve ends behind them, so the corner moves out as
		/// far as the curve reaches and the outline does not cross itself.
		/// </summary>
		private PointF[] Outline(PointF[] Curve)
		{
			PointF[] P = new PointF[Curve.Length + 1];
			// Example with no turn: the convex front curve ends at (0, D) and (W, 0), so the
			// corner stays (0, 0). The concave back curve starts at x = -DOORTH and ends at y =
			// -DOORTH, so the corner becomes (-DOORTH, -DOORTH).
			P[0] = new PointF(RHUnit ? mU.Width : 0, 0);
			foreach (PointF C in Curve) {
				P[0].X = RHUnit ? Math.Max(P[0].X, C.X) : Math.Min(P[0].X, C.X);
				P[0].Y = Math.Min(P[0].Y, C.Y);
			}
			Curve.CopyTo(P, 1);
			return P;
		}

		/// <summary>
		/// Every plan array turns by the same angle about centreX, centreY after the base rotation.
		/// An array left out here would be drawn and snapped at the old angle.
		/// </summary>
		public override void Rotate(double rot)
		{
			base.Rotate(rot);
			modFunctions.Rotate2D(ref Points, rot, centreX, centreY);
			modFunctions.Rotate2D(ref CarcassPoints, rot, centreX, centreY);
			modFunctions.Rotate2D(ref PF, rot, centreX, centreY);
			modFunctions.Rotate2D(ref PD, rot, centreX, centreY);
			modFunctions.Rotate2D(ref PW, rot, centreX, centreY);
		}

		/// <summary>
		/// The hinge line is drawn after the base drawing, so it lies on top.
		/// </summary>
		public override void Draw(Graphics g, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(null)] ref DrawingDimensions drawingDimensions, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(null)] ref PartsList partsList, string category = "")
		{
			base.Draw(g, ref drawingDimensions, ref partsList, category);
			DrawHinge(g);
		}

		/// <summary>
		/// Mirrors x across the unit width, then reverses the order so the winding is kept.
		/// Example: width 600 turns (0,0), (600,0), (600,500), (0,500) into (600,500), (0,500),
		/// (0,0), (600,0).
		/// </summary>
		private void Transpose(PointF[] P)
		{
			int i;
			int lastI;
			lastI = Information.UBound(P, 1);
			for (i = 0; i <= lastI; i++) {
				P[i].X = mU.Width - P[i].X;
			}
			Array.Reverse(P);
		}

		/// <summary>
		/// Draws one line from the midpoint of a carcass edge to a corner, chosen by hand and
		/// HandDoor, shifted from local to room coordinates. Example, left-hand without HandDoor:
		/// from the midpoint of corners 2 and 3, ((W-d)/2, D-d), to corner 0 at (0, 0). Selected
		/// units use the blue pen.
		/// </summary>
		private void DrawHinge(Graphics g)
		{
			PointF p1;
			PointF p2;
			SizeF OffSet;
			if (RHUnit) {
				if (HandDoor) {
					p1 = MidPt(CarcassPoints[3], CarcassPoints[0]);
					p2 = CarcassPoints[1];
				} else {
					p1 = MidPt(CarcassPoints[0], CarcassPoints[1]);
					p2 = CarcassPoints[3];
				}
			} else {
				if (HandDoor) {
					p1 = MidPt(CarcassPoints[3], CarcassPoints[0]);
					p2 = CarcassPoints[2];
				} else {
					p1 = MidPt(CarcassPoints[2], CarcassPoints[3]);
					p2 = CarcassPoints[0];
				}
			}
			OffSet = new SizeF(X, Y);
			p1 = PointF.Add(p1, OffSet);
			p2 = PointF.Add(p2, OffSet);
			if (mSelected) {
				g.DrawLine(modMain.Draw2D.BluePen, p1, p2);
			} else {
				g.DrawLine(modMain.Draw2D.BlackPen, p1, p2);
			}
		}

		private PointF MidPt(PointF P1, PointF P2)
		{
			var MidPt = new PointF((P1.X + P2.X) / 2, (P1.Y + P2.Y) / 2);
			return MidPt;
		}

		/// <summary>
		/// Tests the align corners as they would sit after moving by dx, dy. When SnapMan finds a
		/// near target, its correction is added to dx and dy and true is returned. A positive
		/// ExtraDim or ExtraDim2 first passes a corner index, chosen by hand, to RemovePoint.
		/// </summary>
		public override bool Snap(ref float dx, ref float dy, ref float xSnap, ref float ySnap)
		{
			PointF[] _AP;
			float idX = 0;
			float idY = 0;
			bool blnSnap = false;

			_AP = GetAlignPoints(dx, dy);
			if (mU.ExtraDim > 0) {
				modFunctions.RemovePoint(ref _AP, Convert.ToInt32(Interaction.IIf(RHUnit, 2, 1)));
			}
			if (mU.ExtraDim2 > 0) {
				modFunctions.RemovePoint(ref _AP, Convert.ToInt32(Interaction.IIf(RHUnit, 0, 3)));
			}
			if (modMain.SnapMan.SnapNearestPoint(_AP, ref idX, ref idY, ref xSnap, ref ySnap)) {
				dx += idX;
				dy += idY;
				blnSnap = true;
			}
			return blnSnap;
		}

		/// <summary>
		/// Adds the same align corners as Snap, with the same removals, to SnapMan at the unit's
		/// current position.
		/// </summary>
		public override void GetSnapPoints()
		{
			PointF[] _AP;
			int I;

			_AP = GetAlignPoints();
			if (mU.ExtraDim > 0) {
				modFunctions.RemovePoint(ref _AP, Convert.ToInt32(Interaction.IIf(RHUnit, 2, 1)));
			}
			if (mU.ExtraDim2 > 0) {
				modFunctions.RemovePoint(ref _AP, Convert.ToInt32(Interaction.IIf(RHUnit, 0, 3)));
			}
			for (I = 0; I <= Information.UBound(_AP, 1); I++) {
				bool b1 = false;
				bool b2 = false;
				modMain.SnapMan.AddPoint(_AP[I].X, _AP[I].Y, ref b1, ref b2);
			}
		}

		/// <summary>
		/// Adds each worktop outline point in room coordinates, the back corner first, then the
		/// overhung curve.
		/// </summary>
		public override void GetWorktopSnapPoints()
		{
			int I;
			for (I = 0; I <= Information.UBound(PW, 1); I++) {
				bool b1 = false;
				bool b2 = false;
				modMain.SnapMan.AddPoint(PW[I].X + X, PW[I].Y + Y, ref b1, ref b2);
			}
		}

		/// <summary>
		/// Marks each PW point with a filled square three screen pixels wide, scaled by PixelSize
		/// and centred by the half-size shift.
		/// </summary>
		public override void DrawWorktopSnapPoints(Graphics g)
		{
			float Size;
			int I;
			Size = 3 * modMain.Draw2D.PixelSize();
			for (I = 0; I <= Information.UBound(PW, 1); I++) {
				float xL = PW[I].X + X - Size / 2;
				float yL = PW[I].Y + Y - Size / 2;
				g.FillRectangle(Brushes.Blue, xL, yL, Size, Size);
			}
		}

		/// <summary>
		/// Uses the door-front outline PF rather than PW, so these points lie on the front without
		/// the worktop overhang.
		/// </summary>
		public override void GetCorniceSnapPoints()
		{
			int I;

			for (I = 0; I <= Information.UBound(PF, 1); I++) {
				bool b1 = false;
				bool b2 = false;
				modMain.SnapMan.AddPoint(PF[I].X + X, PF[I].Y + Y, ref b1, ref b2);
			}
		}

		/// <summary>
		/// Draws the same square markers as the worktop points, placed on PF.
		/// </summary>
		public override void DrawCorniceSnapPoints(Graphics g)
		{
			float Size;
			int I;

			Size = 3 * modMain.Draw2D.PixelSize();
			for (I = 0; I <= Information.UBound(PF, 1); I++) {
				float xL = PF[I].X + X - Size / 2;
				float yL = PF[I].Y + Y - Size / 2;
				g.FillRectangle(Brushes.Blue, xL, yL, Size, Size);
			}
		}

		/// <summary>
		/// The hit test uses the door-front outline in room coordinates, so it follows the arc
		/// rather than the unit rectangle.
		/// </summary>
		public override bool OnMe(float X, float Y, bool BBOnly = false)
		{
			return modFunctions.PtInPolygon(X, Y, GetPointsLocal(PF));
		}

		/// <summary>
		/// Walks the align corners as a closed ring, the last edge joining back to corner 0. It
		/// stops at the first edge within SnapMan's tolerance for which PtToLine also sets Inter. X
		/// and Y move to the returned point, and L1, L2 give that edge. Only the straight corner
		/// edges are tested, not the curve.
		/// </summary>
		internal override bool OnEdge(ref float X, ref float Y, ref PointF L1, ref PointF L2)
		{
			PointF[] _AP;
			PointF P1;
			PointF P2;
			PointF PIntersect = new PointF(0, 0);
			bool Inter = false;
			bool blnSnap = false;
			int I;

			_AP = GetAlignPoints();
			for (I = 0; I <= Information.UBound(_AP, 1); I++) {
				P1 = _AP[I];
				if (I == Information.UBound(_AP, 1)) {
					P2 = _AP[0];
				} else {
					P2 = _AP[I + 1];
				}
				if (modFunctions.PtToLine(X, Y, P1, P2, ref PIntersect, ref Inter) < modMain.SnapMan.Tolerance && Inter) {
					blnSnap = true;
					X = PIntersect.X;
					Y = PIntersect.Y;
					L1 = P1;
					L2 = P2;
					break;
				}
			}

			return blnSnap;
		}

		/// <summary>
		/// Snaps X, Y onto the first align corner within tolerance, in corner order. When none is
		/// near, it returns false and leaves X, Y unchanged.
		/// </summary>
		public override bool OnPoint(ref float X, ref float Y)
		{
			PointF[] _AP;
			bool blnSnap = false;
			int I;

			_AP = GetAlignPoints();
			for (I = 0; I <= Information.UBound(_AP, 1); I++) {
				if (modFunctions.WithinDistance(X, Y, _AP[I].X, _AP[I].Y, modMain.SnapMan.Tolerance)) {
					X = _AP[I].X;
					Y = _AP[I].Y;
					blnSnap = true;
					break;
				}
			}
			return blnSnap;
		}

		/// <summary>
		/// With a worktop, the box comes from PW, whose overhang can reach beyond the unit
		/// rectangle. Otherwise it comes from the four unit corners.
		/// </summary>
		public override RectangleF BoundingBox()
		{
			if (Worktop) {
				return modFunctions.BoundingRectangle(GetPointsLocal(PW));
			} else {
				return modFunctions.BoundingRectangle(GetPointsLocal(Points));
			}
		}

		/// <summary>
		/// Returns false at the first door-front point outside R, so the whole curved outline has
		/// to fit.
		/// </summary>
		public override bool InRectangle(RectangleF R)
		{
			PointF[] _P;
			int I;

			_P = GetPointsLocal(PF);
			for (I = 0; I <= Information.UBound(_P, 1); I++) {
				if (R.Contains(_P[I]) == false) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns a new array and leaves the stored local outline untouched. Example: point (100,
		/// 50) with X 1000, Y 200 and dx 10 gives (1110, 250).
		/// </summary>
		private PointF[] GetPointsLocal(PointF[] P, float dx = 0, float dy = 0)
		{
			int Last;
			PointF[] _Res;
			int I;

			Last = Information.UBound(P, 1);
			_Res = new PointF[Last + 1];
			Last = Information.UBound(P, 1);
			for (I = 0; I <= Last; I++) {
				_Res[I].X = P[I].X + X + dx;
				_Res[I].Y = P[I].Y + Y + dy;
			}
			return _Res;
		}

		/// <summary>
		/// Each outline point is returned as its own one-point array. PW is used when the unit has
		/// a worktop, worktops are shown, the code is not "600 BS" in any letter case and the
		/// drawing is not printing. Otherwise PF is used.
		/// </summary>
		protected override PointF[][] getPoints()
		{
			PointF[][] _P;
			PointF[] _Z = null;
			int I;
			bool DoorsOnly;

			DoorsOnly = Worktop & modMain.Room.ShowWorktops & (string.Compare(this.Code, "600 BS", true) != 0) & !modMain.Printing;
			if (DoorsOnly) {
				_Z = GetPointsLocal(PW);
			} else {
				_Z = GetPointsLocal(PF);
			}
			_P = new PointF[_Z.Length - 1 + 1][];
			for (I = 0; I <= _Z.Length - 1; I++) {
				_P[I] = new PointF[1];
				_P[I][0].X = _Z[I].X;
				_P[I][0].Y = _Z[I].Y;
			}
			return _P;
		}

		/// <summary>
		/// AlignCarcass chooses the carcass corners over the full unit corners. dx and dy shift
		/// them for trial positions, as Snap does.
		/// </summary>
		private PointF[] GetAlignPoints(float dx = 0, float dy = 0)
		{
			if (modMain.Def.AlignCarcass) {
				return GetPointsLocal(CarcassPoints, dx, dy);
			} else {
				return GetPointsLocal(Points, dx, dy);
			}
		}

		public override void Create3D()
		{
			PointF[] PC = new PointF[1];
			PointF[] PCB = new PointF[1];
			float[] SS = new float[1];
			float[] SSB = new float[1];
			Point3D[] NC = new Point3D[1];
			Point3D[] NB = new Point3D[1];
			// Both curves use 36 segments, because AddFascia pairs PC with PCB point for point.
			GetCurve(ref PC, ref NC, ref SS, 36, mU.ExtraDim3 == 1, true);
			GetCurve(ref PCB, ref NB, ref SSB, 36, mU.ExtraDim3 == 1, false);
			AddCarcassFaces();
			AddTopAndBase();
			// Door style 2 gets a single strip along the fascia, in the handle finish and with no
			// handles, instead of doors.
			if (GetDoorStyleIndex() == 2) {
				AddFascia(PC, NC, PCB, SS, true, modMain.Def.Reflections);
			} else {
				AddFascia(PC, NC, PCB, SS, false, modMain.Def.Reflections);
				// Two-door codes get a handle on each door beside the middle split. Others get one
				// handle near one end.
				if (TwoDoor) {
					Add2Handles(PC, SS);
				} else {
					Add1Handle(PC, SS);
				}
			}
			// The carcass outline's corners: the back corner and the ends of its curve.
			if (mU.ShowLegs()) {
				AddLegs(GetPointsLocal(new PointF[] { PD[0], PD[1], PD[PD.Length - 1] }));
			}
			if (Worktop) {
				AddWorktop();
			}
			if (Filler()) {
				AddFiller();
			}
		}

		/// <summary>
		/// Samples the quarter curve across the unit, from the front-left point (0, Depth) to the
		/// back-right point (Width, 0), at segments + 1 points. Convex bulges out about the back
		/// corner, concave bows in about the front corner. The back curve (fFront false) lies
		/// DOORTH inside the front one along the normals. S gets each point's share of the curve
		/// length, from 0 to 1. The points come back turned by the unit's orientation about its
		/// centre, like the other outlines.
		/// </summary>
		private void GetCurve(ref PointF[] P, ref Point3D[] N, ref float[] S, int segments, bool fConvex, bool fFront)
		{
			float RX = mU.Width;
			float RY = mU.Depth;
			P = new PointF[segments + 1];
			N = new Point3D[segments + 1];
			S = new float[segments + 1];
			for (int I = 0; I <= segments; I++) {
				// A runs from 0 to a quarter turn in equal steps, so with 36 segments each step is
				// 2.5 degrees.
				double A = Math.PI / 2 * I / segments;
				double NX, NY;
				if (fConvex) {
					// Example: A = 0 gives (0, D), and A = 90 degrees gives (W, 0).
					P[I].X = (float)(RX * Math.Sin(A));
					P[I].Y = (float)(RY * Math.Cos(A));
					// This vector is proportional to the ellipse's gradient, so it points away
					// from the back corner. Normalise below scales it to unit length.
					NX = Math.Sin(A) / RX;
					NY = Math.Cos(A) / RY;
				} else {
					// This arc is centred on the front corner (W, D) and has the same end points
					// as the convex case.
					P[I].X = (float)(RX * (1 - Math.Cos(A)));
					P[I].Y = (float)(RY * (1 - Math.Sin(A)));
					// This normal points toward the front corner, so in both shapes the normal
					// faces the door side.
					NX = Math.Cos(A) / RX;
					NY = Math.Sin(A) / RY;
				}
				// N keeps plan Y in its Z component, since Y is height in 3D. Unit length makes
				// DOORTH and the worktop overhang true distances.
				N[I].X = (float)NX;
				N[I].Z = (float)NY;
				modFunctions.Normalise(ref N[I]);
				// The back curve steps DOORTH against the normal, toward the back.
				if (!fFront) {
					P[I].X -= N[I].X * DOORTH;
					P[I].Y -= N[I].Z * DOORTH;
				}
				// The normal's x flips with the point's x, so it still faces outward after
				// mirroring.
				if (RHUnit) {
					P[I].X = mU.Width - P[I].X;
					N[I].X = -N[I].X;
				}
			}
			// A mirrored curve is reversed so that it still runs left to right seen from the front.
			if (RHUnit) {
				Array.Reverse(P);
				Array.Reverse(N);
			}
			// S[0] stays 0, and each S[I] sums the chord lengths so far. Rotation below does not
			// change lengths.
			float Length = 0;
			for (int I = 1; I <= segments; I++) {
				Length += (float)Math.Sqrt(Math.Pow(P[I].X - P[I - 1].X, 2) + Math.Pow(P[I].Y - P[I - 1].Y, 2));
				S[I] = Length;
			}
			double Rot = unitOrientation * Math.PI / 180;
			for (int I = 0; I <= segments; I++) {
				// Dividing by the total gives each point's share. A zero-length curve keeps its
				// raw zeros instead of dividing by zero.
				if (Length > 0)
					S[I] = S[I] / Length;
				// Points turn by unitOrientation degrees about the centre. Normals turn without
				// the centre shift because they are directions.
				double x = P[I].X - centreX;
				double y = P[I].Y - centreY;
				P[I].X = (float)(x * Math.Cos(Rot) - y * Math.Sin(Rot) + centreX);
				P[I].Y = (float)(x * Math.Sin(Rot) + y * Math.Cos(Rot) + centreY);
				double nx = N[I].X;
				double nz = N[I].Z;
				N[I].X = (float)(nx * Math.Cos(Rot) - nz * Math.Sin(Rot));
				N[I].Z = (float)(nx * Math.Sin(Rot) + nz * Math.Cos(Rot));
			}
		}

		/// <summary>
		/// Fills the space from the unit top to the room height: a lid at the room height and a
		/// side ring from PD. Nothing is built when the unit top is above the room. Room flag 8
		/// switches to the wall colour type.
		/// </summary>
		private void AddFiller()
		{
			CPolygon Face;
			colType SideC = colType.colBASE;

			if (Top > modMain.Room.Height)
				return;
			if ((modMain.Room.Flags & 8) > 0) {
				SideC = colType.colWALL;
			}
			float RTop = modMain.Room.Height;
			float RBase = Top;

			Point3D[] BaseP = new Point3D[PD.Length];
			Point3D[] TopP = new Point3D[PD.Length];

			for (int I = 0; I <= Information.UBound(PD, 1); I++) {
				{ ref var withBlock = ref BaseP[I]; withBlock = modFunctions.SetPoint(PD[I].X + X, RBase, PD[I].Y + Y); }
				{ ref var withBlock1 = ref TopP[I]; withBlock1 = modFunctions.SetPoint(PD[I].X + X, RTop, PD[I].Y + Y); }
			}

			Face = new CPolygon();
			Face.Direction = 1;
			for (int I = 0; I <= Information.UBound(TopP, 1); I++) {
				Face.AddPointV(TopP[I]);
			}
			AddFace(Face, SideC, 0, "", true);
			// The rings are reversed so the side quads are wound as in AddCarcassFaces.
			Array.Reverse(BaseP);
			Array.Reverse(TopP);
			// J wraps to 0 on the last point, closing the ring from the final curve point back to
			// the back corner.
			for (int I = 0; I <= Information.UBound(PD, 1); I++) {
				int J;
				if (I == Information.UBound(PD, 1)) {
					J = 0;
				} else {
					J = I + 1;
				}
				CreateFace(BaseP[I], TopP[I], TopP[J], BaseP[J], SideC, 4);
			}
		}

		/// <summary>
		/// Builds the carcass side ring from PD, between this[true] and Top, then an optional
		/// plinth band below it.
		/// </summary>
		private void AddCarcassFaces()
		{
			Point3D[] BaseP = new Point3D[PD.Length];
			Point3D[] TopP = new Point3D[PD.Length];
			float RTop = Top;
			float RBase = this[true];
			colType SideC = colType.colBASE;

			// SideC only colours the plinth band, and the carcass sides take colBASE.
			if (mU.ShowPlinth()) {
				if (BaseUnit) {
					SideC = colType.colPLINTH;
				} else {
					SideC = colType.colRAIL;
				}
			}

			for (int I = 0; I <= Information.UBound(PD, 1); I++) {
				{ ref var withBlock = ref BaseP[I]; withBlock = modFunctions.SetPoint(PD[I].X + X, RBase, PD[I].Y + Y); }
				{ ref var withBlock1 = ref TopP[I]; withBlock1 = modFunctions.SetPoint(PD[I].X + X, RTop, PD[I].Y + Y); }
			}

			Array.Reverse(BaseP);
			Array.Reverse(TopP);

			for (int I = 0; I <= Information.UBound(PD, 1); I++) {
				int J;
				if (I == Information.UBound(PD, 1)) {
					J = 0;
				} else {
					J = I + 1;
				}
				CreateFace(BaseP[I], TopP[I], TopP[J], BaseP[J], colType.colBASE, 4);
			}

			// Reuses the reversed rings for the plinth band. Each point's Y is set just before its
			// quad is built: base units run from mDatum up to the carcass bottom, other units hang
			// PlinthHeight below it. Flag 64 is added to the 4 used for the carcass. A unit on legs
			// has its legs instead.
			if (mU.ShowPlinth() & !mU.ShowLegs()) {
				// Example: a base unit at mDatum 0 with carcass bottom 150 gets a band from 0 to
				// 150. A wall unit with bottom 1400 and PlinthHeight 70 gets one from 1330 to
				// 1400.
				BaseP[0].Y = Convert.ToSingle(Interaction.IIf(BaseUnit, mDatum, RBase - PlinthHeight()));
				TopP[0].Y = RBase;
				for (int I = 0; I <= Information.UBound(PD, 1); I++) {
					int J;
					if (I == Information.UBound(PD, 1)) {
						J = 0;
					} else {
						J = I + 1;
					}
					// Only Y changes, and the reversed X and Z from the carcass pass stay.
					BaseP[J].Y = BaseP[0].Y;
					TopP[J].Y = TopP[0].Y;
					CreateFace(BaseP[I], TopP[I], TopP[J], BaseP[J], SideC, 4 + 64);
				}
			}
		}

		/// <summary>
		/// Closes the carcass with a lid at Top, left out when a worktop covers it, and a base at
		/// this[true]. Only the base takes the plinth or rail colour.
		/// </summary>
		private void AddTopAndBase()
		{
			colType SideC = colType.colBASE;
			Point3D[] BaseP = new Point3D[PD.Length];
			Point3D[] TopP = new Point3D[PD.Length];
			float RTop = Top;
			float RBase = this[true];
			CPolygon Face;

			if (mU.ShowPlinth()) {
				if (BaseUnit) {
					SideC = colType.colPLINTH;
				} else {
					SideC = colType.colRAIL;
				}
			}

			for (int I = 0; I <= Information.UBound(PD, 1); I++) {
				{ ref var withBlock = ref BaseP[I]; withBlock = modFunctions.SetPoint(PD[I].X + X, RBase, PD[I].Y + Y); }
				{ ref var withBlock1 = ref TopP[I]; withBlock1 = modFunctions.SetPoint(PD[I].X + X, RTop, PD[I].Y + Y); }
			}

			// Only the base ring is reversed, paired with Direction -1, while the top keeps PD
			// order with Direction 1.
			Array.Reverse(BaseP);

			if (!this.Worktop) {
				Face = new CPolygon();
				Face.Direction = 1;
				for (int I = 0; I <= Information.UBound(TopP, 1); I++) {
					Face.AddPointV(TopP[I]);
				}
				AddFace(Face, colType.colBASE, 4, "", true);
				Face = null;
			}

			Face = new CPolygon();
			Face.Direction = -1;
			for (int I = 0; I <= Information.UBound(BaseP, 1); I++) {
				Face.AddPointV(BaseP[I]);
			}
			AddFace(Face, SideC, 4, "", true);
			Face = null;
		}

		/// <summary>
		/// Builds the door front as one quad per curve segment, with normals at both ends so
		/// shading follows the curve. It then closes the door thickness against the carcass curve
		/// PI with top and bottom strips and two end caps. SegStart maps each quad to its share of
		/// the door graphic.
		/// </summary>
		private void AddFascia(PointF[] P, Point3D[] N, PointF[] PI, float[] SegStart, bool fStrip = false, bool ShowReflections = false)
		{
			Point3D[] BaseP = new Point3D[P.Length];
			Point3D[] TopP = new Point3D[P.Length];
			TFinish Finish;
			string _Graphic = "\\Door72";
			Point3D[] _N = (Point3D[])N.Clone();
			float RTop = Top;
			float RBase = this[true];
			float NewStart;
			float NewEnd;
			CPolygon Face;
			int I, J;

			Finish = GetFinish(colType.colUDOOR);
			if (fStrip) {
				Finish = GetFinish(colType.colUHANDLE);
			}
			// Both strips and style 2 doors use a 40-high band: base units take it at the top,
			// other units at the bottom.
			if (BaseUnit) {
				if (fStrip) {
					RBase = RTop - 40;
					_Graphic = "\\StripT";
				} else {
					if (GetDoorStyleIndex() == 2) {
						RTop = RTop - 40;
					}
				}
			} else {
				if (fStrip) {
					RTop = RBase + 40;
					_Graphic = "\\StripB";
				} else {
					if (GetDoorStyleIndex() == 2) {
						RBase = RBase + 40;
					}
				}
			}

			for (I = 0; I <= Information.UBound(P, 1); I++) {
				{ ref var withBlock = ref BaseP[I]; withBlock = modFunctions.SetPoint(P[I].X + X, RBase, P[I].Y + Y); }
				{ ref var withBlock1 = ref TopP[I]; withBlock1 = modFunctions.SetPoint(P[I].X + X, RTop, P[I].Y + Y); }
			}

			for (I = 0; I <= Information.UBound(P, 1) - 1; I++) {
				if (TwoDoor) {
					// J is the middle curve index, 18 for 36 segments. Positions are measured from
					// it, so the second half runs 0 to 1. Example: S[18] 0.5 and S[27] 0.75 give
					// 0.5.
					J = Convert.ToInt32(Math.Round(Math.Floor(Information.UBound(P, 1) / 2.0)));
					NewStart = (SegStart[I] - SegStart[J]) / (1 - SegStart[J]);
					NewEnd = (SegStart[I + 1] - SegStart[J]) / (1 - SegStart[J]);
				} else {
					NewStart = SegStart[I];
					NewEnd = SegStart[I + 1];
				}
				Face = new CPolygon(BaseP[I], BaseP[I + 1], TopP[I + 1], TopP[I]);
				Face.Add4Normals(_N[I], _N[I + 1], _N[I + 1], _N[I]);
				Face.SetFinish(Finish, true, !ShowReflections);
				Face.SetSegment(NewStart, NewEnd);
				Face.Graphic = _Graphic;
				Face.DoorStyleIndex = (short)(GetDoorStyleIndex());
				Face.Flags |= 16 | 256;
				if (Finish.Rotated == 2)
					Face.Flags |= 64;
				modMain.Scene.AddFace(Face, true);
			}
			BaseP = new Point3D[4];
			TopP = new Point3D[4];
			// Each segment gets a top and a bottom strip between the front point and the carcass
			// point. The first and last segments also get an end cap.
			for (I = 0; I <= Information.UBound(P, 1) - 1; I++) {
				{ Point3D _Point = modFunctions.SetPoint(P[I].X + X, RTop, P[I].Y + Y); TopP[0] = _Point; }
				{ Point3D _Point = modFunctions.SetPoint(P[I + 1].X + X, RTop, P[I + 1].Y + Y); TopP[1] = _Point; }
				{ Point3D _Point = modFunctions.SetPoint(PI[I + 1].X + X, RTop, PI[I + 1].Y + Y); TopP[2] = _Point; }
				{ Point3D _Point = modFunctions.SetPoint(PI[I].X + X, RTop, PI[I].Y + Y); TopP[3] = _Point; }
				Face = new CPolygon(TopP[0], TopP[1], TopP[2], TopP[3]);
				Face.SetFinish(Finish, true, true);
				Face.Direction = 1;
				Face.Flags |= 4;
				if (Finish.Rotated == 2)
					Face.Flags |= 64;
				modMain.Scene.AddFace(Face, true);
				{ Point3D _Point = modFunctions.SetPoint(P[I].X + X, RBase, P[I].Y + Y); BaseP[0] = _Point; }
				{ Point3D _Point = modFunctions.SetPoint(P[I + 1].X + X, RBase, P[I + 1].Y + Y); BaseP[1] = _Point; }
				{ Point3D _Point = modFunctions.SetPoint(PI[I + 1].X + X, RBase, PI[I + 1].Y + Y); BaseP[2] = _Point; }
				{ Point3D _Point = modFunctions.SetPoint(PI[I].X + X, RBase, PI[I].Y + Y); BaseP[3] = _Point; }
				// The bottom points go in the order 0, 3, 2, 1, the reverse of the top's 0, 1, 2,
				// 3, to suit Direction -1.
				Face = new CPolygon(BaseP[0], BaseP[3], BaseP[2], BaseP[1]);
				Face.SetFinish(Finish, true, true);
				Face.Direction = -1;
				Face.Flags |= 4;
				if (Finish.Rotated == 2)
					Face.Flags |= 64;
				modMain.Scene.AddFace(Face, true);
				if (I == 0) {
					Face = new CPolygon(BaseP[0], TopP[0], TopP[3], BaseP[3]);
					Face.SetFinish(Finish, true, true);
					Face.Flags |= 4;
					if (Finish.Rotated == 2)
						Face.Flags |= 64;
					modMain.Scene.AddFace(Face, true);
				}
				if (I == Information.UBound(P, 1) - 1) {
					Face = new CPolygon(TopP[1], BaseP[1], BaseP[2], TopP[2]);
					Face.SetFinish(Finish, true, true);
					Face.Flags |= 4;
					if (Finish.Rotated == 2)
						Face.Flags |= 64;
					modMain.Scene.AddFace(Face, true);
				}
			}
		}

		/// <summary>
		/// Extrudes PW upward by the room's surface height: a top face in PW order, a base face in
		/// reverse order, and sides from AddSides.
		/// </summary>
		private void AddWorktop()
		{
			int Last;
			Point3D[] Base;
			Point3D[] Top;
			CPolygon Face;
			int I;

			Last = Information.UBound(PW, 1);
			Base = new Point3D[Last + 1];
			Top = new Point3D[Last + 1];
			for (I = 0; I <= Last; I++) {
				Base[I].X = X + PW[I].X;
				Base[I].Z = Y + PW[I].Y;
				// The local array Top hides the Top property, hence this.Top for the worktop's
				// base height.
				Base[I].Y = this.Top;
				Top[I].X = Base[I].X;
				Top[I].Z = Base[I].Z;
				Top[I].Y = Base[I].Y + modMain.Room.surfHeight;
			}
			Face = new CPolygon();
			Face.Direction = 1;
			Face.Shine = 3;
			Face.TextureRotation = TextureRotation(colType.colWORKTOP);
			for (I = 0; I <= Last; I++) {
				Face.AddPointV(Top[I]);
			}
			AddFace(Face, colType.colWORKTOP, 4 + 1024, "", false);
			Face = null;
			Face = new CPolygon();
			Face.Direction = -1;
			Face.TextureRotation = TextureRotation(colType.colWORKTOP);
			for (I = Information.UBound(Base, 1); I >= 0; I += -1) {
				Face.AddPointV(Base[I]);
			}
			AddFace(Face, colType.colWORKTOP, 4, "", true);
			Face = null;
			AddSides(Base, Top, colType.colWORKTOP, true, true, "", false);
		}

		/// <summary>
		/// Finds the segment whose S range holds SegPos and interpolates along it. Example: SegPos
		/// 0.07 with S[2] 0.05 and S[3] 0.08 gives 0.02 / 0.03, about 0.67 of the way along segment
		/// 2.
		/// </summary>
		private void Add1Handle(PointF[] P, float[] SS, bool robeHandle = false)
		{
			float SegPos = -1;
			float HHeight;
			float NewSegPos;
			Point3D HandlePt;
			float Rotation;
			float Tilt = 0;
			int I;

			if (robeHandle) {
				bool extended = (modMain.Room.Flags & 64) > 0;
				if (extended) {
					HHeight = 0.645f;
					SegPos = 0.5f;
					Tilt = 90;
				} else {
					HHeight = 0.5f;
					SegPos = 0.08f;
					// A right-hand unit with HandDoor, or a left-hand unit without it, puts the
					// handle at the other end, 1 - SegPos.
					if ((RHUnit && HandDoor) || (!RHUnit && !HandDoor))
						SegPos = 1 - SegPos;
				}
				float diff = Top - this[false];
				if (BaseUnit) {
					HHeight = mDatum + diff - (diff - modMain.Room.PLHeight) * HHeight;
				} else {
					HHeight = mDatum + modMain.Room.wUnitDFL - mU.Height * (1 - HHeight);
				}
			} else {
				HHeight = HandleHeight();
				if (modMain.cMan.InsetFrame(GetDoorStyleIndex())) {
					SegPos = 0.16f;
				} else {
					SegPos = 0.07f;
				}
				if ((RHUnit && HandDoor) || (!RHUnit && !HandDoor))
					SegPos = 1 - SegPos;
			}

			for (I = 0; I <= Information.UBound(P, 1) - 1; I++) {
				// The comparisons are strict, so a SegPos exactly on a sample point matches no
				// segment and adds no handle.
				if (SegPos > SS[I] & SegPos < SS[I + 1]) {
					NewSegPos = (SegPos - SS[I]) / (SS[I + 1] - SS[I]);
					HandlePt.X = P[I].X + (P[I + 1].X - P[I].X) * NewSegPos;
					HandlePt.Z = P[I].Y + (P[I + 1].Y - P[I].Y) * NewSegPos;
					HandlePt.Y = HHeight;
					// The handle turns to the segment direction, from point I+1 back to I, in
					// degrees.
					Rotation = Convert.ToSingle(modFunctions.FindAngle(P[I + 1].X, P[I + 1].Y, P[I].X, P[I].Y) * 180 / System.Math.PI);
					modFunctions.Transform3D(ref HandlePt, X, Y, 0, centreX, centreY);
					modMain.Scene.AddHandle(HandlePt.X, HandlePt.Y, HandlePt.Z, Rotation, Tilt, false, false, false, false);
					break;
				}
			}
		}

		/// <summary>
		/// Splits the curve at MidPt and rescales each half to run 0 to 1. The first half looks for
		/// 1 - SegPos and the second for SegPos. Example: SegPos 0.07 puts handles at 0.93 of the
		/// first door and 0.07 of the second, both beside the split.
		/// </summary>
		private void Add2Handles(PointF[] P, float[] SegStart, bool robeHandle = false)
		{
			int MidPt = Convert.ToInt32(Math.Round(Math.Floor(Information.UBound(P, 1) / 2.0)));
			float HHeight;
			float SegPos;
			Point3D HandlePt;
			float Rotation;
			float Tilt = 0;
			int I;

			if (robeHandle) {
				bool extended = (modMain.Room.Flags & 64) > 0;
				if (extended) {
					HHeight = 0.645f;
					SegPos = 0.5f;
					Tilt = 90;
				} else {
					HHeight = 0.5f;
					SegPos = 0.08f;
				}
				float diff = Top - this[false];
				if (BaseUnit) {
					HHeight = mDatum + diff - (diff - modMain.Room.PLHeight) * HHeight;
				} else {
					HHeight = mDatum + modMain.Room.wUnitDFL - diff * (1 - HHeight);
				}
			} else {
				HHeight = HandleHeight();
				if (modMain.cMan.InsetFrame(GetDoorStyleIndex())) {
					SegPos = 0.16f;
				} else {
					SegPos = 0.07f;
				}
			}
			float SegPosR = 1 - SegPos;
			float SegStartT;
			float SegEndT;
			for (I = 0; I <= Information.UBound(P, 1) - 1; I++) {
				float SegD = 0;
				if (I < MidPt) {
					SegStartT = SegStart[I] / SegStart[MidPt];
					SegEndT = SegStart[I + 1] / SegStart[MidPt];
					if (SegPosR > SegStartT & SegPosR <= SegEndT) {
						SegD = SegPosR;
					}
				} else {
					SegStartT = (SegStart[I] - SegStart[MidPt]) / (1 - SegStart[MidPt]);
					SegEndT = (SegStart[I + 1] - SegStart[MidPt]) / (1 - SegStart[MidPt]);
					if (SegPos > SegStartT & SegPos <= SegEndT) {
						SegD = SegPos;
					}
				}
				// SegD stays 0 on segments holding neither position. The half-open ranges split
				// each half, so each half gets at most one handle.
				if (SegD > 0) {
					HandlePt.X = P[I].X + (P[I + 1].X - P[I].X) * (SegD - SegStartT) / (SegEndT - SegStartT);
					HandlePt.Z = P[I].Y + (P[I + 1].Y - P[I].Y) * (SegD - SegStartT) / (SegEndT - SegStartT);
					HandlePt.Y = HHeight;
					Rotation = Convert.ToSingle(modFunctions.FindAngle(P[I + 1].X, P[I + 1].Y, P[I].X, P[I].Y) * 180 / System.Math.PI);
					modFunctions.Transform3D(ref HandlePt, X, Y, 0, centreX, centreY);
					modMain.Scene.AddHandle(HandlePt.X, HandlePt.Y, HandlePt.Z, Rotation, Tilt, false, false, false, false);
				}
			}
		}

		/// <summary>
		/// Works from a fraction RaisedF of the door and an Offset indexed by DoorHandleIndex,
		/// which must be 0 to 6. Example: a base unit at datum 0 with height 720, PLHeight 150,
		/// RaisedF 0.07 and Offset 0 gives 720 - 570 × 0.07 = 680.1.
		/// </summary>
		private float HandleHeight()
		{
			float[] Offset = {
				0,
				0,
				75,
				75,
				112,
				112,
				0
			};
			int DHandle = modMain.cMan.DoorHandleIndex;
			float RaisedF;
			float HH;

			if (DHandle > 1) {
				RaisedF = Convert.ToSingle(Interaction.IIf(modMain.cMan.InsetFrame(GetDoorStyleIndex()), 0.14f, 0.11f));
			} else {
				RaisedF = Convert.ToSingle(Interaction.IIf(modMain.cMan.InsetFrame(GetDoorStyleIndex()), 0.11f, 0.07f));
			}
			if (BaseUnit) {
				HH = (mDatum + mU.Height) - (mU.Height - modMain.Room.PLHeight) * RaisedF - Offset[DHandle];
			} else {
				HH = (mDatum + modMain.Room.wUnitDFL) - mU.Height * (1 - RaisedF) + Offset[DHandle];
			}
			return HH;
		}

		/// <summary>
		/// The check is case-sensitive. It drives the mirroring in Resize, Outline and GetCurve and
		/// the hinge and handle choices.
		/// </summary>
		private bool RHUnit {
			get {
				return Code.EndsWith("R");
			}
		}

		private bool TwoDoor {
			get {
				return Code.Contains("Q2") | Code.StartsWith("DR");
			}
		}

		/// <summary>
		/// True exactly when the unit is not two-door.
		/// </summary>
		public override bool FlipHinge {
			get {
				return !TwoDoor;
			}
		}

	}

}
