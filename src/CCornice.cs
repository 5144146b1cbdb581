/*
 * Models a cornice as a 2D polyline, Points, set at height mDatum above Room.wUnitDFL. Resize
 * derives two offset lines from it: outerPoints at Room.CornWidth on one side and innerPoints at
 * CDEPTH on the other. OutlinePolygon joins these into the closed shape used for hit tests,
 * bounds, drawing and slicing. A new line is built by Init(x, y), repeated AddPoint calls and then
 * Complete, which needs two points before it calls Resize. DragBy, RotateAt, Mirror, Flip and
 * Reverse each edit Points and then call Resize, while Create3D lifts the outline into two vertex
 * rings that AddObjectPlain turns into scene faces.
 */
namespace LORDETRA
{

	public class CCornice : CItem
	{

		internal int numPoints;
		internal System.Drawing.PointF[] Points;
		/// <summary>
		/// Offset copies of Points, one entry per point, rebuilt by Resize; null until Resize first
		/// runs.
		/// </summary>
		private System.Drawing.PointF[] outerPoints;
		private System.Drawing.PointF[] innerPoints;
		internal bool fComplete;
		private bool mSelected;
		/// <summary>
		/// Last cursor position, updated by AddPoint and RubberBand.
		/// </summary>
		private float xNew;
		private float yNew;
		internal short mDatum;
		/// <summary>
		/// Fixed offset on the inner side, against the room-wide CornWidth on the outer side.
		/// </summary>
		private const short CDEPTH = 20;
		/// <summary>
		/// Direction in radians of the last segment added, used by AddPoint.
		/// </summary>
		private double au;
				public CCornice() : base()
		{
		}

		public void Init(float startx, float starty)
		{
			fComplete = false;
			numPoints = 1;
			Points = new System.Drawing.PointF[1];
			Points[0].X = startx;
			Points[0].Y = starty;
		}

		public void Init(Point3D[] P)
		{
			// The 3D X and Z become the 2D X and Y. The first point's Y less Room.wUnitDFL,
			// rounded, becomes the datum, and reversing the order puts the offsets on the opposite
			// sides to the input order.
			numPoints = Microsoft.VisualBasic.Information.UBound(P, 1) + 1;
			Points = new System.Drawing.PointF[numPoints - 1 + 1];
			int numPointsM1 = numPoints - 1;
			for (int i = 0; i <= numPointsM1; i++) {
				Points[i].X = P[i].X;
				Points[i].Y = P[i].Z;
			}
			mDatum = (short)System.Math.Round(P[0].Y - modMain.Room.wUnitDFL);
			Reverse();
		}

		public void InitTB(System.Drawing.PointF[] P, float Level)
		{
			// The array is copied, so later edits to Points leave the caller's array unchanged.
			Points = (System.Drawing.PointF[])P.Clone();
			numPoints = Microsoft.VisualBasic.Information.UBound(Points, 1) + 1;
			mDatum = (short)System.Math.Round(Level - modMain.Room.wUnitDFL);
			Reverse();
		}

		/// <summary>
		/// Used by Clone. Unlike the public overloads it keeps the point order and calls Complete,
		/// so a copy with two or more points is marked complete with its offsets built.
		/// </summary>
		private void Init(System.Drawing.PointF[] P, short Datum)
		{
			Points = (System.Drawing.PointF[])P.Clone();
			numPoints = Microsoft.VisualBasic.Information.UBound(Points, 1) + 1;
			mDatum = Datum;
			Complete();
		}

		public override double orientation()
		{
			return 0;
		}

		public override CItem Clone {
			get {
				{
					CCornice C = new CCornice();
					C.Init(Points, mDatum);
					return C;
				}
			}
		}

