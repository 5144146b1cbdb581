/*
 * Rounds the corners of a closed polygon, each vertex with its own radius, and produces a new
 * point list. FilletPolygon walks the vertices and calls Fillet for each nonzero radius. For a
 * positive radius, Fillet offsets both edge lines by R, intersects them for the arc centre, and
 * projects that centre onto the edges for the tangent points. For a negative radius, the arc is
 * centred on the vertex and AddInnerPoint places its ends |R| along each edge. AddArc samples the
 * arc and records its midpoint as a grip. AddPoint skips near-duplicates. FindRadius works the
 * other way, turning a cursor position inside a corner into a radius that is capped and rounded.
 */
using System;
using System.Drawing;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA
{
    static class modFillet
    {
        /// <summary>
        /// Z component of the 2D cross product; Fillet uses its sign to set the sweep direction.
        /// </summary>
        private static float Cross2(PointF v1, PointF v2)
        {
            return v1.X * v2.Y - v2.X * v1.Y;
        }

        /// <summary>
        /// Returns the angle between the vectors in radians, 0 to π, from the acos of the
        /// normalised dot product; a zero-length vector gives 0.
        /// </summary>
        private static float Dot2(PointF v1, PointF v2)
        {
            float nm;

            nm = (float)Math.Sqrt((v1.X * v1.X + v1.Y * v1.Y) * (v2.X * v2.X + v2.Y * v2.Y));
            if (nm == 0)
            {
                return 0;
            }

            float cos = (v1.X * v2.X + v1.Y * v2.Y) / nm;

            return (float)Math.Acos(cos);
        }

        /// <summary>
        /// Coefficients of Ax+By+C=0 through both points. For (0,0) and (10,0): A=0, B=-10, C=0,
        /// giving -10y=0.
        /// </summary>
        private static void LineCoef(ref float A, ref float B, ref float C, PointF p1, PointF p2)
        {
            C = p2.X * p1.Y - p1.X * p2.Y;
            A = p2.Y - p1.Y;
            B = p1.X - p2.X;
        }

        /// <summary>
        /// Signed distance, whose sign tells the side of the line. For the line above, point (5,3)
        /// gives -30/10 = -3. Degenerate coefficients give 0.
        /// </summary>
        private static float LineToPoint(float A, float B, float C, PointF p)
        {
            float d;

            d = (float)Math.Sqrt(A * A + B * B);
            if (d == 0)
            {
                return 0;
            }
            return (A * p.X + B * p.Y + C) / d;
        }

        /// <summary>
        /// Foot of the perpendicular from p. For the line above, point (5,3) gives D=100 and Ds=50,
        /// so (5,0). Degenerate coefficients give the origin.
        /// </summary>
        private static void PointPerp(ref float x, ref float y, float A, float B, float C, PointF p)
        {
            float D, Ds;

            D = A * A + B * B;
            Ds = A * p.Y - B * p.X;

            if (D == 0)
            {
                x = 0;
                y = 0;
            }
            else
            {
                x = (-A * C - B * Ds) / D;
                y = (A * Ds - B * C) / D;
            }
        }

        private static void Fillet(PointF p1, ref PointF p2, ref PointF p3, PointF p4, float R, ref float xc, ref float yc, ref float pa, ref float aa)
        {
            float A1 = 0;
            float B1 = 0;
            float C1 = 0;
            float A2 = 0;
            float B2 = 0;
            float C2 = 0;
            LineCoef(ref A1, ref B1, ref C1, p1, p2);
            LineCoef(ref A2, ref B2, ref C2, p3, p4);

            // Parallel edges, or either edge's midpoint lying on the other line, return early with
            // all outputs untouched, so FilletPolygon keeps the vertex and the centre and angles
            // left from the previous vertex.
            if ((A1 * B2) == (A2 * B1))
            {
                return;
            }

            PointF pc = new PointF();
            pc.X = (p3.X + p4.X) / 2f;
            pc.Y = (p3.Y + p4.Y) / 2f;
            float s1 = LineToPoint(A1, B1, C1, pc);
            if (s1 == 0)
            {
                return;
            }

            pc.X = (p1.X + p2.X) / 2f;
            pc.Y = (p1.Y + p2.Y) / 2f;
            float s2 = LineToPoint(A2, B2, C2, pc);
            if (s2 == 0)
            {
                return;
            }
            // Each edge line is offset by R towards the other edge, and the offset lines meet at
            // the centre. Corner from (10,0) through (0,0) to (0,10) with R=2: s1 and s2 are both
            // 5, A=B=-20 and det=-100, so the centre is (2,2) and the tangent points are (2,0) and
            // (0,2).
            if (R > 0)
            {
                float r = R;
                if (s1 <= 0)
                {
                    r = -r;
                }
                float A = (float)(C1 - r * Math.Sqrt(A1 * A1 + B1 * B1));

                r = R;
                if (s2 <= 0)
                {
                    r = -r;
                }
                float B = (float)(C2 - r * Math.Sqrt(A2 * A2 + B2 * B2));
                float det = A1 * B2 - A2 * B1;

                // Cramer's rule on A1x+B1y=-A and A2x+B2y=-B.
                xc = (B * B1 - A * B2) / det;
                yc = (A * A2 - B * A1) / det;

                //filleted points
                PointF pcx = new PointF();
                pcx.X = xc;
                pcx.Y = yc;
                float f2x = 0;
                float f2y = 0;
                float f3x = 0;
                float f3y = 0;
                PointPerp(ref f2x, ref f2y, A1, B1, C1, pcx);
                PointPerp(ref f3x, ref f3y, A2, B2, C2, pcx);
                p2.X = f2x;
                p2.Y = f2y;
                p3.X = f3x;
                p3.Y = f3y;
                PointF c1 = new PointF();
                c1.X = f2x - xc;
                c1.Y = f2y - yc;
                PointF c2 = new PointF();
                c2.X = f3x - xc;
                c2.Y = f3y - yc;
                pa = (float)Math.Atan2(c1.Y, c1.X);
                aa = Dot2(c1, c2);
                // In the example, c1=(0,-2) and c2=(-2,0) give pa=-π/2, an angle of π/2 and a
                // cross of -4, so the sweep becomes -π/2.
                if (Cross2(c1, c2) < 0)
                {
                    aa = -aa;
                }
            }
            else
            {
                //inside arc

                float r = -R;
                // FilletPolygon passes the vertex for both p2 and p3, so the centre is the vertex
                // itself. The angles use Atan2(dx, -dy), the same convention as AddInnerPoint.
                xc = (p2.X + p3.X) / 2f;
                yc = (p2.Y + p3.Y) / 2f;
                PointF pcx = new PointF();
                pcx.X = xc;
                pcx.Y = yc;

                pa = (float)Math.Atan2(p4.X - p3.X, -p4.Y + p3.Y);

                aa = (float)(Math.Atan2((double)(p2.X - p1.X), (double)(-p2.Y + p1.Y)) - pa);
            }
        }

        /// <summary>
        /// R and Grips need an entry for each point. A zero radius copies the vertex and uses it as
        /// its grip; otherwise the grip is the arc midpoint. Points is never modified.
        /// </summary>
        public static PointF[] FilletPolygon(PointF[] Points, float[] R, ref PointF[] Grips)
        {
            PointF[] Poly = new PointF[1];

            int N = Information.UBound(Points, 1);
            float xc = 0, yc = 0, pa = 0, aa = 0;

            if (R[0] != 0)
            {
                PointF p1, p2, p22, p3;

                // Vertex 0 wraps round, taking the last point and point 1 as its neighbours.
                p1 = Points[N];
                p2 = Points[0];
                p22 = Points[0];
                p3 = Points[1];
                Fillet(p1, ref p2, ref p22, p3, R[0], ref xc, ref yc, ref pa, ref aa);

                // A negative radius starts and ends the arc |R| along each edge from the vertex
                // instead of at tangent points.
                if (R[0] < 0)
                    AddInnerPoint(ref Poly, p2, p1, Math.Abs(R[0]));
                else
                    Poly[0] = p2;

                AddArc(ref Poly, ref Grips[0], xc, yc, R[0], pa, aa);

                if (R[0] < 0)
                    AddInnerPoint(ref Poly, p22, p3, Math.Abs(R[0]));
                else
                    AddPoint(ref Poly, p22);

                if (R[0] > 0)
                    AddPoint(ref Poly, p22);
            }
            else
            {
                Poly[0] = Points[0];
                Grips[0] = Points[0];
            }

            for (int I = 1; I <= N; I++)
            {
                int J = I - 1;
                int K;
                // The last vertex wraps to point 0 as its next neighbour.
                if (I == N)
                {
                    K = 0;
                }
                else
                {
                    K = I + 1;
                }

                float r = R[I];

                if (r != 0)
                {
                    PointF p1, p2, p22, p3;

                    p1 = Points[J];
                    p2 = Points[I];
                    p22 = Points[I];
                    p3 = Points[K];
                    Fillet(p1, ref p2, ref p22, p3, r, ref xc, ref yc, ref pa, ref aa);

                    if (r < 0)
                        AddInnerPoint(ref Poly, p2, p1, Math.Abs(r));
                    else //always add arc start
                        AddPoint(ref Poly, p2);

                    AddArc(ref Poly, ref Grips[I], xc, yc, R[I], pa, aa);

                    if (r < 0)
                        AddInnerPoint(ref Poly, p22, p3, Math.Abs(r));
                    else
                        AddPoint(ref Poly, p22);
                }
                else
                {
                    AddPoint(ref Poly, Points[I]);
                    Grips[I] = Points[I];
                }
            }


            return Poly;
        }

        private static void AddArc(ref PointF[] P, ref PointF Grip, float xc, float yc, float r, float startang, float ang)
        {
            float Precise;
            if (r < 500)
            {
                Precise = 5;
            }
            else
            {
                // Step angle in degrees. Radii below 500, including every negative radius, use 5°.
                // Above that, 2500/r keeps each chord near 43.6 units; r=1000 gives 2.5°.
                Precise = 2500 / r;
            }

            float DA;
            if (ang >= 0)
            {
                DA = (float)(Precise * Math.PI / 180);
            }
            else
            {
                DA = (float)(-Precise * Math.PI / 180);
            }

            // Only interior points are added, and the caller adds both ends. A sweep of -π/2 at 5°
            // gives N=18, so 17 points.
            int N = (int)Math.Round(Math.Abs(ang / DA));
            PointF PNew = new PointF();
            for (int I = 1; I <= (N - 1); I++)
            {
                PNew.X = (float)(xc + r * Math.Cos(startang + I * DA));
                PNew.Y = (float)(yc + r * Math.Sin(startang + I * DA));
                AddPoint(ref P, PNew);
            }
            Grip.X = (float)(xc + r * Math.Cos(startang + ang / 2));
            Grip.Y = (float)(yc + r * Math.Sin(startang + ang / 2));
        }

        /// <summary>
        /// Moves Radius from OuterP towards InnerP. With outer (0,0) and inner (10,0), a=-π/2,
        /// giving (Radius, 0).
        /// </summary>
        private static void AddInnerPoint(ref PointF[] P, PointF OuterP, PointF InnerP, float Radius)
        {
            double a = Math.Atan2(OuterP.X - InnerP.X, -OuterP.Y + InnerP.Y);

            //x = outer.x - r sin(a)
            //y = outer.y + r cos(a)

            PointF P2 = new PointF();
            P2.X = (float)(OuterP.X - Radius * Math.Sin(a));
            P2.Y = (float)(OuterP.Y + Radius * Math.Cos(a));

            AddPoint(ref P, P2);
        }

        /// <summary>
        /// Skips a point within 1 unit of the last point or of the first, which keeps the closing
        /// point from repeating the start; otherwise the array grows by one.
        /// </summary>
        private static void AddPoint(ref PointF[] P, PointF PNew)
        {
            int A = Information.UBound(P, 1);

            if (modFunctions.Distance(P[A], PNew) < 1)
                return;

            if (modFunctions.Distance(P[0], PNew) < 1)
                return;

            P = (PointF[])Utils.CopyArray(P, new PointF[A + 1 + 1]);
            P[A + 1] = PNew;
        }

        /// <summary>
        /// Returns 0 unless P4 lies in the triangle formed by the vertex and its two neighbours.
        /// </summary>
        public static int FindRadius(PointF[] Points, float[] Radii, int Index, PointF P4)
        {
            PointF[] XPoly = new PointF[3];
            int N = Information.UBound(Points, 1);
            PointF P, P1, P2;

            P = Points[Index];
            P1 = Points[GetIndex(Index - 1, N)];
            P2 = Points[GetIndex(Index + 1, N)];
            XPoly[0] = P1; XPoly[1] = P; XPoly[2] = P2;

            if (!modFunctions.PtInPolygon(P4.X, P4.Y, XPoly)) return 0;

            float Psi = PointAngle(P1, P, P2);

            // A tangent circle with radius r has its nearest point to the vertex at r/sin(ψ/2) -
            // r. Solving that distance for P4's distance D gives r = D·sin/(1-sin); at 90°, r ≈
            // 2.414·D.
            float dist = (float)(modFunctions.Distance(P4, P) * Math.Sin(Psi / 2) / (1 - Math.Sin(Psi / 2)));

            float d1;
            if (Radii[GetIndex(Index + 1, N)] == 0)
            {
                d1 = modFunctions.Distance(P, P2);
            }
            else
            {
                PointF p3 = Points[GetIndex(Index + 2, N)];
                // Edge length left after the neighbour's own fillet takes its tangent length.
                d1 = modFunctions.Distance(P, P2) - ClipDist(p3, P2, P, (float)Radii[GetIndex(Index + 1, N)]);
            }

            float d2;
            if (Radii[GetIndex(Index - 1, N)] == 0)
            {
                d2 = modFunctions.Distance(P, P1);
            }
            else
            {
                PointF p3 = Points[GetIndex(Index - 2, N)];
                d2 = modFunctions.Distance(P, P1) - ClipDist(p3, P1, P, (float)Radii[GetIndex(Index - 1, N)]);
            }

            float[] Z = { d1, d2 };
            // Tangent length times tan(ψ/2) converts the shorter free edge back into the largest
            // radius that fits.
            float nm = (float)(modFunctions.MinValue(Z) * Math.Tan(Psi / 2));
            if (dist > nm)
                dist = nm;

            //now get nearest rounded value
            int pixsize = (int)Math.Round(modMain.Draw2D.PixelSize());
            int round = 0;
            if (pixsize >= 0 && pixsize <= 5)
                round = 5;
            else if (pixsize >= 6 && pixsize <= 25)
                round = 25;
            else if (pixsize > 25)
                round = 50;

            return RoundTo(dist, round);
        }

        private static float ClipDist(PointF p1, PointF p2, PointF p3, float R)
        {
            if (R == 0)
                return 0;

            float Psi = PointAngle(p1, p2, p3);
            return (float)(R / Math.Tan(Psi / 2));
        }

        /// <summary>
        /// Rounds, then truncates towards zero to a multiple: 37.6 becomes 38 and then 25 with a
        /// step of 25.
        /// </summary>
        private static int RoundTo(float num, int @int)
        {
            int r = (int)Math.Round(num);
            return r - (r % @int);
        }

        /// <summary>
        /// Wraps at most one lap. With N=4, 5 gives 0, -1 gives 4 and -2 gives 3.
        /// </summary>
        private static int GetIndex(int index, int N)
        {
            if (index > N)
                return index - N - 1;
            else if (index < 0)
                return N + index + 1;
            else
                return index;
        }

        /// <summary>
        /// Angle at P2 between the directions to P1 and P3, from 0 to π.
        /// </summary>
        private static float PointAngle(PointF P1, PointF P2, PointF P3)
        {
            PointF V1 = new PointF(), V2 = new PointF();
            V1.X = P1.X - P2.X;
            V1.Y = P1.Y - P2.Y;
            V2.X = P3.X - P2.X;
            V2.Y = P3.Y - P2.Y;

            return Dot2(V1, V2);
        }
    }
}
