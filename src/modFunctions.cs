/*
 * Static helpers for a drawing program. They cover plane geometry on PointF arrays and on the X/Z
 * plane of Point3D values, polygon hit tests, colour unpacking, form placement, file-system
 * wrappers, print bounds, and the building and drawing of polygons and vertical sections. Most
 * transforms take angles in degrees, convert them to radians and change their ref arguments in
 * place instead of returning new values. PtInPolygon and LineCrossesPolyline rest on Intersect and
 * CCW, and PtNearPolygon combines PtInPolygon, Distance and PtToLine. getVerticalSlice fills a
 * four-slot jagged array that DrawVerticalSlice draws, and the form helpers read the bounds of
 * modMain.FMain, which must exist first.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;

namespace LORDETRA
{
	sealed class modFunctions
	{
        /// <summary>
        /// Message number that both SetTab overloads send through SendMessage.
        /// </summary>
        private const short LB_SETTABSTOPS = 402;

        /// <summary>
        /// The window handle is declared as int, so callers narrow the IntPtr with ToInt32; lParam
        /// is by ref so the address of the first tab-stop value reaches the window.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SendMessageA", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        private static extern int SendMessage(int hWnd, int wMsg, int wParam, ref int lParam);

        /// <summary>
        /// Returns the MD5 digest of the UTF-8 bytes of inputData as 32 lowercase hex characters,
        /// since ByteArrayToString turns each of the 16 digest bytes into two characters.
        /// </summary>
        public static string HashData(string inputData)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] data = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(inputData));
            md5 = null;
            return ByteArrayToString(data);

        }

        // Converts the byte array to hexadecimal string
        private static string ByteArrayToString(byte[] inputData)
        {
            // The capacity is only a starting hint; the builder grows as two characters per byte
            // are appended.
            StringBuilder stringBuilder = new StringBuilder(inputData.Length);
            for (int i = 0; i <= inputData.Length - 1; i++)
            {
                // "X2" pads each byte to two uppercase hex digits, so 10 becomes "0A" and is
                // lowered to "0a" on return.
                stringBuilder.Append(inputData[i].ToString("X2"));
            }
            return stringBuilder.ToString().ToLower();
        }

        /// <summary>
        /// Linear scan seeded with the first element, so Values needs at least one entry; a call
        /// with no arguments passes an empty array and Values[0] throws. A NaN in first place is
        /// returned, because every comparison with NaN is false.
        /// </summary>
        public static float MinValue(params float[] Values)
		{
			float min = Values[0];
			int loopTo = Values.GetUpperBound(0);
			for (int i = 1; i <= loopTo; i++)
			{
				if (Values[i] < min)
				{
					min = Values[i];
				}
			}
			return min;
		}
		
		/// <summary>
		/// Same scan as MinValue, with the running maximum kept in the variable named min.
		/// </summary>
		public static float MaxValue(params float[] Values)
		{
			float min = Values[0];
			int loopTo = Values.GetUpperBound(0);
			for (int i = 1; i <= loopTo; i++)
			{
				if (Values[i] > min)
				{
					min = Values[i];
				}
			}
			return min;
		}

		/// <summary>
		/// Shifts every element after Index one slot left, then copies into an array one shorter,
		/// keeping the leading elements as ReDim Preserve does. Example: {A,B,C,D} with Index 1
		/// becomes {A,C,D,D}, then {A,C,D}. An Index past the end shifts nothing and only the last
		/// element is dropped.
		/// </summary>
		public static void RemovePoint(ref PointF[] P, int Index)
		{
			int loopTo = P.GetUpperBound(0) - 1;
			for (int i = 0; i <= loopTo; i++)
			{
				if (i >= Index)
				{
					P[i] = P[i + 1];
				}
			}
			P = (PointF[])Utils.CopyArray(P, new PointF[P.GetUpperBound(0) - 1 + 1]);
		}
		
		/// <summary>
		/// Moves each vertex of a closed polygon along its corner bisector so that it sits Amount
		/// away from both adjacent edges; vertex 0 uses the last vertex as its predecessor and the
		/// last vertex uses vertex 0 as its successor. The new positions collect in Arr and are
		/// copied back only at the end, because every vertex needs its neighbours' old positions.
		/// The side the points move to follows from the vertex order and the sign of Amount.
		/// </summary>
		public static void ShrinkPolygon(ref PointF[] P, int Amount)
		{
			int j;
			float x, y, x2, y2, x3, y3;
			PointF[] Arr = new PointF[(P.GetUpperBound(0) + 1)];
			int loopTo = P.GetUpperBound(0);
			for (int i = 0; i <= loopTo; i++)
			{
				if (i == 0)
				{
					x = P[P.GetUpperBound(0)].X;
					y = P[P.GetUpperBound(0)].Y;
				}
				else
				{
					x = P[i - 1].X;
					y = P[i - 1].Y;
				}
				x2 = P[i].X;
				y2 = P[i].Y;
				if (i == P.GetUpperBound(0))
				{
					x3 = P[0].X;
					y3 = P[0].Y;
				}
				else
				{
					x3 = P[i + 1].X;
					y3 = P[i + 1].Y;
				}
				// theta1 is half the turn from the incoming edge direction (previous to current)
				// to the outgoing one. When the difference of the two [0, 2π) angles wraps, theta1
				// shifts by π, which flips both cos(theta1) and theta2, so the two sign changes
				// cancel.
				double theta1 = (FindAngle(x3, y3, x2, y2) - FindAngle(x2, y2, x, y)) / 2;
				// theta2 is the incoming direction turned by half the corner and then by −90°,
				// which is the bisector direction along which the vertex moves.
				double theta2 = theta1 + FindAngle(x2, y2, x, y) - (Math.PI / 2);
				// Dividing Amount by cos(theta1) keeps the perpendicular distance to each edge
				// equal to Amount. For a right-angle corner cos is about 0.707, so the vertex
				// moves about 1.414×Amount diagonally.
				double val = Math.Cos(theta1);
				// A corner that almost reverses drives cos towards 0, so it is clamped to ±0.0001,
				// which caps the move at 10000×Amount.
				if (Math.Abs(val) < 0.0001)
				{
					val = Math.Sign(val) * 0.0001;
				}
				double x_offset = Amount / val;
				double X = Math.Cos(theta2) * x_offset;
				double Y = Math.Sin(theta2) * x_offset;
				Arr[i].Y = y2 + (float)Y;
				Arr[i].X = x2 + (float)X;
			}
			int loopTo1 = P.GetUpperBound(0);
			for (j = 0; j <= loopTo1; j++)
			{
				P[j] = Arr[j];
			}
		}
		
		/// <summary>
		/// Tests segment P1–P2 against each consecutive pair of P. The last-to-first edge is not
		/// tested, so P is an open polyline, and with fewer than two points the result is false.
		/// </summary>
		public static bool LineCrossesPolyline(PointF P1, PointF P2, PointF[] P)
		{
			int loopTo = P.GetUpperBound(0) - 1;
			for (int i = 0; i <= loopTo; i++)
			{
				if (Intersect(P1, P2, P[i], P[i + 1]))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Needs at least one point. X and Y come from the minima, so with Y growing downward the
		/// rectangle starts at the top-left; a single point gives a zero-size rectangle.
		/// </summary>
		public static RectangleF BoundingRectangle(PointF[] P)
		{
			float maxx = P[0].X;
			float minx = P[0].X;
			float maxy = P[0].Y;
			float miny = P[0].Y;
			int loopTo = P.GetUpperBound(0);
			for (int i = 1; i <= loopTo; i++)
			{
				if (P[i].X > maxx)
				{
					maxx = P[i].X;
				}
				if (P[i].X < minx)
				{
					minx = P[i].X;
				}
				if (P[i].Y > maxy)
				{
					maxy = P[i].Y;
				}
				if (P[i].Y < miny)
				{
					miny = P[i].Y;
				}
			}
			return new RectangleF(minx, miny, maxx - minx, maxy - miny);
		}
		
		/// <summary>
		/// Rotates P by rot degrees about the centre, then adds (X, Y), so the shift itself is not
		/// rotated. Example: (1,0) turned 90° about the origin with X = 5 gives about (5,1). With Y
		/// pointing down, as in default GDI+ drawing, a positive angle turns clockwise on screen.
		/// </summary>
		public static void Transform2D(ref PointF P, double X, double Y, double rot, double centreX = 0, double centreY = 0)
		{
			double x, y;
			rot = (rot * Math.PI) / (double)180;
			x = (float)(P.X - centreX);

			y = P.Y - centreY;
			// The rotated x goes into a separate variable because the next line overwrites y and
			// still needs the original x.
			double x1 = (x * Math.Cos(rot)) - (y * Math.Sin(rot));
			y = x * Math.Sin(rot) + y * Math.Cos(rot);
			P.X = (float)(x1 + centreX + X);
			P.Y = (float)(y + centreY + Y);
		}

		/// <summary>
		/// Same rotation applied in place to every element, from the lower to the upper bound; a
		/// null array is left alone.
		/// </summary>
		public static void Rotate2D(ref PointF[] P, double rot, double centreX, double centreY)
		{
			double x, y;
			if (P == null)
			{
				return;
			}

			rot = (rot * Math.PI) / (double)180;
			int loopTo = P.GetUpperBound(0);
			for (int i = P.GetLowerBound(0); i <= loopTo; i++)
			{
				 x = P[i].X - centreX;
				 y = P[i].Y - centreY;
				double X = (x * Math.Cos(rot)) - (y * Math.Sin(rot));
				y = x * Math.Sin(rot) + y * Math.Cos(rot);
				P[i].X = (float)(X + centreX);
				P[i].Y = (float)(y + centreY);
			}
		}
		
		public static void Rotate2D(ref float X, ref float Y, double rot, float XC, float YC)
		{
			double x, y;
			// A zero angle returns before any trigonometry, so X and Y stay exactly as passed in.
			if (rot == (double)0)
			{
				return;
			}
			rot = (rot * Math.PI) / (double)180;
			 x = X - XC;
			 y = Y - YC;
			double XX = (x * Math.Cos(rot)) - (y * Math.Sin(rot));
			y = x * Math.Sin(rot) + y * Math.Cos(rot);
			X = (float)(XX + XC);
			Y = (float)(y + YC);
		}
		
		/// <summary>
		/// Rotates within the X/Z plane about (centreX, centreZ), using Z where the 2D versions use
		/// Y; P.Y is not changed.
		/// </summary>
		public static void Rotate3D(ref Point3D P, double rot, double centreX, double centreZ)
		{
			double x, z;
			rot = (rot * Math.PI) / (double)180;
			 x = P.X - centreX;
			 z = P.Z - centreZ;
			double x2 = (x * Math.Cos(rot)) - (z * Math.Sin(rot));
			z = x * Math.Sin(rot) + z * Math.Cos(rot);
			P.X = (float)(x2 + centreX);
			P.Z = (float)(z + centreZ);
		}
		
		public static void Translate2D(ref PointF[] P, float X, float Y)
		{
			int loopTo = P.GetUpperBound(0);
			for (int i = P.GetLowerBound(0); i <= loopTo; i++)
			{
				P[i].X += X;
				P[i].Y += Y;
			}
		}
		
		/// <summary>
		/// The parameter named Y is added to Z, matching the X/Z plane used by the other Point3D
		/// helpers; each point's Y is untouched.
		/// </summary>
		public static void Translate3D(ref Point3D[] P, float X, float Y)
		{
			int loopTo = P.GetUpperBound(0);
			for (int i = P.GetLowerBound(0); i <= loopTo; i++)
			{
				P[i].X += X;
				P[i].Z += Y;
			}
		}
		
		/// <summary>
		/// Rotates each point in the X/Z plane about (centreX, centreY), where centreY is a Z
		/// coordinate, then adds X to X and Y to Z.
		/// </summary>
		public static void Transform3D(ref Point3D[] P, double X, double Y, double rot, double centreX, double centreY)
		{
			rot = (rot * Math.PI) / 180d;
			double x, y;
			int loopTo = P.GetUpperBound(0);
			for (int i = P.GetLowerBound(0); i <= loopTo; i++)
			{
				 x = P[i].X - centreX;
			     y = P[i].Z - centreY;
				double X2 = (x * Math.Cos(rot)) - (y * Math.Sin(rot));
				y = x * Math.Sin(rot) + y * Math.Cos(rot);
				P[i].X = (float)(X2 + centreX + X);
				P[i].Z = (float)(y + centreY + Y);
			}
		}
		
		public static void Transform3D(ref Point3D P, double X, double Y, double rot, double centreX, double centreY)
		{
			rot = (rot * Math.PI) / (double)180;
			double x = P.X - centreX;
			double y = P.Z - centreY;
			double X2 = (x * Math.Cos(rot)) - (y * Math.Sin(rot));
			y = x * Math.Sin(rot) + y * Math.Cos(rot);
			P.X = (float)(X2 + centreX + X);
			P.Z = (float)(y + centreY + Y);
		}
		
		/// <summary>
		/// Returns the direction from the centre to the point as an Atan2 angle moved into [0, 2π).
		/// Example: a point straight below in math axes gives −π/2, returned as 3π/2; equal points
		/// give 0.
		/// </summary>
		public static double FindAngle(double PointX, double PointY, double centreX, double centreY)
		{
			double x = PointX - centreX;
			double y = PointY - centreY;
			double angle = Math.Atan2(y, x);
			if (angle < 0)
			{
				angle += 2 * Math.PI;
			}
			return angle;
		}

		/// <summary>
		/// Quadrant-aware arctangent of a over B in [0, 2π), equal to FindAngle with a as the Y
		/// difference and B as the X difference. Example: a = −1 and B = −1 gives atan(1) + π =
		/// 5π/4. Zero inputs are handled case by case, so no division by zero occurs.
		/// </summary>
		private static double AtnQ(double a, double B)
		{
			double functionReturnValue = 0;
		
			if (a == 0d)
			{
				if (B >= 0d)
				{
					functionReturnValue = 0;
				}
				else
				{
					functionReturnValue = Math.PI;
				}
			}
			else if (B == 0d)
			{
				if (a > 0d)
				{
					functionReturnValue = Math.PI / 2;
				}
				else
				{
					functionReturnValue = 3 * Math.PI / 2;
				}
			}
			else
			{
				functionReturnValue = Math.Atan(a / B);
				if (B > 0d)
				{
					if (a < 0d)
					{
						functionReturnValue += 2 * Math.PI;
					}
				}
				else
				{
					functionReturnValue += Math.PI;
				}
			}
		
			return functionReturnValue;
		}

		/// <summary>
		/// Result is in radians; an argument outside [−1, 1] gives NaN.
		/// </summary>
		public static double ArcSin(double X)
		{
			return Math.Asin(X);
		}

		public static float GetLen(double X1, double y1, double x2, double y2)
		{
			float functionReturnValue = (float)Math.Sqrt(Math.Pow(Math.Abs(x2 - X1), 2) + Math.Pow(Math.Abs(y2 - y1), 2));
			return functionReturnValue;
		}
		
		/// <summary>
		/// Adds the horizontal part of a step of Distance in the given direction to X; yPtInDir
		/// adds the matching vertical part, so the two together give the step's end point.
		/// </summary>
		public static float xPtInDir(double X, double Direction, double Distance)
		{
			double theta = Direction;
			theta = theta * 0.017453292519943278d;
		
			double lenN = Math.Cos(theta) * Distance;
			float functionReturnValue = (float)(X + lenN);
			return functionReturnValue;
		}
		
		public static float yPtInDir(double Y, double Direction, double Distance)
		{
			double theta = Direction;
			theta = theta * 0.017453292519943278d;
		
			double lenN = Math.Sin(theta) * Distance;
			float functionReturnValue = (float)(Y + lenN);
			return functionReturnValue;
		}
		
		private static double rad(double num)
		{
			double functionReturnValue = (num * Math.PI) / (double)180;
			return functionReturnValue;
		}
		
		private static double Deg(double num)
		{
			double functionReturnValue = (num / Math.PI) * (double)180;
			return functionReturnValue;
		}
		
		/// <summary>
		/// "###0.00" always shows at least one integer digit and exactly two decimals, with no
		/// grouping. Example: 1234.5 gives "1234.50" and 0.456 gives "0.46"; the decimal mark
		/// follows the current culture.
		/// </summary>
		public static string Format2DP(float Amount)
		{
			string functionReturnValue = Strings.Format(Amount, "###0.00");
			return functionReturnValue;
		}
		
		public static bool Equal(double a, double b, float tol = 0.001f)
		{
			// Strict comparison, so a difference exactly equal to tol counts as unequal.
			bool functionReturnValue = Math.Abs(a - b) < tol;
			return functionReturnValue;
		}
		
		/// <summary>
		/// Conversion.Int rounds toward negative infinity, so the result takes the sign of b.
		/// Example: ModDbl(−30, 360) computes Int(−0.083) = −1 and returns −30 + 360 = 330, and
		/// ModDbl(370, 360) returns 10. A b of 0 gives NaN.
		/// </summary>
		public static double ModDbl(double a, int b)
		{
			double functionReturnValue = Conversion.Int(a / (double)b);
			functionReturnValue = a - functionReturnValue * b;
			return functionReturnValue;
		}
		
		/// <summary>
		/// Square test rather than a circle: both axis gaps must be strictly under Distance.
		/// Example: gaps of 0.9 and 0.9 pass for Distance 1 although the straight-line gap is about
		/// 1.27.
		/// </summary>
		public static bool WithinDistance(System.Single X1, System.Single y1, System.Single x2, System.Single y2, System.Single Distance)
		{
			bool functionReturnValue = false;
			if (X1 > x2 - Distance && X1 < x2 + Distance && y1 > y2 - Distance && y1 < y2 + Distance)
			{
				functionReturnValue = true;
			}
			return functionReturnValue;
		}

		public static float Distance(PointF P1, PointF P2)
		{
			float functionReturnValue = (float)Math.Sqrt((P2.X - P1.X) * (P2.X - P1.X) + (P2.Y - P1.Y) * (P2.Y - P1.Y));
			return functionReturnValue;
		}
		
		public static float Distance3D(Point3D P1, Point3D P2)
		{
			float functionReturnValue = (float)Math.Sqrt((P2.X - P1.X) * (P2.X - P1.X) + (P2.Y - P1.Y) * (P2.Y - P1.Y) + (P2.Z - P1.Z) * (P2.Z - P1.Z));
			return functionReturnValue;
		}
		
		/// <summary>
		/// Distance in the X/Z plane only; Y is ignored.
		/// </summary>
		public static float Distance2D(Point3D P1, Point3D P2)
		{
			float functionReturnValue = (float)Math.Sqrt((P2.X - P1.X) * (P2.X - P1.X) + (P2.Z - P1.Z) * (P2.Z - P1.Z));
			return functionReturnValue;
		}
		
		/// <summary>
		/// Projects (X,Y) onto the infinite line through P1 and P2: c1 is v·w, c2 is |w|², and
		/// w·c1/c2 is the projection. d is the perpendicular distance and pHit is its foot.
		/// Example: (5,3) against (0,0)–(10,0) gives c1 = 50, c2 = 100, offset (5,0), d = 3, pHit
		/// (5,0) and fWithin true.
		/// </summary>
		public static float PtToLine(float X, float Y, PointF P1, PointF P2, ref PointF pHit, ref bool fWithin)
		{
			fWithin = false;
			Point2D v, w;
			v.X = X - P1.X;
			v.Y = Y - P1.Y;
			w.X = P2.X - P1.X;
			w.Y = P2.Y - P1.Y;
			double c1 = v.X * w.X + v.Y * w.Y;
			double c2 = w.X * w.X + w.Y * w.Y;
			Point2D offset;
			// When P1 equals P2, c1 is also 0, so this branch avoids 0/0 and d becomes the
			// distance to P1.
			if (c1 == 0.0)
			{
				offset.X = 0.0;
				offset.Y = 0.0;
			}
			else
			{
				offset.X = w.X * (c1 / c2);
				offset.Y = w.Y * (c1 / c2);
			}
			float d = (float)Math.Sqrt(Math.Pow(v.X - offset.X, 2.0) + Math.Pow(v.Y - offset.Y, 2.0));
			pHit.X = P1.X + (float)offset.X;
			pHit.Y = P1.Y + (float)offset.Y;
			// The foot lies on the segment only if, on each axis, the offset points the same way
			// as w and is no longer than it.
			if (Math.Sign(offset.X) == Math.Sign(w.X) && Math.Sign(offset.Y) == Math.Sign(w.Y) && Math.Abs(offset.X) <= Math.Abs(w.X) && Math.Abs(offset.Y) <= Math.Abs(w.Y))
			{
				fWithin = true;
			}
			return d;
		}
		
		/// <summary>
		/// True when P is inside Poly, within Tolerance of any vertex, or within Tolerance of an
		/// edge whose foot falls on that edge. The wrap from the last vertex to the first counts as
		/// an edge, and the loop stops at the first hit.
		/// </summary>
		public static bool PtNearPolygon(PointF P, PointF[] Poly, float Tolerance)
		{
			bool functionReturnValue = false;
					if (PtInPolygon(P.X, P.Y, Poly))
			{
				functionReturnValue = true;
			}
			else
			{
				int loopTo = Poly.GetUpperBound(0);
				for (int i = 0; i <= loopTo; i++)
				{
					if (Distance(P, Poly[i]) < Tolerance)
					{
						functionReturnValue = true;
						break;
					}
					var P1 = new PointF();
					P1.X = Poly[i].X;
					P1.Y = Poly[i].Y;
					var P2 = new PointF();
					if (i == Poly.GetUpperBound(0))
					{
						P2.X = Poly[0].X;
						P2.Y = Poly[0].Y;
					}
					else
					{
						P2.X = Poly[i + 1].X;
						P2.Y = Poly[i + 1].Y;
					}
					var pHit = new PointF();
							bool fWithin = false;
					if (PtToLine(P.X, P.Y, P1, P2, ref pHit, ref fWithin) < Tolerance && fWithin)
					{
						functionReturnValue = true;
						break;
					}
				}
			}
			return functionReturnValue;
		}
		
		/// <summary>
		/// Ray-casting test: a horizontal segment runs from the point to past the rightmost vertex,
		/// and its crossings with every edge, including the closing edge, are counted. An odd count
		/// means inside. Example: a point inside a square crosses one edge and returns true.
		/// </summary>
		public static bool PtInPolygon(float X, float Y, PointF[] Poly)
		{
			
			
			int num2 = Poly.GetUpperBound(0) + 1;
			float maxX = Poly[0].X;
			int loopTo = num2 - 1;
			for (int i = 0; i <= loopTo; i++)
			{
				if (Poly[i].X > maxX)
				{
					maxX = Poly[i].X;
				}
			}
			var Pt1 = new PointF();
			Pt1.X = X;
			Pt1.Y = Y;
			var Pt2 = new PointF();
			// Ending the segment 50 units past the largest X makes it reach beyond every edge.
			Pt2.X = maxX + 50;
			Pt2.Y = Pt1.Y;
			int num3 = 0;
			int loopTo1 = num2 - 2;
			for (int i = 0; i <= loopTo1; i++)
			{
				if (Intersect(Pt1, Pt2, Poly[i], Poly[i + 1]))
				{
					num3++;
				}
			}
			if (Intersect(Pt1, Pt2, Poly[num2 - 1], Poly[0]))
			{
				num3++;
			}
			bool functionReturnValue;
			if ((num3 % 2) == 0)
			{
				functionReturnValue = false;
			}
			else
			{
				functionReturnValue = true;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Two segments meet when each one's end points are not on the same side of the other's
		/// line. CCW returns only ±1, so "≤ 0" means the signs differ, and a point exactly on the
		/// line counts as side −1.
		/// </summary>
		private static bool Intersect(PointF P1, PointF P2, PointF P3, PointF P4)
		{
			bool functionReturnValue = (CCW(P1, P2, P3) * CCW(P1, P2, P4) <= 0) & (CCW(P3, P4, P1) * CCW(P3, P4, P2) <= 0);
			return functionReturnValue;
		}
		
		/// <summary>
		/// True for the same positive cross product that makes CCW return 1.
		/// </summary>
		private static bool CW(PointF P0, PointF P1, PointF P2)
		{
			double x1 = P1.X - P0.X;
			double x2 = P2.X - P0.X;
			double y1 = P1.Y - P0.Y;
			double y2 = P2.Y - P0.Y;
			bool functionReturnValue = x1 * y2 > y1 * x2;
			return functionReturnValue;
		}
		
		/// <summary>
		/// Sign of the cross product of (P1−P0) and (P2−P0): 1 when positive, −1 otherwise,
		/// collinear points included.
		/// </summary>
		private static short CCW(PointF P0, PointF P1, PointF P2)
		{
			double x1 = P1.X - P0.X;
			double x2 = P2.X - P0.X;
			double y1 = P1.Y - P0.Y;
			double y2 = P2.Y - P0.Y;
			short functionReturnValue;
			if (x1 * y2 > y1 * x2)
			{
				functionReturnValue = 1;
			}
			else
			{
				functionReturnValue = -1;
			}
		
			return functionReturnValue;
		}
		
		public static Point3D SetPoint(float X, float Y, float Z)
		{
			Point3D functionReturnValue;
			functionReturnValue.X = X;
			functionReturnValue.Y = Y;
			functionReturnValue.Z = Z;
			return functionReturnValue;
		}

		public static void CornerForm(Form frm)
		{
			// BoundsSpecified.Location makes SetBounds ignore the zero width and height, so the
			// form keeps its size and sits 8 pixels in from FMain's top-left corner.
			frm.SetBounds(LORDETRA.modMain.FMain.Left + 8, LORDETRA.modMain.FMain.Top + 8, 0, 0, BoundsSpecified.Location);
		}

		public static void CentreForm(Form frm)
		{
			// Integer division centres frm on FMain. Example: FMain at Left 100 with Width 800 and
			// a 300-wide form gives Left 350; a larger form gets a negative offset and overhangs
			// both sides equally.
			frm.SetBounds(LORDETRA.modMain.FMain.Left + (LORDETRA.modMain.FMain.Width - frm.Width) / 2, LORDETRA.modMain.FMain.Top + (LORDETRA.modMain.FMain.Height - frm.Height) / 2, 0, 0, BoundsSpecified.Location);
		}

		public static string AppPath()
		{
			return Application.StartupPath;
		}
		
		public static bool FileExists(string fname)
		{
			return My.MyProject.Computer.FileSystem.FileExists(fname);
		}
		
		public static bool DirectoryExists(string dname)
		{
			return My.MyProject.Computer.FileSystem.DirectoryExists(dname);
		}
		
		/// <summary>
		/// The file is created empty under a unique name and its full path is returned; nothing
		/// here deletes it.
		/// </summary>
		public static string GetTempFile()
		{
			return My.MyProject.Computer.FileSystem.GetTempFileName();
		}
		
		public static string GetFileName(string strPath)
		{
			return My.MyProject.Computer.FileSystem.GetName(strPath);
		}
		
		public static string GetPathName(string strPath)
		{
			return My.MyProject.Computer.FileSystem.GetParentPath(strPath);
		}
		
		/// <summary>
		/// Scales P to unit length, so (3,0,4) becomes (0.6,0,0.8). The zero vector is left
		/// unchanged instead of being divided by 0.
		/// </summary>
		public static void Normalise(ref Point3D P)
		{
			double length = Math.Sqrt(P.X * P.X + P.Y * P.Y + P.Z * P.Z);
			if (length > (double)0)
			{
				P.X = (float)(P.X / length);
				P.Y = (float)(P.Y / length);
				P.Z = (float)(P.Z / length);
			}
		}
		
		/// <summary>
		/// HSL lightness as a percentage: (max + min) / 2 over 255, scaled to 0–100. Example: pure
		/// red gives round(100×255/510) = 50, white 100 and black 0. Seeding Min with 255 and Max
		/// with 0 works because each channel lies in 0–255.
		/// </summary>
		public static int Lightness(int c)
		{
			int r = GetRed(c), g = GetGreen(c), b = GetBlue(c);
			int Min = 255, Max = 0;
			if (r < Min)
			{
				Min = r;
			}
			if (g < Min)
			{
				Min = g;
			}
			if (b < Min)
			{
				Min = b;
			}
			if (r > Max)
			{
				Max = r;
			}
			if (g > Max)
			{
				Max = g;
			}
			if (b > Max)
			{
				Max = b;
			}
			int functionReturnValue = (int)System.Math.Round(100d * (Max + Min) / 510.0d);
			return functionReturnValue;
		}
		
		public static int RgbToGrayscale(int c)
		{
			int r = GetRed(c), g = GetGreen(c), b = GetBlue(c);
			// Weighted sum of the channels rounded to an int in 0–255; pure green gives
			// round(0.587×255) = 150.
			int functionReturnValue = (int)System.Math.Round(0.2989f * r + 0.587f * g + 0.114f * b);
			return functionReturnValue;
		}
		
		/// <summary>
		/// Red is read from the lowest byte and blue from the third. A value from Color.ToArgb
		/// holds blue in the lowest byte, so it would be read with red and blue swapped.
		/// </summary>
		public static int GetRed(int Color)
		{
			int functionReturnValue = Color & 255;
			return functionReturnValue;
		}
		
		public static int GetGreen(int Color)
		{
			// Keeps bits 8–15 and divides by 256 to move them down; for 0x4080FF green is 0x80 =
			// 128 and red is 0xFF.
			int functionReturnValue = (Color & 65280) / 256;
			return functionReturnValue;
		}
		
		public static int GetBlue(int Color)
		{
			int functionReturnValue = (Color & 16711680) / 65536;
			return functionReturnValue;
		}

		/// <summary>
		/// Sends a single tab stop: wParam 1 is the count and lParam is the address of the
		/// one-element array holding num. Both overloads work the same way.
		/// </summary>
		public static void SetTab(ListView ctl, int num)
		{
			int[] x = new int[1];
			x[0] = num;
            System.IntPtr ptr = ctl.Handle;
            SendMessage(ptr.ToInt32(), LB_SETTABSTOPS, 1, ref x[0]);
		}
		
		public static void SetTab(ListBox ctl, int num)
		{
			int[] x = new int[1];
			x[0] = num;
            System.IntPtr ptr = ctl.Handle;
            SendMessage(ptr.ToInt32(), LB_SETTABSTOPS, 1, ref x[0]);
		}
		
		/// <param name="g">The Drawing Canvas</param>
		/// <param name="Poly">Two dimensional array of PointF that represents the vertices of the bazier curve</param>
		/// <param name="Highlight">Highlight Bezier Polygon</param>
		/// <param name="Fill">Fill with white or else a normal polygon will have to work in another procedure</param>
		public static void VBBeizerPolygon(Graphics g, PointF[][] Poly, bool Highlight = false, bool Fill = true)
		{
			// Builds one path from a jagged array. An entry with several points supplies Bezier
			// control points, with the first point of the previous and next entries as start and
			// end, so it needs a neighbour on each side. Its length plus 2 must be 3n+1 for
			// AddBeziers; two control points make one cubic curve. Two single-point entries in a
			// row are joined by a straight line.
			var p = new GraphicsPath();

			for (int i = 0; i <= Poly.GetUpperBound(0); i++)
			{
				if (Poly[i].Length > 1)
				{
					PointF[] Pts = new PointF[Poly[i].Length + 1 + 1];
					Pts[0] = Poly[i - 1][0];
					Pts[Poly[i].Length + 1] = Poly[i + 1][0];
					for (int i2 = 0; i2 <= Poly[i].GetUpperBound(0); i2++)
					{
						Pts[i2 + 1] = Poly[i][i2];
					}
					p.AddBeziers(Pts);
				}
				else if (i > 0)
				{
					if (Poly[i - 1].Length == 1 & Poly[i].Length == 1)
					{
						p.AddLine(Poly[i - 1][0], Poly[i][0]);
					}
				}
				else
				{
					// A single point in entry 0 is joined by a line to the first point of the last
					// entry.
					p.AddLine(Poly[i][0], Poly[Poly.GetUpperBound(0)][0]);
				}
			}
			// The fill is painted before the outline so the outline stays on top of the white.
			if (Fill)
				g.FillPath(Brushes.White, p);

			if (Highlight)
            {
				g.DrawPath(modMain.Draw2D.BluePen, p);
			}
			else
			{
				g.DrawPath(modMain.Draw2D.BlackPen, p);
			}
		}
		/// <param name="g">The Drawing Canvas</param>
		/// <param name="Poly">One dimensional array of PointF that represents the vertices of the polygon</param>
		/// <param name="Highlight">Highlight polygon</param>
		/// <param name="Fill">Fill with white or else fillPolygon will have to work in another procedure</param>
		public static void VBPolygon(Graphics g, PointF[] Poly, bool Highlight = false, bool Fill = true)
		{
			if (Fill)
				g.FillPolygon(System.Drawing.Brushes.White, Poly);

			if (Highlight)
            {
				g.DrawPolygon(modMain.Draw2D.BluePen, Poly);
			}
			else
			{
				g.DrawPolygon(modMain.Draw2D.BlackPen, Poly);
			}
		}
		
		/// <summary>
		/// Returns the index of the point nearest to point. −1 marks "no distance yet" because
		/// distances are never negative, and ties keep the earlier index. Example:
		/// (0,0),(3,4),(1,1) against (0,1) gives distances 1, 4.24, 1 and returns 0. An empty array
		/// returns 0.
		/// </summary>
		public static int GetShortestDistance(PointF[] coords, PointF point)
		{
			float minDistance = -1;
			float tmp;
			int index = 0;
			int loopTo = coords.GetUpperBound(0);
			for (int counter = 0; counter <= loopTo; counter++)
			{
				tmp = Distance(coords[counter], point);
				if (minDistance == -1F | tmp < minDistance)
				{
					minDistance = tmp;
					index = counter;
				}
			}
			int functionReturnValue = index;
			return functionReturnValue;
		}
		
		/// <summary>
		/// Rotates right by pos, one step per recursive call, each step moving the last element to
		/// the front. Example: {A,B,C,D} with pos 6 reduces to 2 and gives {C,D,A,B}. A negative
		/// pos keeps its sign under %, so nothing moves, and an empty array throws
		/// DivideByZeroException.
		/// </summary>
		public static void RotateArray(ref PointF[] A, int pos)
		{
			pos = pos % A.Length;
			if (pos <= 0)
			{
				return;
			}
		
			int i = A.Length - 1;
			var tmp = A[i];
			int loopTo = i;
			for (i = loopTo; i >= 1; i -= 1)
			{
				A[i] = A[i - 1];
			}
		    A[0] = tmp;
			pos--;
			if (pos == 0)
			{
				return;
			}
			RotateArray(ref A, pos);
		}

        /// <summary>
        /// Highlight control
        /// </summary>
        public static void Highlight(Control T)
		{
			// For a TextBox the whole text is selected, and focus moves to it unless its name is
			// "txtVAT" or empty; any other selectable control just gets Select().
			if (T.CanSelect)
			{
				if (T is TextBox)
				{
					TextBox xT = (TextBox)T;
					xT.Select(0, xT.Text.Length);
					if (xT.Name != "txtVAT" & xT.Name != "")
					{
						xT.Select();
					}
				}
				else
				{
					T.Select();
				}
				
			}
		}

		/// <summary>
		/// Set the fonts size to fit within a certain area
		/// </summary>
		/// <param name="g">graphics canvas</param>
		/// <param name="sText">the string</param>
		/// <param name="Width">the width to fit</param>
		/// <returns>the font size</returns>
		public static int TestFontSize(Graphics g, string sText, int Width)
		{
			// Tries Arial from size 60 down in steps of 5 and returns the first size whose
			// measured width is below Width, or 0 when even size 5 is too wide. Width must be in
			// the same page units as g. Each font is disposed by the using block, including on
			// break.
			int rtn = 60;

			while (rtn > 0)
			{

				using (Font fBig = new Font("Arial", rtn, FontStyle.Regular))
				{

					SizeF textSizeBig = g.MeasureString(sText, fBig);

					float realTextWidthBig = textSizeBig.Width;
					if (realTextWidthBig < Width)
						break;
					rtn -= 5;
					
				}
			}

			return rtn;

		}

		/// <summary>
		/// Returns the size of the printable dimensions of a page, allows for change in rotation when printing.
		/// </summary>
		/// <returns>dimensions of page</returns>
		public static RectangleF GetRealPageBounds(PrintPageEventArgs e, bool preview)
		{
			// Preview returns PageBounds, which are in hundredths of an inch. For printing, the
			// visible clip size is mapped from page to device units and then divided by the DPI
			// and multiplied by 100. Example: 6000 dots at 600 DPI gives 1000, ten inches. Abs
			// removes the negative values that a rotated transform can produce.
			if (preview)
			{
				return e.PageBounds;
			}
			else
			{
				RectangleF r = e.Graphics.VisibleClipBounds;

				PointF[] points = {
					   new PointF(r.Size.Width, r.Size.Height)
					  };
				PointF[] pts = points;
				e.Graphics.TransformPoints(System.Drawing.Drawing2D.CoordinateSpace.Device,
				  System.Drawing.Drawing2D.CoordinateSpace.Page,
				  pts);


				float x = e.Graphics.DpiX;
				float y = e.Graphics.DpiY;
				return new RectangleF(0, 0, (System.Math.Abs(pts[0].X) * 100) / x, (System.Math.Abs(pts[0].Y) * 100) / y);
			}
		}

		public static RectangleF GetDimensions(Point3D[] polyPoints)
		{
			// Projects onto the X/Z plane, with Z taking the place of Y.
			PointF[] x = new PointF[polyPoints.Length];
			for (int i = 0; i <= x.GetUpperBound(0); i++)
			{
				x[i].X = polyPoints[i].X;
				x[i].Y = polyPoints[i].Z;
			}
			return GetDimensions(x);
		}

		/// <summary>
		/// Unlike BoundingRectangle, the rectangle's Y is the largest Y and its height is largest
		/// minus smallest. Example: (0,0) and (4,2) give (0,2,4,2). At least one point is needed.
		/// </summary>
		public static RectangleF GetDimensions(PointF[] polyPoints)
		{
			PointF maxScaledPoints = polyPoints[0];

				float leftMax = maxScaledPoints.X;
				float rightMax = maxScaledPoints.X;
				float topMax = maxScaledPoints.Y;
				float bottomMax = maxScaledPoints.Y;

			for (int i = 0; i <= polyPoints.GetUpperBound(0); i++)
			{
					leftMax = System.Math.Min(polyPoints[i].X, leftMax);
					rightMax = System.Math.Max(polyPoints[i].X, rightMax);
					topMax = System.Math.Max(polyPoints[i].Y, topMax);
					bottomMax = System.Math.Min(polyPoints[i].Y, bottomMax);
			}
			return new RectangleF(leftMax, topMax, rightMax - leftMax, topMax - bottomMax);
		}

		/// <summary>
		/// Averages the first point of each entry, so every entry must be non-null. An empty outer
		/// array divides 0 by 0 and gives NaN.
		/// </summary>
		public static PointF calculateCenter(PointF[][] PSlice)
		{
			var Center = new PointF();
			for (int i = 0; i <= PSlice.Length - 1; i++)
			{
				Center.X += PSlice[i][0].X;
				Center.Y += PSlice[i][0].Y;
			}
			Center.X /= PSlice.Length;
			Center.Y /= PSlice.Length;
			return Center;
		}

		/// <summary>
		/// Intersects each edge of the closed ground outline P (each entry's first point, with Y
		/// used as Z) with sliceLine. Each crossing becomes a position along the slice, two height
		/// dimensions for objDim and two section points. PSlice has room for two crossings; a third
		/// throws IndexOutOfRangeException. intersects is only ever set to true, so the caller must
		/// initialise it.
		/// </summary>
		public static PointF[][] getVerticalSlice(float unitHeight, float unitVerticalOffset, PointF[][] P, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, ref bool intersects, string category)
		{
			float hypotenuse = sliceLine.magnitude();
			// theta is the slice's tilt in the X/Z plane from the arcsine of its Z rise over its
			// length.
			float theta = (float)Math.Asin((sliceLine.startPoint.Z - sliceLine.endPoint.Z) / hypotenuse);
			float orientaion = sliceLine.orientation;
			var center = new Vec3((sliceLine.startPoint.X + sliceLine.endPoint.X) / 2.0f, 0.0f, (sliceLine.startPoint.Z + sliceLine.endPoint.Z) / 2.0f);

			var PSlice = new PointF[4][];
			int k = 0;
			bool h = false;
			var objDim = new ObjectDimensions();
			objDim.category = category;

				for (int i = 0; i <= P.Length - 1; i++)
				{
					var p1 = new Vec3(P[i][0].X, 0.0f, P[i][0].Y);
					var p2 = default(Vec3);
					if (i + 1 < P.Length)
					{
						p2 = new Vec3(P[i + 1][0].X, 0.0f, P[i + 1][0].Y);
					}
					else
					{
						p2 = new Vec3(P[0][0].X, 0.0f, P[0][0].Y);
					}
					var line = new Line(ref p1, ref p2);

					//Calculate straight line x and y to intersect with the vertical line x value
					//These values would be calculated relative to the origin (0,0) of the room

					var intersectpoint = new Vec3(0.0f, 0.0f, 0.0f);
					// A local copy is needed because lineIntersect takes the line by ref.
					Line slice = sliceLine;

					if (line.lineIntersect(ref slice, ref intersectpoint))
					{
						intersects = true;

						var rotatedCenter = new Vec3(center);
						rotatedCenter.rotateY(theta, null);

						// Taking the crossing relative to the slice midpoint and rotating by theta
						// makes X measure distance along the slice from its middle.
						intersectpoint = intersectpoint - center;
						intersectpoint.rotateY(theta, null);
						// When orientation lies strictly between 0.5π and 1.5π, the X result is
						// mirrored.
						if ((double)orientaion > (0.5 * Math.PI) && (double)orientaion < (1.5 * Math.PI))
						{
							intersectpoint.X = -intersectpoint.X;
						}

						Dimension horDimUp = new Dimension();
						horDimUp.horizontalDimension = intersectpoint.X;
						horDimUp.verticalDimension = (unitHeight + unitVerticalOffset);
						objDim.addDimension(horDimUp);

						Dimension horDimDown = new Dimension();
						horDimDown.horizontalDimension = intersectpoint.X;
						horDimDown.verticalDimension = unitVerticalOffset;
						objDim.addDimension(horDimDown);

						// h alternates the point order so that two crossings trace a closed
						// rectangle. Example: crossings at −1 then 2 with offset 0 and height 3
						// give (−1,0),(−1,3),(2,3),(2,0).
						if (h)
						{
							PSlice[k] = new PointF[1];
							PSlice[k][0].X = intersectpoint.X;
							PSlice[k][0].Y = unitHeight + unitVerticalOffset;
							k++;

							PSlice[k] = new PointF[1];
							PSlice[k][0].X = intersectpoint.X;
							PSlice[k][0].Y = unitVerticalOffset;
							k++;

							h = false;
						}
						else
						{
							PSlice[k] = new PointF[1];
							PSlice[k][0].X = intersectpoint.X;
							PSlice[k][0].Y = unitVerticalOffset;
							k++;
							PSlice[k] = new PointF[1];
							PSlice[k][0].X = intersectpoint.X;
							PSlice[k][0].Y = unitHeight + unitVerticalOffset;
							k++;


							h = true;
						}
					}

				}
			// objDim is added even when no edge was crossed.
			drawingDimensions.addObjectDimension(objDim);
			return PSlice;
		}

		/// <summary>
		/// Draws the section that getVerticalSlice returns, as far as it was filled.
		/// </summary>
		public static void DrawVerticalSlice(Graphics g, PointF[][] slice)
		{
			// Collects the first point of each filled slot; null slots come from a slice with
			// fewer than two crossings.
			System.Collections.Generic.List<PointF> points = new System.Collections.Generic.List<PointF>();
			foreach (PointF[] p in slice)
			{
				if (p != null)
					points.Add(p[0]);
			}
			// At least three points are needed for a polygon, so a slice with a single crossing
			// draws nothing.
			if (points.Count > 2)
			{
				g.DrawPolygon(modMain.Draw2D.BlackPen, points.ToArray());
			}
		}
	}
}
