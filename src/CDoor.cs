/*
 * Models a door in a wall as a plan rectangle plus a swing line, and turns it into 2D drawing, hit
 * testing, snap points and 3D scene faces. Init fills the four corners in point and the two
 * swing-line ends in hPoint from the wall points, angle, depth and DoorSide, and every other
 * method reads those arrays, so Init must run first. doorType 3 takes its own path in both Draw
 * and Create3D, and types 1 and 2 add glazed panels to the 3D door.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace LORDETRA;

public class CDoor : CWallItem
{
	/// <summary>
	/// Corners in plan: 0 and 1 lie on the wall line, and 2 and 3 are offset from 1 and 0 by Init's
	/// Width.
	/// </summary>
	internal PointF[] point;

	/// <summary>
	/// Ends of the swing line; DoorSide decides which end is the hinge corner and which is the free
	/// end.
	/// </summary>
	internal PointF[] hPoint;

	internal int DoorSide;

	private bool mSelected;

	internal float Height;

	internal short doorType;

	private const float HANDLE_POS = 0.08f;

	private const int IMAGE_HEIGHT = 256;

	private const double DEG_TO_RAD = 0.017453292519943278;

	public CDoor()
	{
		point = new PointF[4];
		hPoint = new PointF[2];
	}

	public void GetSnapPoints()
	{
		for (int i = 0; i <= 3; i = checked(i + 1))
		{
			CSnap snap = modMain.SnapMan;
			bool first = false;
			bool second = false;
			snap.AddPoint(point[i].X, point[i].Y, ref first, ref second);
		}
	}

	/// <summary>
	/// Adds one vertical quad from point[0] to point[1], from floor to Height, with plan Y used as
	/// scene Z; point[2] and point[3] play no part in the 3D door.
	/// </summary>
	public void Create3D()
	{
		CPolygon face = new CPolygon();
		face.AddPoint(point[0].X, Height, point[0].Y);
		face.AddPoint(point[0].X, 0f, point[0].Y);
		face.AddPoint(point[1].X, 0f, point[1].Y);
		face.AddPoint(point[1].X, Height, point[1].Y);
		if (doorType != 3)
		{
			face.SetFinish(colType.colDOOR, true, false);
			if (face.Reflects)
			{
				face.Reflects = false;
				face.Graphic = "\\door-gloss";
			}
			else
			{
				face.Graphic = "\\door";
			}
		}
		else
		{
			face.SetFinish(colType.colWHITE, true, false);
			face.Graphic = "\\door-patio";
		}
		face.Flags = 1057;
		face.Shine = 1;
		face.FaceType = CPolygon.FaceTypeEnum.ftWINDOOR;
		modMain.Scene.AddFace(face, true);

		// Glazing insets are measured on a 256-unit image scale, e.g. a width of 800 gives
		// 800*32/256 = 100 in from point[0] and 800*27/256 = 84.375 in from point[1], along the
		// angle between the two points.
		double width = modFunctions.Distance(point[0], point[1]);
		double angle = modFunctions.FindAngle(point[1].X, point[1].Y, point[0].X, point[0].Y);
		float leftX = (float)(point[0].X + Math.Cos(angle) * width * 32.0 / IMAGE_HEIGHT);
		float leftZ = (float)(point[0].Y + Math.Sin(angle) * width * 32.0 / IMAGE_HEIGHT);
		float rightX = (float)(point[1].X - Math.Cos(angle) * width * 27.0 / IMAGE_HEIGHT);
		float rightZ = (float)(point[1].Y - Math.Sin(angle) * width * 27.0 / IMAGE_HEIGHT);

		// Types 1 and 2 get the upper panel, from 144/256 to 233/256 of Height; for Height 2048
		// that is 1152 to 1864.
		if (doorType == 1 | doorType == 2)
		{
			CPolygon glazing = new CPolygon();
			glazing.AddPoint(leftX, Height * 233f / IMAGE_HEIGHT, leftZ);
			glazing.AddPoint(leftX, Height * 144f / IMAGE_HEIGHT, leftZ);
			glazing.AddPoint(rightX, Height * 144f / IMAGE_HEIGHT, rightZ);
			glazing.AddPoint(rightX, Height * 233f / IMAGE_HEIGHT, rightZ);
			glazing.SetFinish(colType.colWHITE, true, false);
			glazing.Graphic = "\\glazing_top";
			glazing.Flags = 33;
			glazing.FaceType = CPolygon.FaceTypeEnum.ftLIGHT;
			modMain.Scene.AddFace(glazing, true);
		}
		// Only type 1 also gets the lower panel, from 36/256 to 125/256 of Height.
		if (doorType == 1)
		{
			CPolygon glazing = new CPolygon();
			glazing.AddPoint(leftX, Height * 125f / IMAGE_HEIGHT, leftZ);
			glazing.AddPoint(leftX, Height * 36f / IMAGE_HEIGHT, leftZ);
			glazing.AddPoint(rightX, Height * 36f / IMAGE_HEIGHT, rightZ);
			glazing.AddPoint(rightX, Height * 125f / IMAGE_HEIGHT, rightZ);
			glazing.SetFinish(colType.colWHITE, true, false);
			glazing.Graphic = "\\glazing_bottom";
			glazing.Flags = 33;
			glazing.FaceType = CPolygon.FaceTypeEnum.ftLIGHT;
			modMain.Scene.AddFace(glazing, true);
		}
	}

	public override void DrawSlice(Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, string category)
	{
	}

	/// <summary>
	/// Angles are in degrees, and the depth vector points at nAngle - 90; e.g. nAngle 0 and Width
	/// 50 give dx 0 and dy -50, so point[2] and point[3] lie 50 below point[1] and point[0] in Y.
	/// </summary>
	public void Init(double p0x, double p0y, double p1x, double p1y, double nAngle, double Width, double dLength, int Doors, float H, short doorType)
	{
		Height = H;
		DoorSide = Doors;
		this.doorType = doorType;
		point[0].X = (float)p0x;
		point[0].Y = (float)p0y;
		point[1].X = (float)p1x;
		point[1].Y = (float)p1y;
		double dx = Math.Cos((nAngle - 90.0) * DEG_TO_RAD) * Width;
		double dy = Math.Sin((nAngle - 90.0) * DEG_TO_RAD) * Width;
		point[2].X = point[1].X + (float)dx;
		point[2].Y = point[1].Y + (float)dy;
		point[3].X = point[0].X + (float)dx;
		point[3].Y = point[0].Y + (float)dy;
		// DoorSide picks the hinge corner (0: point[1], 1: point[0], 2: point[2], 3: point[3]),
		// and the leaf runs dLength from it at 22.5 degrees off the wall direction; any other
		// value leaves hPoint as it was.
		switch (DoorSide)
		{
		case 0:
			dx = Math.Cos((nAngle + 157.5) * DEG_TO_RAD) * dLength;
			dy = Math.Sin((nAngle + 157.5) * DEG_TO_RAD) * dLength;
			hPoint[0].X = point[1].X;
			hPoint[0].Y = point[1].Y;
			hPoint[1].X = point[1].X + (float)dx;
			hPoint[1].Y = point[1].Y + (float)dy;
			break;
		case 1:
			dx = Math.Cos((nAngle + 22.5) * DEG_TO_RAD) * dLength;
			dy = Math.Sin((nAngle + 22.5) * DEG_TO_RAD) * dLength;
			hPoint[0].X = point[0].X + (float)dx;
			hPoint[0].Y = point[0].Y + (float)dy;
			hPoint[1].X = point[0].X;
			hPoint[1].Y = point[0].Y;
			break;
		case 2:
			dx = Math.Cos((nAngle - 157.5) * DEG_TO_RAD) * dLength;
			dy = Math.Sin((nAngle - 157.5) * DEG_TO_RAD) * dLength;
			hPoint[0].X = point[2].X + (float)dx;
			hPoint[0].Y = point[2].Y + (float)dy;
			hPoint[1].X = point[2].X;
			hPoint[1].Y = point[2].Y;
			break;
		case 3:
			dx = Math.Cos((nAngle - 22.5) * DEG_TO_RAD) * dLength;
			dy = Math.Sin((nAngle - 22.5) * DEG_TO_RAD) * dLength;
			hPoint[0].X = point[3].X;
			hPoint[0].Y = point[3].Y;
			hPoint[1].X = point[3].X + (float)dx;
			hPoint[1].Y = point[3].Y + (float)dy;
			break;
		}
	}

	/// <summary>
	/// Types other than 3 draw the rectangle, the leaf, and a line from the corner beside the hinge
	/// on the same edge to the leaf's free end; type 3 draws a six-point outline through corners
	/// and edge midpoints, plus both end edges.
	/// </summary>
	public void Draw(Graphics g, [Optional] [DefaultParameterValue(0)] ref int Color)
	{
		Pen pen = mSelected ? modMain.Draw2D.BluePen : modMain.Draw2D.BlackPen;
		if (doorType != 3)
		{
			modFunctions.VBPolygon(g, point, mSelected, true);
			g.DrawLine(pen, hPoint[0].X, hPoint[0].Y, hPoint[1].X, hPoint[1].Y);
			switch (DoorSide)
			{
			case 0:
				g.DrawLine(pen, point[0].X, point[0].Y, hPoint[1].X, hPoint[1].Y);
				break;
			case 1:
				g.DrawLine(pen, point[1].X, point[1].Y, hPoint[0].X, hPoint[0].Y);
				break;
			case 2:
				g.DrawLine(pen, point[3].X, point[3].Y, hPoint[0].X, hPoint[0].Y);
				break;
			case 3:
				g.DrawLine(pen, point[2].X, point[2].Y, hPoint[1].X, hPoint[1].Y);
				break;
			}
			return;
		}
		PointF[] outline = new PointF[6];
		outline[0] = point[1];
		// Each of these points is an edge midpoint; a + (b - a) / 2 and (a + b) / 2 give the same
		// value.
		outline[1].X = point[1].X + (point[0].X - point[1].X) / 2f;
		outline[1].Y = (point[1].Y + point[0].Y) / 2f;
		outline[2].X = point[2].X + (point[3].X - point[2].X) / 2f;
		outline[2].Y = (point[2].Y + point[3].Y) / 2f;
		outline[3] = point[3];
		outline[4].X = (point[0].X + point[3].X) / 2f;
		outline[4].Y = point[0].Y + (point[3].Y - point[0].Y) / 2f;
		outline[5].X = (point[1].X + point[2].X) / 2f;
		outline[5].Y = point[1].Y + (point[2].Y - point[1].Y) / 2f;
		modFunctions.VBPolygon(g, outline, mSelected, true);
		g.DrawLine(pen, point[1].X, point[1].Y, point[2].X, point[2].Y);
		g.DrawLine(pen, point[0].X, point[0].Y, point[3].X, point[3].Y);
	}

	public override bool Selected
	{
		get
		{
			return mSelected;
		}
		set
		{
			mSelected = value;
		}
	}

	public override bool OnMe(float X, float Y)
	{
		return modFunctions.PtInPolygon(X, Y, point);
	}

	public override RectangleF BoundingBox()
	{
		PointF[] corners = new PointF[5];
		for (int i = 0; i <= 3; i = checked(i + 1))
		{
			corners[i] = point[i];
		}
		// Adds the leaf's free end so that the box covers the swing; for a DoorSide outside 0 to
		// 3, corners[4] stays at (0, 0).
		switch (DoorSide)
		{
		case 0:
		case 3:
			corners[4] = hPoint[1];
			break;
		case 1:
		case 2:
			corners[4] = hPoint[0];
			break;
		}
		return modFunctions.BoundingRectangle(corners);
	}

	/// <summary>
	/// W is the straight length from point[0] to point[1], the width along the wall, not the depth
	/// given to Init as Width.
	/// </summary>
	public void GetValues(ref float p0x, ref float p0y, ref double W, ref float H, ref int DSide, ref short doorType)
	{
		H = Height;
		p0x = point[0].X;
		p0y = point[0].Y;
		float p1x = point[1].X;
		float p1y = point[1].Y;
		W = Math.Sqrt((p1x - p0x) * (p1x - p0x) + (p1y - p0y) * (p1y - p0y));
		DSide = DoorSide;
		doorType = this.doorType;
	}
}
