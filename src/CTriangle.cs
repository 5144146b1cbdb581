/*
 * Keeps three Point3D values set by Add3Points; GetPoints returns them in a new array, so
 * replacing its entries leaves Points unchanged.
 */
using LORDETRA;

namespace LORDETRA
{
	class CTriangle
	{
		Point3D[] Points;
		public CTriangle()
		{
			Points = new Point3D[3];
		}

		internal Point3D[] GetPoints()
		{
			Point3D[] tempPoint = new Point3D[3];
			int P = 0;
			do {
				tempPoint[P] = Points[P];
				P++;
			} while (P <= 2);
			
			return tempPoint;
			
		}

		internal void Add3Points(ref Point3D P1, ref Point3D P2, ref Point3D P3)
		{
			Points[0] = P1;
			Points[1] = P2;
			Points[2] = P3;
		}
	}
}