		/// <summary>
		/// Builds a ring of 2 * numPoints vertices: inner points forwards, then outer points
		/// backwards. With three points the ring is inner0, inner1, inner2, outer2, outer1, outer0,
		/// so walking it goes down one side and back up the other. Resize must have run first.
		/// </summary>
		private System.Drawing.PointF[] OutlinePolygon()
		{
			System.Drawing.PointF[] P = new System.Drawing.PointF[(numPoints * 2 - 1) + 1];

			int numPointsM1 = numPoints - 1;
			for (int i = 0; i <= numPointsM1; i++) {
				P[i].X = innerPoints[i].X;
				P[i].Y = innerPoints[i].Y;
				P[i + numPoints].X = outerPoints[numPoints - 1 - i].X;
				P[i + numPoints].Y = outerPoints[numPoints - 1 - i].Y;
			}
			return P;
		}

		public override bool OnMe(float X, float Y, bool BBOnly = false)
		{
			// When the outer width is under three pixels, a pick within two pixels of either
			// offset line counts as a hit; otherwise the pick must lie inside the outline.
			if (modMain.Room.CornWidth < 3 * modMain.Draw2D.PixelSize()) {
				return OnPerimeter(X, Y);
			} else {
				return modFunctions.PtInPolygon(X, Y, OutlinePolygon());
			}
		}

		public override bool InRectangle(System.Drawing.RectangleF R)
		{
			// Only the centre-line points are tested, not the offset outline; the method returns
			// false at the first point outside R.
			int iEnd = Microsoft.VisualBasic.Information.UBound(Points, 1);
			for (int i = 0; i <= iEnd; i++) {
				if (!R.Contains(Points[i])) {
					return false;
				}
			}
			return true;
		}

		public override System.Drawing.RectangleF BoundingBox()
		{
			return modFunctions.BoundingRectangle(OutlinePolygon());
		}

		/// <summary>
		/// Checks each segment of the inner and outer lines. A hit needs the distance under
		/// tolerance and PtToLine to report OnLine; the end lines joining the two sides are not
		/// tested.
		/// </summary>
		private bool OnPerimeter(float X, float Y)
		{
			float tolerance = 2 * modMain.Draw2D.PixelSize();
			bool Hit = false;
			System.Drawing.PointF ip = default;
			bool OnLine = default;

			int numPointsM2 = numPoints - 2;
			for (int i = 0; i <= numPointsM2; i++) {
				var A = innerPoints[i];
				var B = innerPoints[i + 1];
				var C = outerPoints[i];
				var D = outerPoints[i + 1];

				if (modFunctions.PtToLine(X, Y, A, B, ref ip, ref OnLine) < tolerance) {
					if (OnLine) {
						Hit = true;
						break;
					}
				}
				if (modFunctions.PtToLine(X, Y, C, D, ref ip, ref OnLine) < tolerance) {
					if (OnLine) {
						Hit = true;
						break;
					}
				}
			}
			return Hit;
		}

		public override short Datum {
			get {
				{
					return mDatum;
				}
			}
			set {
				mDatum = value;
			}
		}

		public override bool Selected {
			get {
				{
					return mSelected;
				}
			}
			set {
				mSelected = value;
			}
		}

		/// <summary>
		/// Sums the segment lengths and divides by 1000: segments of 1500 and 2500 give 4.
		/// </summary>
		public float Length {
			get {
				float l = 0;

				int numPointsM2 = numPoints - 2;
				for (int i = 0; i <= numPointsM2; i++) {
					l = l + modFunctions.Distance(Points[i], Points[i + 1]);
				}
				l = l / 1000f;
				return l;
			}
		}

		public override System.Drawing.RectangleF RubberBand(float X, float Y)
		{
			// The box spans the last fixed point, the previous cursor and the new one, so it
			// covers both the old and the new rubber line before the new cursor is stored.
			float xMin = modFunctions.MinValue(X, xNew, Points[numPoints - 1].X);
			float xMax = modFunctions.MaxValue(X, xNew, Points[numPoints - 1].X);
			float yMin = modFunctions.MinValue(Y, yNew, Points[numPoints - 1].Y);
			float yMax = modFunctions.MaxValue(Y, yNew, Points[numPoints - 1].Y);

			xNew = X;
			yNew = Y;

			System.Drawing.RectangleF BB = new System.Drawing.RectangleF(xMin, yMin, (xMax - xMin), (yMax - yMin));
			return BB;
		}

