/*
 * Holds one strip of tiling along a wall. Init stores the segment, the height above the floor and
 * the strip height, and derives a plan quad; Draw outlines that quad and Create3D adds a vertical
 * tile face rising from distFromFl, with plan Y as depth.
 */
using System;
using System.Drawing;
using Microsoft.VisualBasic;


namespace LORDETRA
{
	public class CTiling
	{
		internal double myWidth;
		internal float myheight;
		internal float distFromFl;
		internal PointF[] point;

		public CTiling()
		{

			point = new PointF[4];
		}


		public void Draw(Graphics g)
		{
			modFunctions.VBPolygon(g, point, false, true);
		}

		public void Create3D()
		{
			CPolygon tmpCPolygon = new CPolygon();
			tmpCPolygon.AddPoint(point[0].X, distFromFl, point[0].Y);
			tmpCPolygon.AddPoint(point[1].X, distFromFl, point[1].Y);
			tmpCPolygon.AddPoint(point[1].X, myheight + distFromFl, point[1].Y);
			tmpCPolygon.AddPoint(point[0].X, myheight + distFromFl, point[0].Y);
			tmpCPolygon.SetFinish(colType.colTILE, true, false);
			tmpCPolygon.Flags = CPolygon.Flag.Wall |CPolygon.Flag.Tile ;
			tmpCPolygon.FaceType = CPolygon.FaceTypeEnum.ftTILES;
			modMain.Scene.AddFace(tmpCPolygon, true);
		}


		public void Init(ref double p0x, ref double p0y, ref double p1x, ref double p1y, ref double nAngle, ref double Width, ref float dFromFloor, ref float H)
		{
			myWidth = Width;
			myheight = H;
			distFromFl = dFromFloor;
			point[0].X = (float)p0x;
			point[0].Y = (float)p0y;
			point[1].X = (float)p1x;
			point[1].Y = (float)p1y;

			// The offset runs at nAngle minus 90 degrees: nAngle 90 with Width 10 gives dx 10, dy
			// 0.
			double dx = Math.Cos((nAngle - 90) * Math.PI / 180) * Width;
			double dy = Math.Sin((nAngle - 90) * Math.PI / 180) * Width;
			point[2].X = point[1].X + (float)dx;
			point[2].Y = point[1].Y + (float)dy;
			point[3].X = point[0].X + (float)dx;
			point[3].Y = point[0].Y + (float)dy;
		}

	}
}
