/*
 * Turns outline points into scene faces. BuildFacia hands a named face definition to CFaceDef,
 * BuildFrame builds a frame of 40-unit members inside an opening, and AddObject turns a bottom and
 * a top outline into a closed prism of polygons added to modMain.Scene. BuildFrame passes each
 * member to AddObject in turn, reusing its two scratch arrays from one member to the next.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA;

[OptionText]
internal class CFaceBuilder
{
	internal bool BuildFacia(Point3D[] bv, Point3D[] tv, string FaceName, short DoorStyleIndex, List<TFinish> Finish, bool fHand, [Optional] [DefaultParameterValue(false)] bool ShowReflections, [Optional] [DefaultParameterValue(1f)] float fasciaOffset, [Optional] [DefaultParameterValue(false)] bool toggleable, [Optional] [DefaultParameterValue(-1)] int top, [Optional] [DefaultParameterValue(-1)] int bot, [Optional] [DefaultParameterValue(null)] ref CUnit unit, bool slidingdoor = false)
	{
		bool built = false;
		// A trailing * is stripped from the face name and flips handedness, e.g. "Panel*" with
		// fHand false builds "Panel" with fHand true.
		if (Operators.CompareString(Strings.Right(FaceName, 1), "*", TextCompare: true) == 0)
		{
			FaceName = Strings.Left(FaceName, checked(Strings.Len(FaceName) - 1));
			fHand = !fHand;
		}
		CFaceDef faceDef = new CFaceDef(FaceName, DoorStyleIndex, Finish);
		if (faceDef.BuildFace(bv, tv, fHand, top, bot, ShowReflections, fasciaOffset, toggleable, ref unit, slidingdoor))
		{
			built = true;
		}
		return built;
	}

	/// <summary>
	/// Flattens both outlines to fixed heights; tv must have at least as many points as bv.
	/// </summary>
	private void SetSlice(ref Point3D[] bv, ref Point3D[] tv, int bot, int top)
	{
		int last = Information.UBound(bv);
		for (int i = 0; i <= last; i = checked(i + 1))
		{
			bv[i].Y = bot;
			tv[i].Y = top;
		}
	}

	internal void BuildFrame(Point3D[] bv, Point3D[] tv, bool fTop, TFinish f)
	{
		// stepX and stepZ form a 40-unit vector from bv[0] towards bv[3], e.g. bv[3] 800 from
		// bv[0] along X gives stepX 40 and stepZ 0; bv[0] and bv[3] must differ in plan, or the
		// division is by zero.
		float length = modFunctions.Distance2D(bv[0], bv[3]);
		float frameWidth = 40f;
		Point3D[] lower = new Point3D[4];
		Point3D[] upper = new Point3D[4];
		float stepX = (bv[3].X - bv[0].X) * frameWidth / length;
		float stepZ = (bv[3].Z - bv[0].Z) * frameWidth / length;

		lower[0] = bv[0];
		lower[1] = bv[1];
		lower[2].X = bv[1].X + stepX;
		lower[2].Z = bv[1].Z + stepZ;
		lower[2].Y = bv[1].Y + frameWidth;
		lower[3].X = bv[0].X + stepX;
		lower[3].Z = bv[0].Z + stepZ;
		lower[3].Y = bv[0].Y + frameWidth;
		upper[0] = tv[0];
		upper[1] = tv[1];
		upper[2] = lower[2];
		upper[3] = lower[3];
		// With fTop set, each vertical stops 40 below tv[0].Y to leave room for the top rail;
		// without it the vertical runs to the top and no top rail is built.
		if (fTop)
		{
			upper[2].Y = tv[0].Y - frameWidth;
			upper[3].Y = tv[0].Y - frameWidth;
		}
		else
		{
			upper[2].Y = tv[0].Y;
			upper[3].Y = tv[0].Y;
		}
		AddObject(lower, upper, f, "\\FrameV");

		lower[0].X = bv[3].X - stepX;
		lower[0].Z = bv[3].Z - stepZ;
		lower[0].Y = bv[0].Y + frameWidth;
		lower[1].X = bv[2].X - stepX;
		lower[1].Z = bv[2].Z - stepZ;
		lower[1].Y = bv[0].Y + frameWidth;
		lower[2] = bv[2];
		lower[3] = bv[3];
		upper[0] = lower[0];
		upper[2] = tv[2];
		upper[1] = lower[1];
		upper[3] = tv[3];
		if (fTop)
		{
			upper[0].Y = tv[0].Y - frameWidth;
			upper[1].Y = tv[0].Y - frameWidth;
		}
		else
		{
			upper[0].Y = tv[0].Y;
			upper[1].Y = tv[0].Y;
		}
		AddObject(lower, upper, f, "\\FrameV");

		// Bottom rail: the full outline at bv, rising 40 units, with its top corners set 40 in
		// from each end along the length.
		lower[0] = bv[0];
		lower[1] = bv[1];
		lower[2] = bv[2];
		lower[3] = bv[3];
		upper[0].X = tv[0].X + stepX;
		upper[0].Z = tv[0].Z + stepZ;
		upper[1].X = tv[1].X + stepX;
		upper[1].Z = tv[1].Z + stepZ;
		upper[2].X = tv[2].X - stepX;
		upper[2].Z = tv[2].Z - stepZ;
		upper[3].X = tv[3].X - stepX;
		upper[3].Z = tv[3].Z - stepZ;
		upper[0].Y = bv[0].Y + frameWidth;
		upper[1].Y = bv[0].Y + frameWidth;
		upper[2].Y = bv[0].Y + frameWidth;
		upper[3].Y = bv[0].Y + frameWidth;
		AddObject(lower, upper, f, "\\FrameH");

		if (fTop)
		{
			upper[0] = tv[0];
			upper[1] = tv[1];
			upper[2] = tv[2];
			upper[3] = tv[3];
			lower[0].X = bv[0].X + stepX;
			lower[0].Z = bv[0].Z + stepZ;
			lower[1].X = bv[1].X + stepX;
			lower[1].Z = bv[1].Z + stepZ;
			lower[2].X = bv[2].X - stepX;
			lower[2].Z = bv[2].Z - stepZ;
			lower[3].X = bv[3].X - stepX;
			lower[3].Z = bv[3].Z - stepZ;
			lower[0].Y = tv[0].Y - frameWidth;
			lower[1].Y = tv[0].Y - frameWidth;
			lower[2].Y = tv[0].Y - frameWidth;
			lower[3].Y = tv[0].Y - frameWidth;
			AddObject(lower, upper, f, "\\FrameH");
		}
	}

	/// <summary>
	/// bv and tv need the same number of points, as the count is taken from tv; the top cap keeps
	/// tv's order, and the bottom cap is built in reverse with Direction -1 so that the two caps
	/// face opposite ways.
	/// </summary>
	internal static void AddObject(Point3D[] bv, Point3D[] tv, TFinish f, string FrontGraphic)
	{
		int last = Information.UBound(tv);
		CPolygon poly = new CPolygon();
		poly.Direction = 1;
		for (int i = 0; i <= last; i = checked(i + 1))
		{
			poly.AddPointV(tv[i]);
		}
		poly.SetFinish(f, false, false);
		modMain.Scene.AddFace(poly, true);

		poly = new CPolygon();
		for (int i = last; i >= 0; i = checked(i - 1))
		{
			poly.AddPointV(bv[i]);
		}
		poly.SetFinish(f, false, false);
		poly.Direction = -1;
		modMain.Scene.AddFace(poly, true);

		// Side i joins bv[i] and the next point, wrapping from the last point back to 0, up to the
		// matching tv points; only side 1, from bv[1] to bv[2], gets FrontGraphic, its own flags
		// and SetFinish with true.
		for (int i = 0; i <= last; i = checked(i + 1))
		{
			int next = (i == last) ? 0 : checked(i + 1);
			poly = new CPolygon(bv[i], bv[next], tv[next], tv[i]);
			if (i == 1)
			{
				poly.Graphic = FrontGraphic;
				poly.SetFinish(f, true, false);
				poly.Flags = 260;
			}
			else
			{
				poly.SetFinish(f, false, false);
			}
			// Rotated 2 adds bit 64 to each side's flags, on top of any flags already set.
			if (f.Rotated == 2)
			{
				poly.Flags = (short)(poly.Flags | 64);
			}
			modMain.Scene.AddFace(poly, true);
		}
	}
}