		public override void Create3D()
		{
			// Npoints is the last index, so each array holds 2 * numPoints vertices. The first
			// half of tv is Points backwards at base level, and the first half of bv is
			// outerPoints backwards at CornHeight above; both second halves are innerPoints
			// forwards. With three points tv is P2, P1, P0, I0, I1, I2, so index i and 2 * Npoints
			// + 1 - i share a source point.
			int Npoints = numPoints - 1;
			Point3D[] bv = new Point3D[(Npoints * 2 + 1) + 1];
			Point3D[] tv = new Point3D[(Npoints * 2 + 1) + 1];

			float wLevel = modMain.Room.wUnitDFL + mDatum;

			int numPointsM1 = Npoints;
			for (int i = 0; i <= numPointsM1; i++) {
				tv[i] = modFunctions.SetPoint(Points[Npoints - i].X, wLevel, Points[Npoints - i].Y);
				bv[i] = modFunctions.SetPoint(outerPoints[Npoints - i].X, wLevel + modMain.Room.CornHeight, outerPoints[Npoints - i].Y);
				tv[2 * Npoints - i + 1] = modFunctions.SetPoint(innerPoints[Npoints - i].X, wLevel, innerPoints[Npoints - i].Y);
				bv[2 * Npoints - i + 1] = modFunctions.SetPoint(innerPoints[Npoints - i].X, wLevel + modMain.Room.CornHeight, innerPoints[Npoints - i].Y);
			}

			// tv binds to AddObjectPlain's parameter named bv, and bv to the one named tv.
			AddObjectPlain(ref tv, ref bv);
		}

