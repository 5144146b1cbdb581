/*
 * Holds a worktop as a polygon of corner points, each with a fillet radius. Init starts the
 * outline, AddPoint and RubberBand extend it while the user draws, and Complete closes it, sets
 * its winding and zeroes the radii. From then on PF, the outline with fillets turned into points,
 * and PG, the grip positions, are derived from Points and FilletRadii, so every edit rebuilds or
 * shifts them. Create3D turns PF into a slab between the datum and the datum plus thickness, with
 * holes for inset sink bowls that lie inside it. Finish and thickness come from the room defaults
 * unless UseDefaults is off.
 */
using System;
using Microsoft.VisualBasic;
using System.Drawing;
using LORDETRA.IO;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA
{
	public class CWorkTop : CItem
	{

		//Constructor

		public CWorkTop()
		{
			// A new worktop starts on defaults; the private Init used by Clone then overwrites
			// this with the source's setting.
			mUseDefaults = true;
		}

		/// <summary>
		/// Starts an outline with a single corner at the given position and leaves it incomplete.
		/// The datum comes from the room's sDFL value, converted to short.
		/// </summary>
		public void Init(float startx, float starty)
		{
			fComplete = false;
			numPoints = 1;
			Points = new PointF[1];
			Points[0].X = startx;
			Points[0].Y = starty;
			mDatum = Conversions.ToShort(modMain.Room.sDFL);
		}

		/// <summary>
		/// The arrays are cloned so that the copy and the source can be edited apart.
		/// Complete(false) keeps the given point order and radii and only rebuilds PG and PF.
		/// </summary>
		private void Init(PointF[] P, float[] FR, short Datum, short Thickness, bool UseDefaults, TFinish Finish)
		{
			Points = (PointF[]) P.Clone();
			FilletRadii = (float[]) FR.Clone();
			numPoints = Information.UBound(Points, 1) + 1;
			mDatum = Datum;
			mThickness = Thickness;
			mUseDefaults = UseDefaults;
			mFinish = Finish;
			Complete(false);
		}

		public override CItem Clone
		{
			get
			{
				CWorkTop t = new CWorkTop();
				t.Init(Points, FilletRadii, mDatum, mThickness, mUseDefaults, mFinish);
				return t;
			}
		}

		/// <summary>
		/// When true, Finish and Thickness return the colour manager's worktop finish and the
		/// room's surface height, and mFinish and mThickness are ignored.
		/// </summary>
		internal bool mUseDefaults;
		internal short mThickness;
		internal TFinish mFinish;
		internal short mDatum;

		/// <summary>
		/// Stays false until Complete succeeds; until then Draw shows only the open lines and the
		/// rubber band.
		/// </summary>
		private bool fComplete;


		/// <summary>
		/// Points and FilletRadii run in parallel: FilletRadii[i] is the radius at corner
		/// Points[i].
		/// </summary>
		internal int numPoints;
		internal PointF[] Points;
		internal float[] FilletRadii;

		//pre-computed points
		private PointF[] PF;
		/// <summary>
		/// PG, like PF above, is filled by modFillet.FilletPolygon. PF is used for drawing, hit
		/// tests and the 3D faces, so both must be recomputed whenever Points or FilletRadii
		/// change.
		/// </summary>
		private PointF[] PG;

		private bool mSelected;
		/// <summary>
		/// Set by OnFilletPoint and read by MoveFillet, so OnFilletPoint must find a grip first.
		/// </summary>
		private int mFilletPoint;

		//changed points for rubber band

		private float xNew;
		/// <summary>
		/// End of the rubber band line, from the last RubberBand or AddPoint call.
		/// </summary>
		private float yNew;

		//cutouts

		private PointF[][] cutOutPoints;
		/// <summary>
		/// Count of filled entries in cutOutPoints; with no cutouts the array still holds one null
		/// slot, which is why Create3D tests this count.
		/// </summary>
		private int cutOutIndex;

		//previous angle

		private double bf;

		/// <summary>
		/// The rectangle spans the last fixed corner, the previous band end and the cursor, so
		/// redrawing it clears the old band and shows the new one. Example: corner (0,0), old end
		/// (10,5), cursor (4,12) gives the rectangle (0,0,10,12).
		/// </summary>
		public override RectangleF RubberBand(float X, float Y)
		{

			//call before adding point

			float[] tempX = new float[3];
			tempX[0] = X;
			tempX[1] = xNew;
			tempX[2] = Points[numPoints - 1].X;

			float minX = modFunctions.MinValue(tempX);

			tempX = new float[3];
			tempX[0] = X;
			tempX[1] = xNew;
			tempX[2] = Points[numPoints - 1].X;

			float maxX = modFunctions.MaxValue(tempX);

			float[] tempY = new float[3];
			tempY[0] = Y;
			tempY[1] = yNew;
			tempY[2] = Points[numPoints - 1].Y;

			float minY = modFunctions.MinValue(tempY);

			tempY = new float[3];
			tempY[0] = Y;
			tempY[1] = yNew;
			tempY[2] = Points[numPoints - 1].Y;

			float maxY = modFunctions.MaxValue(tempY);

			xNew = X;
			yNew = Y;


			RectangleF rb = new RectangleF(minX, minY, maxX - minX, maxY - minY);

			return rb;
		}

		public override double orientation()
		{
			return 0;
		}

		/// <summary>
		/// Only the corners are rotated; PF and PG are then rebuilt from them.
		/// </summary>
		public override void RotateAt(double rot, float XC, float YC)
		{

			modFunctions.Rotate2D(ref Points, rot, XC, YC);
			PF = modFillet.FilletPolygon(Points, FilletRadii, ref PG);
		}

		public override void Mirror(float XC)
		{

			//XC is the X coordinate of the mirror plane

			// mirror each point
			int i;
			// Each x becomes 2·XC − x, e.g. XC = 100 turns 30 into 170. Mirroring inverts the
			// winding, which the reversal of both arrays restores.
			int loopTo = numPoints - 1;
			for (i = 0; i <= loopTo; i++)
				Points[i].X = XC + XC - Points[i].X;

			// reverse the point order to retain clockwise ordering
			Array.Reverse(Points);
			Array.Reverse(FilletRadii);

			PF = modFillet.FilletPolygon(Points, FilletRadii, ref PG);
		}

		public override void Flip(float YC)
		{

			//YC is the Y coordinate of the mirror plane

			// mirror each point
			int i;
			// Same as Mirror but about a horizontal line: y becomes 2·YC − y.
			int loopTo = numPoints - 1;
			for (i = 0; i <= loopTo; i++)
				Points[i].Y = YC + YC - Points[i].Y;

			// reverse the point order to retain clockwise ordering
			Array.Reverse(Points);
			Array.Reverse(FilletRadii);

			PF = modFillet.FilletPolygon(Points, FilletRadii, ref PG);
		}

		public override void DragBy(float dx, float dy)
		{

			//Adjust the control points

			int i;
			int loopTo = numPoints - 1;
			for (i = 0; i <= loopTo; i++)
			{
				Points[i].X = Points[i].X + dx;
				Points[i].Y = Points[i].Y + dy;
			}

			//Adjust the fillet points

			int j;
			// A translation leaves the fillet shapes unchanged, so PF and PG are shifted in place
			// rather than recomputed.
			int loopTo1 = Information.UBound(PF, 1);
			for (j = 0; j <= loopTo1; j++)
			{
				PF[j].X = PF[j].X + dx;
				PF[j].Y = PF[j].Y + dy;
			}

			int k;
			int loopTo2 = Information.UBound(PG, 1);
			for (k = 0; k <= loopTo2; k++)
			{
				PG[k].X = PG[k].X + dx;
				PG[k].Y = PG[k].Y + dy;
			}



		}

		/// <summary>
		/// The filleted outline, filled with white; a selected worktop shows its grip points.
		/// </summary>
		public override void Draw(Graphics g, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(null)] ref DrawingDimensions drawingDimensions, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(null)] ref PartsList partsList, string category = "")
		{
			// While drawing, the fixed segments are drawn and then a line from the last corner to
			// the band end.
			if (!fComplete)
			{
				// While it is being drawn only the lines so far and the rubber band show.
				for (int i = 0; i <= numPoints - 2; i++)
					g.DrawLine(modMain.Draw2D.BluePen, Points[i], Points[i + 1]);
				g.DrawLine(modMain.Draw2D.BluePen, Points[numPoints - 1].X, Points[numPoints - 1].Y, xNew, yNew);
				return;
			}
			// One dimension entry is added per corner (not per fillet point), and only when a
			// collector is passed.
			if (drawingDimensions != null)
			{
				ObjectDimensions objectDimensions = new ObjectDimensions();
				objectDimensions.category = category;
				for (int i = 0; i <= numPoints - 1; i++)
				{
					Dimension dimension = new Dimension();
					dimension.horizontalDimension = Points[i].X;
					dimension.verticalDimension = Points[i].Y;
					objectDimensions.addDimension(dimension);
				}
				drawingDimensions.addObjectDimension(objectDimensions);
			}
			// The last argument is false while printing, or while this worktop is selected and a
			// drag is under way (& binds tighter than |).
			modFunctions.VBPolygon(g, PF, mSelected, !(modMain.Printing | mSelected & modMain.Selection.Dragging));
			if (mSelected)
				DrawGripPoints(g);
		}

		public override void DrawSlice(Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, ref PartsList partsList, string category)
		{
			// The section uses the corners without fillets, each wrapped in its own one-point
			// array, between the datum and the thickness; nothing is drawn unless the slice line
			// crosses it.
			PointF[][] outline = new PointF[numPoints][];
			for (int i = 0; i <= numPoints - 1; i++)
				outline[i] = new PointF[] { Points[i] };
			bool intersects = false;
			PointF[][] slice = modFunctions.getVerticalSlice(Thickness, mDatum, outline, sliceLine, ref drawingDimensions, ref intersects, category);
			if (intersects)
				modFunctions.DrawVerticalSlice(g, slice);
		}

		/// <summary>
		/// Each grip is a square with sides of six times PixelSize, centred on its PG point by
		/// shifting half a side.
		/// </summary>
		private void DrawGripPoints(Graphics g)
		{
			//draw all the grip points as small squares

			float px = 6F * modMain.Draw2D.PixelSize();
			float x;
			float y;

			int g_i;
			int loopTo = Information.UBound(PG, 1);
			for (g_i = 0; g_i <= loopTo; g_i++)
			{
				x = PG[g_i].X - px / 2F;
				y = PG[g_i].Y - px / 2F;

				g.FillRectangle(Brushes.Blue, x, y, px, px);

			}
		}

		private void AdjustForInsetItems()
		{
			//cut outs for sinks

			bool IsInset = false;
			// Rebuilt on each call, so cutouts follow the current sinks and outline. PF must be
			// current because containment is tested against it.
			cutOutIndex = 0;
			cutOutPoints = new PointF[1][];
			foreach (CHobSink Item in modMain.Room.InsetItems)
			{
				IsInset = true;
				PointF[] bp = Item.GetBowlPoints();
				Array.Reverse(bp);

				// Work-top is made clock-wise pointing xz plane
				// and the cutout must be in the same order as the worktop otherwise only a thin "L" will be cutout.
				foreach (var p in bp)
				{
					// An item counts as inset only when every bowl point lies inside the filleted
					// outline; a single point outside drops the whole item.
					if (!modFunctions.PtInPolygon(p.X, p.Y, PF))
						IsInset = false;
				}

				if (IsInset) // sink sits within worktop extents proceed to cost cutout.
				{
					// The bowl points come in groups of four: bowl j uses bp[j*4] to bp[j*4+3],
					// and each corner is rounded with the item's BorderRadius.
					for (int j = 0, loopTo = Item.NumberOfBowls - 1; j <= loopTo; j++)
					{
						cutOutPoints = (PointF[][])Utils.CopyArray(cutOutPoints, new PointF[cutOutIndex + 1][]);

						PointF[] p = new PointF[4];
						float[] rad = new float[4];
						for (int i = 0; i <= 3; i++)
						{
							p[i] = bp[j * 4 + i];
							rad[i] = Item.BorderRadius;
						}

						// This local PG hides the field, so the worktop's own grip points stay
						// untouched.
						PointF[] PG = new PointF[4];
						cutOutPoints[cutOutIndex] = modFillet.FilletPolygon(p, rad, ref PG);
						cutOutIndex = cutOutIndex + 1;
					}
				}
			}
		}

		public int MoveFillet(float X, float Y)
		{
			var pt = new PointF(X, Y);
			PointF thisP = Points[mFilletPoint];
			PointF prevP;
			if (mFilletPoint == 0)
				prevP = Points[numPoints - 1];
			else
				prevP = Points[mFilletPoint - 1];
			PointF nextP;
			if (mFilletPoint == numPoints - 1)
				nextP = Points[0];
			else
				nextP = Points[mFilletPoint + 1];
			// FindRadius derives the radius at the chosen corner from the cursor, and the cast to
			// int drops the fraction.
			int rad = (int)modFillet.FindRadius(Points, FilletRadii, mFilletPoint, pt);
			// The outline is rebuilt and its area redrawn only when the radius actually changes.
			if (FilletRadii[mFilletPoint] != rad)
			{
				FilletRadii[mFilletPoint] = rad;
				PF = modFillet.FilletPolygon(Points, FilletRadii, ref PG);
				modMain.Draw2D.Regen(BoundingBox());
			}

			return rad;
		}

		public override bool Snap(ref float dx, ref float dy, ref float xSnap, ref float ySnap)
		{

			//Find all the points with zero radius and include them as snap points
			PointF[] SP = new PointF[0];

			// Only corners with radius zero can be snapped to, each offset by the current drag,
			// e.g. corner (100,50) dragged by (10,0) is tested at (110,50).
			int count = 0;
			int c = 0;
			int loopTo = numPoints - 1;
			for (c = 0; c <= loopTo; c++)
			{
				if (FilletRadii[c] == 0)
				{
					count = count + 1;
					Array.Resize(ref SP, count);
					SP[count - 1].X = Points[c].X + dx;
					SP[count - 1].Y = Points[c].Y + dy;
				}
			}
			float snapX = 0, snapY = 0;
			bool retVal = false;
			// When a match is found, its correction is added to the drag offsets the caller passed
			// in.
			if (modMain.SnapMan.SnapNearestPoint(SP, ref snapX, ref snapY, ref xSnap, ref ySnap))
			{
				dx = dx + snapX;
				dy = dy + snapY;
				retVal = true;
			}

			return retVal;
		}

		public override bool OnMe(float X, float Y, bool BBOnly = false)
		{

			//no fillet handles

			bool retVal = modFunctions.PtInPolygon(X, Y, PF);

			return retVal;
		}

		public bool OnFilletPoint(float X, float Y)
		{
			int j;
			int loopTo = Information.UBound(PG, 1);
			for (j = 0; j <= loopTo; j++)
			{
				// The first grip within the snap tolerance wins, in PG order.
				if (modFunctions.WithinDistance(X, Y, PG[j].X, PG[j].Y, modMain.SnapMan.Tolerance))
				{
					mFilletPoint = j;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Tests the filleted outline: a single PF point outside R makes the result false.
		/// </summary>
		public override bool InRectangle(RectangleF R)
		{
			int j;
			int loopTo = Information.UBound(PF, 1);
			for (j = 0; j <= loopTo; j++)
			{
				if (!R.Contains(PF[j]))
					return false;
			}
			return true;
		}

		public override RectangleF BoundingBox()
		{
			RectangleF bb = modFunctions.BoundingRectangle(Points);

			// A text-compare flag of false makes this a case-sensitive binary comparison.
			if (Operators.CompareString(modMain.Draw2D.CommandName, "Fillet", false) == 0)
			{
				bb.Inflate(6F * modMain.Draw2D.PixelSize(), 6F * modMain.Draw2D.PixelSize());
				//grip points are drawn as squares 6 pixels big so we inflate the b box
				//to make sure the whole work top is refreshed
			}

			return bb;
		}



		public override bool Selected
		{
			get
			{
				bool retVal = mSelected;
				return retVal;
			}

			set
			{
				mSelected = value;
			}
		}

		internal override UnitEntry FileWrite(long RecNo)
		{
			return null;
		}

		public override void Create3D()
		{
			// The cutouts must be found before the slab is built, because CreateWorktop cuts the
			// holes into its faces. A wall is then added round each hole.
			AdjustForInsetItems();
			if (cutOutIndex > 0)
				CreateWorktop(PF, cutOutPoints);
			else
				CreateWorktop(PF);

			for (int i = 0; i <= cutOutIndex - 1; i++)
				CreateCutOut(cutOutPoints[i]);
		}

		private void CreateCutOut(PointF[] polyPoints)
		{
			int maxVertices = Information.UBound(polyPoints, 1);
			var BottomPoints = new Point3D[maxVertices + 1];
			var p = new Point3D[maxVertices + 1];
			for (int n = 0, loopTo = maxVertices; n <= loopTo; n++)
			{
				// The vertex order is reversed, as in CreateWorktop. p lies at the datum and
				// BottomPoints at the datum plus the thickness; the plan Y becomes the third
				// coordinate.
				p[n] = modFunctions.SetPoint(polyPoints[maxVertices - n].X, mDatum, polyPoints[maxVertices - n].Y);
				// reverse order, maintain clock-wise
				BottomPoints[n] = modFunctions.SetPoint(p[n].X, (short)(Thickness + mDatum), p[n].Z);

			}

			for (int n = 0, loopTo1 = maxVertices; n <= loopTo1; n++)
			{
				int nn;
				if (n == maxVertices)
					nn = 0;
				else
					nn = n + 1;
				// One quad per edge, with the last edge wrapping back to vertex 0, so four
				// vertices give four walls.
				var P1 = new CPolygon(p[n], p[nn], BottomPoints[nn], BottomPoints[n]);
				P1.SetFinish(Finish, true, true);
				P1.Flags = 68;
				modMain.Scene.AddFace(P1, true);
				P1 = null;
			}
		}

		private void CreateWorktop(PointF[] polyPoints, PointF[][] cutOutPoints = null)
		{
			//dimension (maxVertices)
			int maxVertices = Information.UBound(polyPoints, 1);

			//dimension (maxVertices)
			var BottomPoints = new Point3D[maxVertices + 1];
			var P = new Point3D[maxVertices + 1];

			CPolygon TempPolygon = new CPolygon();

			for (int n = 0, loopTo = maxVertices; n <= loopTo; n++)
			{
				// P is the ring at the datum and BottomPoints the ring at the datum plus the
				// thickness; the face below is built from BottomPoints.
				P[n] = modFunctions.SetPoint(polyPoints[maxVertices - n].X, mDatum, polyPoints[maxVertices - n].Y); // reverse order, maintain clock-wise
				BottomPoints[n] = modFunctions.SetPoint(P[n].X, (short)(Thickness + mDatum), P[n].Z);
				TempPolygon.AddPointV(BottomPoints[n]);
			}

			if (cutOutPoints != null)
			{
				// The hole outlines are placed at the same height as the face they cut.
				for (int n = 0, loopTo1 = Information.UBound(cutOutPoints, 1); n <= loopTo1; n++)
				{
					int maxVec = Information.UBound(cutOutPoints[n], 1);
					var cp = new Point3D[maxVec + 1];
					for (int nn = 0, loopTo2 = maxVec; nn <= loopTo2; nn++)
						cp[nn] = modFunctions.SetPoint(cutOutPoints[n][nn].X, BottomPoints[0].Y, cutOutPoints[n][nn].Y);
					TempPolygon.AddCutOut(cp);
				}
			}

			TempPolygon.SetFinish(Finish, true, false);
			TempPolygon.Flags = 1028;
			TempPolygon.TextureRotation = TextureRotation();
			TempPolygon.Shine = 3;
			TempPolygon.Direction = 1;
			modMain.Scene.AddFace(TempPolygon, true);
			TempPolygon = null;

			TempPolygon = new CPolygon();
			// The datum face runs through P in reverse, so its vertex order is opposite to the
			// first face, matching Direction −1.
			for (int n = maxVertices; n >= 0; n -= 1)
				TempPolygon.AddPointV(P[n]);

			if (cutOutPoints != null)
			{
				for (int n = 0, loopTo3 = Information.UBound(cutOutPoints, 1); n <= loopTo3; n++)
				{
					int maxVec = Information.UBound(cutOutPoints[n], 1);
					var cp = new Point3D[maxVec + 1];
					for (int nn = 0, loopTo4 = maxVec; nn <= loopTo4; nn++)
						cp[nn] = modFunctions.SetPoint(cutOutPoints[n][nn].X, P[0].Y, cutOutPoints[n][nn].Y);
					TempPolygon.AddCutOut(cp);
				}
			}

			TempPolygon.SetFinish(Finish, true, false);
			TempPolygon.Flags = 4;
			TempPolygon.TextureRotation = TextureRotation();
			TempPolygon.Shine = 3;
			TempPolygon.Direction = -1;
			modMain.Scene.AddFace(TempPolygon, true);
			TempPolygon = null;

			//Add the side faces
			for (int n = 0, loopTo5 = maxVertices; n <= loopTo5; n++)
			{
				// Side walls join each edge of the two rings, wrapping from the last vertex to the
				// first.
				int nn;
				if (n == maxVertices)
					nn = 0;
				else
					nn = n + 1;
				TempPolygon = new CPolygon(P[n], P[nn], BottomPoints[nn], BottomPoints[n]);
				TempPolygon.SetFinish(Finish, true, true);
				TempPolygon.Flags = 68;
				modMain.Scene.AddFace(TempPolygon, true);
				TempPolygon = null;
			}
		}

		public override bool AddPoint(float X, float Y)
		{
			bool retVal = false;

			//Don't add a point if its the same as the last one

			if (numPoints > 0 && X == Points[numPoints - 1].X && Y == Points[numPoints - 1].Y)
			{
				return retVal;
			}

			//check that we haven't doubled back on ourselves

			if (numPoints > 1)
			{
				double direction = modFunctions.FindAngle(X, Y, Points[numPoints - 1].X, Points[numPoints - 1].Y);
				// Rejects a new segment that points back along the previous one. Example: a
				// previous angle of 0 and a new angle of π give |π − 0 − π| = 0, which is below
				// 0.001, so the point is refused.
				if (Math.Abs(Math.Abs(direction - bf) - 3.14159265358979) < 0.001)
				{
					return retVal;
				}
			}

			//we are ok to add the point

			if (numPoints > 0)
				bf = modFunctions.FindAngle(X, Y, Points[numPoints - 1].X, Points[numPoints - 1].Y);

			// Grows Points by one and keeps the existing corners.
			Points = (PointF[])Utils.CopyArray(Points, new PointF[numPoints + 1]);
			Points[numPoints].X = X;
			Points[numPoints].Y = Y;
			numPoints = numPoints + 1;
			// Moves the band end onto the new corner, so the next RubberBand starts from a
			// zero-length line.
			xNew = X;
			yNew = Y;
			retVal = true;

			return retVal;
		}

		public override bool Complete(bool NewItem = true)
		{
			// NewItem is false only when the points and radii already exist, as from the private
			// Init, which skips the checks and keeps the order.
			if (NewItem)
			{
				//need at least 3 points
				if (numPoints < 3)
				{
					return false;
				}

				//remove the last point if it's a dupe of the first

				int hp = numPoints - 1;
				// A closing click on the first corner would give a zero-length edge, so that
				// corner is dropped.
				if (Points[hp].X == Points[0].X & Points[hp].Y == Points[0].Y)
				{
					numPoints = numPoints - 1;
					Points = (PointF[])Utils.CopyArray(Points, new PointF[numPoints - 1 + 1]);
				}

				// Keeps Area() at or below zero: the square (0,0),(1,0),(1,1),(0,1) gives −1 and
				// is kept, while the same points in reverse give +1 and are reversed.
				if (this.Area() > 0)
					Array.Reverse(Points); // Make u clockwision in the x-y palne

				// A new outline starts with every corner sharp.
				FilletRadii = new float[numPoints - 1 + 1];
			}

			PG = new PointF[numPoints - 1 + 1];

			//pre-compute a simpliied polygon with fillets removed
			PF = modFillet.FilletPolygon(Points, FilletRadii, ref PG);

			fComplete = true;

			return true;
		}

		/// <summary>
		/// Sums (x + x1)(y − y1) over every edge, including the closing edge, and halves it. The
		/// result is the signed shoelace area with its sign inverted.
		/// </summary>
		private double Area()
		{
			double sub_Sum = 0;
			for (int n = 0, loopTo = numPoints - 1; n <= loopTo; n++)
			{
				double x, x1, y, y1;
				x = Points[n].X;
				y = Points[n].Y;
				if (n == numPoints - 1)
				{
					x1 = Points[0].X;
					y1 = Points[0].Y;
				}
				else
				{
					x1 = Points[n + 1].X;
					y1 = Points[n + 1].Y;
				}

				sub_Sum = sub_Sum + (x + x1) * (y - y1);
			}
			sub_Sum = sub_Sum / 2.0;
			return sub_Sum;
		}

		private float TextureRotation()
		{
			float l = default, r = default;

			//provide orthagonal texture mapping on the top workto[s

			switch (Finish.Texture ?? "")
			{
				case @"\ash":
				case @"\oak":
				case @"\beech":
				case @"\pine":
				case @"\rosew":
				case @"\cherry":
				case @"\bblock":
					{
						// For the listed wood textures, finds the longest edge, including the
						// closing edge, and returns π/2 minus its angle; on a tie the first edge
						// is kept. Other textures get 0.
						for (int i = 0, loopTo = numPoints - 1; i <= loopTo; i++)
						{
							int j;
							if (i == numPoints - 1)
								j = 0;
							else
								j = i + 1;
							float d = modFunctions.Distance(Points[i], Points[j]);
							if (d > l)
							{
								l = d;
								r = (float)(3.14159265358979 / 2.0 - modFunctions.FindAngle(Points[i].X, Points[i].Y, Points[j].X, Points[j].Y));
							}
						}

						break;
					}

				default:
					{
						r = 0;
						break;
					}
			}

			return r;
		}


		public override int Top
		{
			get
			{
				// The top height is the datum plus the effective thickness, which may be the room
				// default.
				int retVal = (short)(Thickness + mDatum);
				return retVal;
			}
		}

		public override short Datum
		{
			get
			{
				short retVal = mDatum;
				return retVal;
			}

			set
			{
				mDatum = value;
			}
		}

		public override string Code
		{
			get
			{
				string retVal = "";
				return retVal;
			}
		}

		public override string UserCode
		{
			get
			{
				string retVal = "Worktop";
				return retVal;
			}

		}

		public override bool Visible
		{
			get
			{
				return modMain.Room.ShowWorktops;
			}
		}

		/// <summary>
		/// When defaults are on, the setter still stores mFinish, but it is only used once
		/// UseDefaults is turned off.
		/// </summary>
		public TFinish Finish
		{
			get
			{
				if (mUseDefaults)
					return modMain.cMan.get_Finish(colType.colWORKTOP);
				else
					return mFinish;
			}

			set
			{
				mFinish = value;
			}
		}

		/// <summary>
		/// Like Finish: while defaults are on, the getter returns the room's surface height and a
		/// set value waits in mThickness.
		/// </summary>
		public short Thickness
		{
			get
			{
				if (mUseDefaults)
					return (short)modMain.Room.surfHeight;
				else
					return mThickness;
			}

			set
			{
				mThickness = value;
			}
		}

		public bool UseDefaults
		{
			get
			{
				return mUseDefaults;
			}

			set
			{
				mUseDefaults = value;
			}
		}

	}

}
