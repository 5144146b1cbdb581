/*
 * Runs a two-pick align command. The first pick chooses an item to move and the second picks a
 * target. The user then types a distance, and the item is moved so that distance separates them.
 * FindItem drives the command through the sOp string: when it is empty the pick goes to
 * FindSubject, which sets "P" or "E" by whether a point or an edge was hit. The next pick goes to
 * FindTarget, which appends its own letter; Align then dispatches on the two-letter code and
 * clears it. Each Align method stores the measured gap in CurrentDim, asks GetDimension for the
 * wanted value and translates Subject by the difference, while Draw reads the same fields for its
 * marker and arrow.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA
{
	internal class CAlign
	{
				public CAlign()
		{
		}

		/// <summary>
		/// Clearing sOp makes the next FindItem call look for a subject again, and dropping Subject
		/// releases the item picked so far.
		/// </summary>
		public void Cancel()
		{
                        {
                                var withBlock = this;
                                withBlock.sOp = "";
                                withBlock.Subject = null;
                        }
		}

		/// <summary>
		/// Reached only from FindItem after FindTarget has appended the second letter, so sOp holds
		/// a two-letter code here; any other value matches no case and is just cleared. Resetting
		/// sOp afterwards makes the next pick start a new subject.
		/// </summary>
		private void Align()
		{
                        {
                                var withBlock = this;
                                switch (withBlock.sOp) {
                                        case "EE":
                                        {
                                                withBlock.AlignEE();
                                                break;
                                        }
                                        case "PE":
                                        {
                                                withBlock.AlignPE();
                                                break;
                                        }
                                        case "PP":
                                        {
                                                withBlock.AlignPP();
                                                break;
                                        }
                                        case "EP":
                                        {
                                                withBlock.AlignEP();
                                                break;
                                        }
                                }
                                withBlock.sOp = "";
                        }
		}

		/// <summary>
		/// Nothing is drawn while sOp is empty. With one letter only the red cross at PS shows.
		/// With two letters an arrow joins PS and PT. For an edge, a dotted line also runs from the
		/// foot point on that edge to its first end: t1 for a target edge, s1 for a subject edge.
		/// </summary>
		public void Draw(System.Drawing.Graphics g)
		{
                        {
                                var withBlock = this;
                                switch (withBlock.sOp) {
                                        case "E":
                                        case "P":
                                        {
                                                withBlock.Mark(g);
                                                break;
                                        }
                                        case "EE":
                                        case "PE":
                                        {
                                                withBlock.Arrow(g, withBlock.PS, withBlock.PT);
                                                withBlock.DotLine(g, withBlock.PT, withBlock.t1);
                                                break;
                                        }
                                        case "PP":
                                        {
                                                withBlock.Arrow(g, withBlock.PS, withBlock.PT);
                                                break;
                                        }
                                        case "EP":
                                        {
                                                withBlock.Arrow(g, withBlock.PS, withBlock.PT);
                                                withBlock.DotLine(g, withBlock.s1, withBlock.PS);
                                                break;
                                        }
                                }
                        }
		}

		private void Arrow(System.Drawing.Graphics g, System.Drawing.PointF P1, System.Drawing.PointF P2)
		{
                        {
                                var withBlock = this;
                                // A CurrentDim of zero skips the whole arrow, heads included.
                                if (withBlock.CurrentDim == 0f) {
                                        return;
                                }
                                g.DrawLine(System.Drawing.Pens.Blue, P1, P2);
                                float Arrow = default;
                                // Head length is half the gap, capped at 125: a gap of 100 gives
                                // 50-unit heads and a gap of 400 gives 125.
                                if (withBlock.CurrentDim > 250f) {
                                        Arrow = 125f;
                                } else {
                                        Arrow = withBlock.CurrentDim / 2f;
                                }
                                // FindAngle's result is converted from radians to degrees for
                                // xPtInDir and yPtInDir. The strokes at P1 sit 30 degrees either
                                // side of Angle and those at P2 at Angle plus or minus 150, which
                                // is turned 180 degrees, so the two heads point opposite ways.
                                double Angle = modFunctions.FindAngle(P2.X, P2.Y, P1.X, P1.Y) * 180 / System.Math.PI;
                                System.Drawing.PointF P = default;
                                P.X = modFunctions.xPtInDir(P1.X, Angle + 30, Arrow);
                                P.Y = modFunctions.yPtInDir(P1.Y, Angle + 30, Arrow);
                                g.DrawLine(System.Drawing.Pens.Blue, P1, P);
                                P.X = modFunctions.xPtInDir(P1.X, Angle - 30, Arrow);
                                P.Y = modFunctions.yPtInDir(P1.Y, Angle - 30, Arrow);
                                g.DrawLine(System.Drawing.Pens.Blue, P1, P);
                                P.X = modFunctions.xPtInDir(P2.X, Angle + 150, Arrow);
                                P.Y = modFunctions.yPtInDir(P2.Y, Angle + 150, Arrow);
                                g.DrawLine(System.Drawing.Pens.Blue, P2, P);
                                P.X = modFunctions.xPtInDir(P2.X, Angle - 150, Arrow);
                                P.Y = modFunctions.yPtInDir(P2.Y, Angle - 150, Arrow);
                                g.DrawLine(System.Drawing.Pens.Blue, P2, P);
                        }
		}

		/// <summary>
		/// A new pen with a 3-on, 3-off dash pattern is created for each call and disposed right
		/// after its single line is drawn.
		/// </summary>
		private void DotLine(System.Drawing.Graphics g, System.Drawing.PointF P1, System.Drawing.PointF P2)
		{
			System.Drawing.Pen P = new System.Drawing.Pen(System.Drawing.Color.Blue);
                        {
                                var withBlock = P;
                                withBlock.DashPattern = new float[] {
					3,
					3
				};
                                g.DrawLine(P, P1, P2);
                                withBlock.Dispose();
                        }
		}

		/// <summary>
		/// Callers pass four points, repeating one when only two or three matter. The 125-unit
		/// inflation equals the largest head length in Arrow, so the box also covers the heads and
		/// the 50-unit arms of Mark's cross.
		/// </summary>
		private System.Drawing.RectangleF BoundingBox(System.Drawing.PointF P1, System.Drawing.PointF P2, System.Drawing.PointF P3, System.Drawing.PointF P4)
		{
			System.Drawing.PointF[] Pts = new System.Drawing.PointF[4];
			{
				var withBlock = Pts;
				withBlock[0] = P1;
				withBlock[1] = P2;
				withBlock[2] = P3;
				withBlock[3] = P4;
			}

			System.Drawing.RectangleF BB = modFunctions.BoundingRectangle(Pts);
			BB.Inflate(125f, 125f);

			return BB;
		}

		private void Mark(System.Drawing.Graphics g)
		{
                        {
                                var withBlock = this;
                                // The cross arms reach 50 units either side of PS, 100 units in
                                // all.
                                g.DrawLine(System.Drawing.Pens.Red, withBlock.PS.X - 50f, withBlock.PS.Y, withBlock.PS.X + 50f, withBlock.PS.Y);
                                g.DrawLine(System.Drawing.Pens.Red, withBlock.PS.X, withBlock.PS.Y - 50f, withBlock.PS.X, withBlock.PS.Y + 50f);
                        }
		}

		/// <summary>
		/// Both picks are edges. PS is projected onto the target line t1-t2, which gives the foot
		/// point PT and the gap dist. PT and CurrentDim are stored before Regen(BB) and the dialog,
		/// so Draw reads the fresh arrow ends. A cancelled dialog returns the rounded gap itself,
		/// so the test below fails and nothing moves.
		/// </summary>
		private void AlignEE()
		{
                        {
                                var withBlock = this;
                                float xPt = withBlock.PS.X;
                                float yPt = withBlock.PS.Y;
                                System.Drawing.PointF LP1 = withBlock.t1;
                                System.Drawing.PointF LP2 = withBlock.t2;
                                System.Drawing.PointF DP = withBlock.PT;
                                bool InLine = false;
                                var dist = modFunctions.PtToLine((float)xPt, (float)yPt, LP1, LP2, ref DP, ref InLine);
                                withBlock.PT = DP;
                                withBlock.CurrentDim = dist;
                                System.Drawing.RectangleF BB = withBlock.BoundingBox(withBlock.PS, withBlock.PT, withBlock.PT, withBlock.t1);
                                modMain.Draw2D.Regen(BB);
                                int Dim = withBlock.GetDimension((int)System.Math.Round(dist));
                                if (Dim != System.Math.Round(dist)) {
                                        // Object must be rotated to get new dimension - rotate object first

                                        double SangleDeg = 180 * modFunctions.FindAngle((float)withBlock.s1.X, (float)withBlock.s1.Y, (float)withBlock.s2.X, (float)withBlock.s2.Y) / System.Math.PI;
                                        double TangleDeg = 180 * modFunctions.FindAngle((float)withBlock.t1.X, (float)withBlock.t1.Y, (float)withBlock.t2.X, (float)withBlock.t2.Y) / System.Math.PI;
                                        // The difference of the edge angles is brought within 90
                                        // degrees either way, because an edge lines up with
                                        // another in either direction. For example, Sangle 10 and
                                        // Tangle 200 give 190, less 180 is 10; Tangle 350 and
                                        // Sangle 10 give 340, less 360 is -20.
                                        double RangleDeg = TangleDeg - SangleDeg;

                                        // ensure rotation is small
                                        if (RangleDeg > 270) {
                                                RangleDeg = RangleDeg - 360;
                                        } else if (RangleDeg > 90) {
                                                RangleDeg = RangleDeg - 180;
                                        } else if (RangleDeg < -270) {
                                                RangleDeg = RangleDeg + 360;
                                        } else if (RangleDeg < -90) {
                                                RangleDeg = RangleDeg + 180;
                                        }

                                        // Turns under 0.01 degrees are skipped. Otherwise PS is
                                        // turned by the same angle about the Subject centre, and
                                        // PT and dist are recomputed from the moved PS for the
                                        // shift below.
                                        if (System.Math.Abs(RangleDeg) > 0.01) {
                                                withBlock.Subject.Rotate(RangleDeg);
                                                xPt = withBlock.PS.X;
                                                yPt = withBlock.PS.Y;
                                                withBlock.RotatePoint(ref xPt, ref yPt, withBlock.Subject.CentreUnitX, withBlock.Subject.CentreUnitY, RangleDeg);
                                                withBlock.PS.X = xPt;
                                                withBlock.PS.Y = yPt;
                                                xPt = withBlock.PS.X;
                                                yPt = withBlock.PS.Y;
                                                LP1 = withBlock.t1;
                                                LP2 = withBlock.t2;
                                                DP = withBlock.PT;
                                                InLine = false;
                                                dist = modFunctions.PtToLine((float)xPt, (float)yPt, LP1, LP2, ref DP, ref InLine);
                                                withBlock.PT = DP;
                                        }

                                        // The shift scales PS minus PT by (Dim - dist) / dist.
                                        // With dist 100, Dim 150 and PS minus PT equal to (100,
                                        // 0), Dx is 0.5 * 100 = 50, which widens the gap to 150;
                                        // with Dim 60, Dx is -40. A gap that rounds to 0 has no
                                        // direction, so the shift stays zero.
                                        float Dx = 0f;
                                        float Dy = 0f;
                                        if ((int)System.Math.Round(dist) != 0) {
                                                Dx = (float)((Dim - dist) / dist * (withBlock.PS.X - withBlock.PT.X));
                                                Dy = (float)((Dim - dist) / dist * (withBlock.PS.Y - withBlock.PT.Y));
                                        }
                                        withBlock.Subject.TranslateBy(Dx, Dy);
                                }
                                modMain.Draw2D.Regen();
                        }
		}

		/// <summary>
		/// The subject is a point and the target an edge. It uses the same projection and
		/// translation as AlignEE but has no rotation step, because a point has no direction to
		/// match.
		/// </summary>
		private void AlignPE()
		{
                        {
                                var withBlock = this;
                                float xPt = withBlock.PS.X;
                                float yPt = withBlock.PS.Y;
                                System.Drawing.PointF LP1 = withBlock.t1;
                                System.Drawing.PointF LP2 = withBlock.t2;
                                System.Drawing.PointF DP = withBlock.PT;
                                bool InLine = false;
                                var dist = modFunctions.PtToLine((float)xPt, (float)yPt, LP1, LP2, ref DP, ref InLine);
                                withBlock.PT = DP;
                                withBlock.CurrentDim = dist;
                                System.Drawing.RectangleF BB = withBlock.BoundingBox(withBlock.PS, withBlock.PT, withBlock.PT, withBlock.t1);
                                modMain.Draw2D.Regen(BB);
                                int Dim = withBlock.GetDimension((int)System.Math.Round(dist));
                                if (Dim != System.Math.Round(dist)) {
                                        float Dx = 0f;
                                        float Dy = 0f;
                                        if ((int)System.Math.Round(dist) != 0) {
                                                Dx = (float)((Dim - dist) / dist * (withBlock.PS.X - withBlock.PT.X));
                                                Dy = (float)((Dim - dist) / dist * (withBlock.PS.Y - withBlock.PT.Y));
                                        }
                                        withBlock.Subject.TranslateBy(Dx, Dy);
                                }
                                modMain.Draw2D.Regen();
                        }
		}

		/// <summary>
		/// Roles are swapped: the target point PT is projected onto the subject edge s1-s2, and PS
		/// becomes the foot point. The translation still scales PS minus PT, so the subject edge
		/// moves along the line joining it to the target point.
		/// </summary>
		private void AlignEP()
		{
                        {
                                var withBlock = this;
                                float xPt = withBlock.PT.X;
                                float yPt = withBlock.PT.Y;
                                System.Drawing.PointF LP1 = withBlock.s1;
                                System.Drawing.PointF LP2 = withBlock.s2;
                                System.Drawing.PointF DP = withBlock.PS;
                                bool InLine = false;
                                var dist = modFunctions.PtToLine((float)xPt, (float)yPt, LP1, LP2, ref DP, ref InLine);
                                withBlock.PS = DP;
                                withBlock.CurrentDim = dist;
                                // s1 replaces t1 in the box because in this case Draw's dotted
                                // line runs from s1.
                                System.Drawing.RectangleF BB = withBlock.BoundingBox(withBlock.s1, withBlock.PS, withBlock.PT, withBlock.PT);
                                modMain.Draw2D.Regen(BB);
                                int Dim = withBlock.GetDimension((int)System.Math.Round(dist));
                                if (Dim != System.Math.Round(dist)) {
                                        float Dx = 0f;
                                        float Dy = 0f;
                                        if ((int)System.Math.Round(dist) != 0) {
                                                Dx = (float)((Dim - dist) / dist * (withBlock.PS.X - withBlock.PT.X));
                                                Dy = (float)((Dim - dist) / dist * (withBlock.PS.Y - withBlock.PT.Y));
                                        }
                                        withBlock.Subject.TranslateBy(Dx, Dy);
                                }
                                modMain.Draw2D.Regen();
                        }
		}

		/// <summary>
		/// Both picks are points, so the gap is the straight distance and neither point is moved
		/// before the shift. For example, PS (0,0) and PT (30,40) give dist 50, and Dim 100 shifts
		/// by (-30,-40), which leaves the new PS 100 from PT.
		/// </summary>
		private void AlignPP()
		{
                        {
                                var withBlock = this;
                                float dist = (float)System.Math.Sqrt(System.Math.Pow(withBlock.PS.X - withBlock.PT.X, 2) + System.Math.Pow(withBlock.PS.Y - withBlock.PT.Y, 2));
                                withBlock.CurrentDim = dist;
                                System.Drawing.RectangleF BB = withBlock.BoundingBox(withBlock.PS, withBlock.PT, withBlock.PS, withBlock.PT);
                                modMain.Draw2D.Regen(BB);
                                int Dim = withBlock.GetDimension((int)System.Math.Round(dist));
                                if (Dim != System.Math.Round(dist)) {
                                        float Dx = 0f;
                                        float Dy = 0f;
                                        if ((int)System.Math.Round(dist) != 0) {
                                                Dx = (float)((Dim - dist) / dist * (withBlock.PS.X - withBlock.PT.X));
                                                Dy = (float)((Dim - dist) / dist * (withBlock.PS.Y - withBlock.PT.Y));
                                        }
                                        withBlock.Subject.TranslateBy(Dx, Dy);
                                }
                                modMain.Draw2D.Regen();
                        }
		}

		/// <summary>
		/// With sOp "P" or "E" a subject is already held and this pick is the target; otherwise the
		/// pick looks for a subject. A failed find beeps inside the helper and leaves sOp as it
		/// was, so the user can pick again. The method returns false on every path.
		/// </summary>
		public bool FindItem(float X, float Y)
		{
			if (Operators.CompareString(sOp, "P", false) == 0 | Operators.CompareString(sOp, "E", false) == 0) {
				if (FindTarget(X, Y)) {
					Align();
					modMain.FMain.HelpText("Align");
				}
			} else {
				if (FindSubject(X, Y)) {
					modMain.FMain.HelpText("Target");
                                        // Only the 100-unit square around PS is passed to Regen,
                                        // which matches the cross Mark draws there.
                                        modMain.Draw2D.Regen(new System.Drawing.RectangleF(PS.X - 50, PS.Y - 50, 100f, 100f));
				}
			}

			return false;
		}

		private bool FindSubject(float X, float Y)
		{
			// Point items are tried first with true, then edges with false, so a pick that hits
			// both counts as a point. X, Y, s1 and s2 go by reference, so PS takes whatever
			// FindAlignItem leaves in X and Y rather than the raw pick.
			Subject = modMain.Room.FindAlignItem(ref X, ref Y, ref s1, ref s2, true);
                        {
                                var withBlock = this;
                                if (withBlock.Subject != null) {
                                        withBlock.sOp = "P";
                                        withBlock.PS.X = X;
                                        withBlock.PS.Y = Y;
                                        return true;
                                } else {
                                        withBlock.Subject = modMain.Room.FindAlignItem(ref X, ref Y, ref s1, ref s2, false);
                                        if (withBlock.Subject != null) {
                                                withBlock.sOp = "E";
                                                withBlock.PS.X = X;
                                                withBlock.PS.Y = Y;
                                                return true;
                                        } else {
                                                Interaction.Beep();
                                                return false;
                                        }
                                }
                        }
		}

		/// <summary>
		/// Appends P or E to the subject's letter to form the code Align switches on. Only a point
		/// target sets PT here; for an edge target, PT is set later by projection in AlignEE or
		/// AlignPE.
		/// </summary>
		private bool FindTarget(float X, float Y)
		{
			bool iret = modMain.Room.FindAlignTarget(ref X, ref Y, ref t1, ref t2, true);
                        {
                                var withBlock = this;
                                if (iret) {
                                        withBlock.sOp = "" + withBlock.sOp + "P";
                                        withBlock.PT.X = X;
                                        withBlock.PT.Y = Y;
                                        return true;
                                } else {
                                        iret = modMain.Room.FindAlignTarget(ref X, ref Y, ref t1, ref t2, false);
                                        if (iret) {
                                                withBlock.sOp = "" + withBlock.sOp + "E";
                                                return true;
                                        } else {
                                                Interaction.Beep();
                                                return false;
                                        }
                                }
                        }
		}

		/// <summary>
		/// Shows frmInput modally, seeded with D. When OK is pressed it returns the typed value and
		/// sets modMain.Def.Dirty only if that differs from D. On cancel it returns D, which
		/// callers compare with the rounded gap, so no move follows.
		/// </summary>
		private int GetDimension(int D)
		{
			int Dim = default;
			using (frmInput f = new frmInput()) {
				{
					var withBlock = f;
					string Title = "Align Unit";
					string Prompt = "Enter the required dimension";
					withBlock.Init(ref Title, ref Prompt, D, -20000, 20000,  -720.0f,  720.0f);
					withBlock.ShowDialog();
					if (withBlock.OK) {
						Dim = withBlock.Dimension;
						if (Dim != D) {
							modMain.Def.Dirty = true;
						}
					} else {
						Dim = D;
					}
				}
			}

			return Dim;
		}

		private void RotatePoint(ref float X, ref float Y, float cx, float cy, double a)
		{
			// rotate point at X,Y, about cx,cy, by angle a
			// rotates anticlockwise
			double R = System.Math.Sqrt((X - cx) * (X - cx) + (Y - cy) * (Y - cy));
			// The point is turned into a radius R and an angle about (cx, cy); a is added in
			// radians and the point is rebuilt with cos and sin, so its distance from the centre
			// is kept.
			double theta = modFunctions.FindAngle(X, Y, cx, cy);
			double newang = theta + (a * System.Math.PI / 180);
			X = (float)(cx + System.Math.Cos(newang) * R);
			Y = (float)(cy + System.Math.Sin(newang) * R);
		}

		/// <summary>
		/// Item moved by the align; set by FindSubject and cleared by Cancel.
		/// </summary>
		private CItem Subject;
		/// <summary>
		/// Subject pick point; AlignEP replaces it with the foot point on the subject edge.
		/// </summary>
		private System.Drawing.PointF PS;
		/// <summary>
		/// Target point: the pick itself for a point target, otherwise the foot of PS on the target
		/// edge.
		/// </summary>
		private System.Drawing.PointF PT;
		/// <summary>
		/// Subject edge ends, written by FindAlignItem through ref.
		/// </summary>
		private System.Drawing.PointF s1;
		private System.Drawing.PointF s2;
		/// <summary>
		/// Target edge ends, written by FindAlignTarget through ref.
		/// </summary>
		private System.Drawing.PointF t1;
		private System.Drawing.PointF t2;
		/// <summary>
		/// Last measured gap; Arrow skips drawing at zero and sizes its heads from it.
		/// </summary>
		private float CurrentDim;
		/// <summary>
		/// Command state: empty, one letter for the subject kind, or two letters once a target is
		/// found.
		/// </summary>
		private string sOp;
	}
}