		/// <summary>
		/// Needs at least two points, which Complete checks. Each end is offset at right angles to
		/// its own segment: outward by CornWidth at Ang minus 90, inward by CDEPTH at Ang plus 90.
		/// </summary>
		public void Resize()
		{
			outerPoints = new System.Drawing.PointF[numPoints - 1 + 1];
			innerPoints = new System.Drawing.PointF[numPoints - 1 + 1];

			double Ang = modFunctions.FindAngle(Points[1].X, Points[1].Y, Points[0].X, Points[0].Y);
			Ang = Ang * 180 / System.Math.PI;
			outerPoints[0].X = (float)(modFunctions.xPtInDir(Points[0].X, Ang - 90, modMain.Room.CornWidth));
			outerPoints[0].Y = (float)(modFunctions.yPtInDir(Points[0].Y, Ang - 90, modMain.Room.CornWidth));
			innerPoints[0].X = (float)(modFunctions.xPtInDir(Points[0].X, Ang + 90, CDEPTH));
			innerPoints[0].Y = (float)(modFunctions.yPtInDir(Points[0].Y, Ang + 90, CDEPTH));

			if (numPoints == 2) {
				outerPoints[1].X = modFunctions.xPtInDir(Points[1].X, Ang - 90, modMain.Room.CornWidth);
				outerPoints[1].Y = modFunctions.yPtInDir(Points[1].Y, Ang - 90, modMain.Room.CornWidth);
				innerPoints[1].X = (float)(modFunctions.xPtInDir(Points[1].X, Ang + 90, CDEPTH));
				innerPoints[1].Y = (float)(modFunctions.yPtInDir(Points[1].Y, Ang + 90, CDEPTH));
				return;
			}

			double AngB = default;
			int numPointsM2 = numPoints - 2;
			for (int i = 1; i <= numPointsM2; i++) {
				//two points either side of the joint
				int j = i - 1;
				int k = i;
				int l = i + 1;
				//angle of line joining points
				double AngT = modFunctions.FindAngle(Points[k].X, Points[k].Y, Points[j].X, Points[j].Y);
				AngT = AngT * 180 / System.Math.PI;
				AngB = modFunctions.FindAngle(Points[l].X, Points[l].Y, Points[k].X, Points[k].Y);
				AngB = AngB * 180 / System.Math.PI;

				//equate b and c lines to get d between b and c
				double Ang2 = (AngT - AngB) / 2;
				// Ang2 is half the turn at the joint, and the offset runs along the bisector.
				// Dividing the width by cos(Ang2) gives the mitre length that keeps both offset
				// segments CornWidth away. A straight joint gives d = CornWidth; a right-angle
				// turn gives d of about 1.414 * CornWidth.
				Ang = Ang2 + AngB - 90;
				//find d from CornWidth and Ang2
				double d = modMain.Room.CornWidth / System.Math.Cos(Ang2 * System.Math.PI / 180);

				//convert back to cartesian
				double xSize = System.Math.Cos(Ang * System.Math.PI / 180) * d;
				double ySize = System.Math.Sin(Ang * System.Math.PI / 180) * d;

				outerPoints[k].X = (float)((double)Points[k].X + xSize);
				outerPoints[k].Y = (float)((double)Points[k].Y + ySize);

				Ang2 = (AngT - AngB) / 2;
				Ang = Ang2 + AngB + 90;
				d = CDEPTH / System.Math.Cos(Ang2 * System.Math.PI / 180);

				//convert back to cartesian
				xSize = System.Math.Cos(Ang * System.Math.PI / 180) * d;
				ySize = System.Math.Sin(Ang * System.Math.PI / 180) * d;

				innerPoints[k].X = (float)((double)Points[k].X + xSize);
				innerPoints[k].Y = (float)((double)Points[k].Y + ySize);
			}
			// The last point reuses AngB, the direction of the final segment left by the loop.
			outerPoints[numPoints - 1].X = modFunctions.xPtInDir(Points[numPoints - 1].X, AngB - 90, modMain.Room.CornWidth);
			outerPoints[numPoints - 1].Y = modFunctions.yPtInDir(Points[numPoints - 1].Y, AngB - 90, modMain.Room.CornWidth);
			innerPoints[numPoints - 1].X = (float)(modFunctions.xPtInDir(Points[numPoints - 1].X, AngB + 90, CDEPTH));
			innerPoints[numPoints - 1].Y = (float)(modFunctions.yPtInDir(Points[numPoints - 1].Y, AngB + 90, CDEPTH));
		}

		public override bool AddPoint(float X, float Y)
		{
			// A repeat of the last point is refused. So is a point whose direction is within 0.001
			// radians of exactly reversing the previous segment: after a segment at angle 0, a new
			// one at PI is rejected.
			if (X == Points[numPoints - 1].X & Y == Points[numPoints - 1].Y) {
				return false;
			}

			if (numPoints > 1) {
				double ang = modFunctions.FindAngle(X, Y, Points[numPoints - 1].X, Points[numPoints - 1].Y);
				if (System.Math.Abs(System.Math.Abs(ang - au) - System.Math.PI) < 0.001) {
					return false;
				}
			}

			if (numPoints > 0) {
				au = modFunctions.FindAngle(X, Y, Points[numPoints - 1].X, Points[numPoints - 1].Y);
			}

			System.Array.Resize(ref Points, numPoints + 1);
			Points[numPoints].X = X;
			Points[numPoints].Y = Y;
			numPoints = numPoints + 1;
			xNew = X;
			yNew = Y;

			return true;
		}

		public override void DragBy(float dx, float dy)
		{
			int numPointsM1 = numPoints - 1;
			for (int i = 0; i <= numPointsM1; i++) {
				Points[i].X = Points[i].X + dx;
				Points[i].Y = Points[i].Y + dy;
			}
			Resize();
		}

		public override void RotateAt(double rot, float XC, float YC)
		{
			modFunctions.Rotate2D(ref Points, rot, XC, YC);
			Resize();
		}

		public override void Mirror(float XC)
		{
			int numPointsM1 = numPoints - 1;
			for (int i = 0; i <= numPointsM1; i++) {
				Points[i].X = XC + XC - Points[i].X;
			}

			// Reflection swaps left and right of the direction of travel, so reversing the order
			// keeps the outer offset on the same side of the shape; Flip does the same for Y.
			System.Array.Reverse(Points);
			Resize();
		}

		public override void Flip(float YC)
		{
			int numPointsM1 = numPoints - 1;
			for (int i = 0; i <= numPointsM1; i++) {
				Points[i].Y = YC + YC - Points[i].Y;
			}

			System.Array.Reverse(Points);
			Resize();
		}

		/// <summary>
		/// Tests the points as if moved by dx, dy. When SnapMan finds a snap, its extra offset is
		/// added to dx and dy; Points itself is not changed.
		/// </summary>
		public override bool Snap(ref float dx, ref float dy, ref float xSnap, ref float ySnap)
		{
			System.Drawing.PointF[] NewPoints = new System.Drawing.PointF[numPoints - 1 + 1];

			{
				var withBlock = NewPoints;
				int numPointsM1 = numPoints - 1;
				for (int i = 0; i <= numPointsM1; i++) {
					withBlock[i].X = Points[i].X + dx;
					withBlock[i].Y = Points[i].Y + dy;
				}
			}

			// find any snap
			float Xofs = default;
			float Yofs = default;
			if (modMain.SnapMan.SnapNearestPoint(NewPoints, ref Xofs, ref Yofs, ref xSnap, ref ySnap)) {
				// return adjusted values
				dx = dx + Xofs;
				dy = dy + Yofs;
				return true;
			} else {
				return false;
			}
		}

		public override bool Complete(bool NewItem = true)
		{
			// Fewer than two points leave the cornice incomplete, since Resize needs a first
			// segment.
			if (numPoints < 2) {
				return false;
			}

			Resize();
			fComplete = true;
			return true;
		}

		public override void Reverse()
		{
			System.Array.Reverse(Points);
			Resize();
		}

		/// <summary>
		/// The first loop pairs each segment of the first half with the mirrored segment of the
		/// second half (j = tvNp - i), giving one face per segment at the level passed in as tv.
		/// The second loop does the same for bv with the vertex order reversed. The last two loops
		/// add a face between the two levels on every edge of the 2 * numPoints ring.
		/// </summary>
		private void AddObjectPlain(ref Point3D[] bv, ref Point3D[] tv)
		{
			int tvNp = Microsoft.VisualBasic.Information.UBound(tv, 1);
			float Tx = (float)modMain.cMan[colType.colCORNICE];
			float Ty = modMain.cMan.get_SpacingY(colType.colCORNICE);

			int numPointsM2 = numPoints - 2;
			for (int i = 0; i <= numPointsM2; i++) {
				int j = tvNp - i;
				CPolygon P = new CPolygon(tv[i], tv[i + 1], tv[j - 1], tv[j]);
				{
					var withBlock = P;
					withBlock.Direction = 1;
					withBlock.Flags = 4;
					withBlock.TextureRotation = TextureRotation(tv[i], tv[i + 1]);
					withBlock.SetFinish(colType.colCORNICE, true, false);
					modMain.Scene.AddFace(P, true);
				}
			}

			for (int i = 0; i <= numPoints - 2; i++) {
				int j = tvNp - i;
				CPolygon P = new CPolygon(bv[j], bv[j - 1], bv[i + 1], bv[i]);
				{
					var withBlock = P;
					withBlock.Direction = -1;
					withBlock.Flags = 4;
					withBlock.TextureRotation = TextureRotation(bv[i], bv[i + 1]);
					withBlock.SetFinish(colType.colCORNICE, true, false);
					modMain.Scene.AddFace(P, true);
				}
			}

			// With three points (tvNp 5) this loop covers edges 2-3, 3-4, 4-5 and the wrap 5-0,
			// which include both ends of the cornice; the next loop covers 0-1 and 1-2.
			for (int i = numPoints - 1; i <= tvNp; i++) {
				int j;
				if (i == tvNp) {
					j = 0;
				} else {
					j = i + 1;
				}

				CPolygon P = new CPolygon(bv[i], bv[j], tv[j], tv[i]);
				{
					var withBlock = P;
					withBlock.Flags = 68;
					withBlock.SetFinish(colType.colCORNICE, true, false);
					modMain.Scene.AddFace(P, true);
				}
			}

			for (int i = 0; i <= numPoints - 2; i++) {
				CPolygon P = new CPolygon(bv[i], bv[i + 1], tv[i + 1], tv[i]);
				{
					var withBlock = P;
					withBlock.Flags = 68;
					withBlock.SetFinish(colType.colCORNICE, true, false);
					modMain.Scene.AddFace(P, true);
				}
			}
		}

		private float TextureRotation(Point3D P1, Point3D P2)
		{
			// for rotation we need to know the direction in which to rotate

			float TR = (float)(System.Math.PI / 2 - modFunctions.FindAngle(P1.X, P1.Z, P2.X, P2.Z));
			return TR;
		}

		/// <summary>
		/// A complete cornice narrower than one pixel is not drawn as a centre line; lines in
		/// progress or selected are drawn blue.
		/// </summary>
		/// <summary>
		/// A complete cornice is its filled outline; the centre line shows unless the cornice is
		/// narrower than a pixel.
		/// </summary>
		public override void Draw(System.Drawing.Graphics g, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(null)] ref DrawingDimensions drawingDimensions, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(null)] ref PartsList partsList, string category = "")
		{
			if (fComplete) {
				// The last argument is false while printing or while this cornice is selected
				// during a drag, because & binds tighter than |.
				modFunctions.VBPolygon(g, OutlinePolygon(), mSelected, !(modMain.Printing | mSelected & modMain.Selection.Dragging));
			}
			DrawCentreLine(g);
		}

		public override void DrawSlice(System.Drawing.Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, ref PartsList partsList, string category)
		{
			// Each outline vertex is wrapped as a one-point array for getVerticalSlice. Height is
			// CornHeight and the base is Room.wUnitDFL plus the datum; nothing is drawn when the
			// slice misses.
			System.Drawing.PointF[] P = OutlinePolygon();
			System.Drawing.PointF[][] outline = new System.Drawing.PointF[P.Length][];
			for (int i = 0; i <= P.Length - 1; i++) {
				outline[i] = new System.Drawing.PointF[] { P[i] };
			}
			bool intersects = false;
			System.Drawing.PointF[][] slice = modFunctions.getVerticalSlice(modMain.Room.CornHeight, modMain.Room.wUnitDFL + mDatum, outline, sliceLine, ref drawingDimensions, ref intersects, category);
			if (intersects) {
				modFunctions.DrawVerticalSlice(g, slice);
			}
		}

		private void DrawCentreLine(System.Drawing.Graphics g)
		{
			if (fComplete & modMain.Room.CornWidth < modMain.Draw2D.PixelSize()) {
				// dont draw it
				return;
			}

			int numPointsM2 = numPoints - 2;
			for (int i = 0; i <= numPointsM2; i++) {
				if (fComplete & !mSelected) {
					g.DrawLine(modMain.Draw2D.BlackPen, Points[i].X, Points[i].Y, Points[i + 1].X, Points[i + 1].Y);
				} else {
					g.DrawLine(modMain.Draw2D.BluePen, Points[i].X, Points[i].Y, Points[i + 1].X, Points[i + 1].Y);
				}
			}
		}

		public override string Code {
			get { return ""; }
		}

		public override string UserCode {
			get { return "Cornice"; }
		}

		public override int Top {
			// Base level plus datum plus CornHeight, truncated toward zero by the int cast.
			get { return (int)(modMain.Room.wUnitDFL + mDatum + modMain.Room.CornHeight); }
		}
	}
}
