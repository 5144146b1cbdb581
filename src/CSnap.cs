/*
 * Keeps lists of candidate points and moves a cursor position or a shape onto the nearest of them,
 * or onto the drawing grid when no point is close enough. AddPoint files each point in the general
 * list and optionally in the priority and wall lists, and Clear empties all three. The searches
 * pick candidates with a square box test around each point; the nearest-point variants also
 * compare the GetLen or Distance value with a limit. Grid snapping reads the grid held by
 * modMain.Draw2D, and SetTolerance ties the tolerance to that view's pixel size.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using VB = Microsoft.VisualBasic;

namespace LORDETRA;

internal class CSnap
{

	public bool SnapGrid;

	/// <summary>
	/// Sized exactly numPts, and null until the first AddPoint after construction or Clear.
	/// </summary>
	PointF[] SnapPoints;

	int numPts;

	/// <summary>
	/// Snap radius in drawing units. It starts at 70 and is recomputed by SetTolerance.
	/// </summary>
	int mTolerance;

	/// <summary>
	/// Searched first by Snap1, with a box wider than the tolerance.
	/// </summary>
	PointF[] PriorityPoints;

	int numPriorityPts;

	/// <summary>
	/// Searched only by SnapWall.
	/// </summary>
	PointF[] WallPoints;

	int numWallPts;

	public CSnap()
	{
		SnapGrid = true;
		mTolerance = 70;
	}

	/// <summary>
	/// Each call grows the arrays by one element with Utils.CopyArray, which keeps the earlier
	/// entries, so adding n points copies on the order of n² elements in total. A priority or wall
	/// point also lands in SnapPoints, so the general searches see it too. The flags are ref
	/// parameters, so callers must pass variables.
	/// </summary>
	public void AddPoint(float X, float Y, [Optional, DefaultParameterValue(false)] ref bool fPriority, [Optional, DefaultParameterValue(false)] ref bool fWall)
	{
		if (fPriority)
		{
			PriorityPoints = (PointF[])Utils.CopyArray(PriorityPoints, new PointF[checked(numPriorityPts + 1)]);
			PriorityPoints[numPriorityPts].X = X;
			PriorityPoints[numPriorityPts].Y = Y;
			numPriorityPts = checked(numPriorityPts + 1);
		}
		if (fWall)
		{
			WallPoints = (PointF[])Utils.CopyArray(WallPoints, new PointF[checked(numWallPts + 1)]);
			WallPoints[numWallPts].X = X;
			WallPoints[numWallPts].Y = Y;
			numWallPts = checked(numWallPts + 1);
		}
		SnapPoints = (PointF[])Utils.CopyArray(SnapPoints, new PointF[checked(numPts + 1)]);
		SnapPoints[numPts].X = X;
		SnapPoints[numPts].Y = Y;
		numPts = checked(numPts + 1);
	}

	/// <summary>
	/// Resets the general, priority and wall point lists.
	/// </summary>
	public void Clear()
	{
		numPts = 0;
		SnapPoints = null;
		numPriorityPts = 0;
		PriorityPoints = null;
		numWallPts = 0;
		WallPoints = null;
	}

	public void SetTolerance()
	{
		// Gives seven pixels' worth of drawing units: a pixel size of 10 gives 70, the
		// constructor's value.
		mTolerance = checked((int)Math.Round((double)(7f * modMain.Draw2D.PixelSize())));
	}

	/// <summary>
	/// Returns the closest general point by GetLen among the points inside the tolerance box. The
	/// box only prefilters; the final minLen &lt; mTolerance check still rejects box hits that are
	/// too far by GetLen. X and Y change only when this returns true.
	/// </summary>
	public bool Snap(ref float X, ref float Y)
	{
		var minLen = 999999999.0;
		float bestX = default, bestY = default;
		int index = 0;
		var loopTo = checked(numPts - 1);
		for (int i = index; i <= loopTo; ++i)
		{
			if (X > SnapPoints[i].X - (float)mTolerance && X < SnapPoints[i].X + (float)mTolerance && Y > SnapPoints[i].Y - (float)mTolerance && Y < SnapPoints[i].Y + (float)mTolerance)
			{
				var len = modFunctions.GetLen(X, Y, SnapPoints[i].X, SnapPoints[i].Y);
				if (len < minLen)
				{
					minLen = len;
					bestX = SnapPoints[i].X;
					bestY = SnapPoints[i].Y;
				}
			}
		}
		bool flag = default;
		if (minLen < (double)mTolerance)
		{
			flag = true;
			X = bestX;
			Y = bestY;
		}
		return flag;
	}

	public bool Snap1(ref float X, ref float Y)
	{
		// A priority hit ends the search at once, so a priority point wins even over a closer
		// general point.
		var flag = SnapPriority(ref X, ref Y);
		if (flag)
		{
		}
		else
		{
			var minLen = 999999999.0;
			float bestX = default, bestY = default;
			int index = 0;
			var loopTo = checked(numPts - 1);
			int i;
			for (i = index; i <= loopTo; ++i)
			{
				if (X > SnapPoints[i].X - (float)mTolerance && X < SnapPoints[i].X + (float)mTolerance && Y > SnapPoints[i].Y - (float)mTolerance && Y < SnapPoints[i].Y + (float)mTolerance)
				{
					var len = modFunctions.GetLen(X, Y, SnapPoints[i].X, SnapPoints[i].Y);
					if (len < minLen)
					{
						minLen = len;
						bestX = SnapPoints[i].X;
						bestY = SnapPoints[i].Y;
					}
				}
			}
			if (minLen < (double)mTolerance)
			{
				flag = true;
				X = bestX;
				Y = bestY;
			}
			else if (SnapGrid)
			{
				// Reached only when no general point lies within tolerance. Grid snapping always
				// counts as a hit, so with SnapGrid on this method always returns true.
				SnapToGrid(ref X, ref Y);
				flag = true;
			}
		}
		return flag;
	}

	public bool Snap1Test(ref float X, ref float Y)
	{
		float maxDist = default;
		int rangeX;
		int rangeY;
		// With the grid on, the search box widens to one grid spacing each way and the accept
		// radius to the cell diagonal; spacings of 100 give about 141.4.
		if (SnapGrid)
		{
			rangeX = modMain.Draw2D.Grid.SpacingX;
			rangeY = modMain.Draw2D.Grid.SpacingY;
			maxDist = (float)Math.Sqrt(Math.Pow((double)rangeX, 2.0) + Math.Pow((double)rangeY, 2.0));
		}
		else
		{
			rangeX = mTolerance;
			rangeY = mTolerance;
			maxDist = mTolerance;
		}
		var minLen = 999999999.0;
		float bestX = default, bestY = default;
		int index = 0;
		var loopTo = checked(numPts - 1);
		int i;
		for (i = index; i <= loopTo; ++i)
		{
			if (X > SnapPoints[i].X - (float)rangeX && X < SnapPoints[i].X + (float)rangeX && Y > SnapPoints[i].Y - (float)rangeY && Y < SnapPoints[i].Y + (float)rangeY)
			{
				var len = modFunctions.GetLen(X, Y, SnapPoints[i].X, SnapPoints[i].Y);
				if (len < minLen)
				{
					minLen = len;
					bestX = SnapPoints[i].X;
					bestY = SnapPoints[i].Y;
				}
			}
		}
		bool flag = default;
		if (minLen < (double)maxDist)
		{
			flag = true;
			X = bestX;
			Y = bestY;
		}
		else if (SnapGrid)
		{
			// The grid position is kept only if it is closer than the best point found. When no
			// point was in the box, minLen is still 999999999, so the grid wins.
			var snapX = X;
			var snapY = Y;
			SnapToGrid(ref snapX, ref snapY);
			var distance = modFunctions.GetLen(X, Y, snapX, snapY);
			if (distance < minLen)
			{
				X = snapX;
				Y = snapY;
			}
			else
			{
				X = bestX;
				Y = bestY;
			}
			flag = true;
		}
		return flag;
	}

	/// <summary>
	/// Takes the first point, in insertion order, whose box contains X, Y, without comparing
	/// distances, and otherwise falls back to the grid.
	/// </summary>
	public bool SnapFirst(ref float X, ref float Y)
	{
		bool flag = default;
		int index = 0;
		var loopTo = checked(numPts - 1);
		int i;
		for (i = index; i <= loopTo; ++i)
		{
			if (X > SnapPoints[i].X - (float)mTolerance && X < SnapPoints[i].X + (float)mTolerance && Y > SnapPoints[i].Y - (float)mTolerance && Y < SnapPoints[i].Y + (float)mTolerance)
			{
				X = SnapPoints[i].X;
				Y = SnapPoints[i].Y;
				flag = true;
				break;
			}
		}
		if (!flag && SnapGrid)
		{
			SnapToGrid(ref X, ref Y);
			flag = true;
		}
		return flag;
	}

	/// <summary>
	/// Rounds each coordinate to the nearest grid line, halves upward, using Conversion.Int, which
	/// floors. With origin 250 and spacing 100, X = 337 gives 250 + Int(1.37) * 100 = 350, and X =
	/// 180 gives 250 + Int(-0.2) * 100 = 150. The return value is always false.
	/// </summary>
	bool SnapToGrid(ref float X, ref float Y)
	{
		var grid = modMain.Draw2D.Grid;
		X = grid.OriginX + Conversion.Int((X - grid.OriginX) / grid.SpacingX + 0.5f) * grid.SpacingX;
		Y = grid.OriginY + Conversion.Int((Y - grid.OriginY) / grid.SpacingY + 0.5f) * grid.SpacingY;
		grid = null;

		return false;
	}

	/// <summary>
	/// Finds the smallest offset that would move any one point of P onto a snap point or, with
	/// SnapGrid on, onto its grid position, and returns that offset in dx, dy. dx and dy keep the
	/// caller's values when no candidate beats the starting 1E+09. The result is true only if the
	/// best distance is under mTolerance, although the offset may have been set anyway.
	/// </summary>
	internal bool SnapNearest(PointF[] P, ref float dx, ref float dy)
	{
		float minDist = 1E+09f;
		var loopTo = checked((int)Math.Round((double)Information.UBound(P)));
		int index;
		for (index = 0; index <= loopTo; ++index)
		{
			var x = P[index].X;
			var y = P[index].Y;
			var loopTo1 = checked(numPts - 1);
			for (var j = 0; j <= loopTo1; ++j)
			{
				var k = j;
				if (x > SnapPoints[k].X - (float)mTolerance && x < SnapPoints[k].X + (float)mTolerance && y > SnapPoints[k].Y - (float)mTolerance && y < SnapPoints[k].Y + (float)mTolerance)
				{
					var distance = modFunctions.Distance(P[index], SnapPoints[j]);
					if (distance < minDist)
					{
						minDist = distance;
						dx = SnapPoints[k].X - x;
						dy = SnapPoints[k].Y - y;
					}
				}
			}
			// Each point's grid position is compared against the best so far, including the
			// candidates found for earlier points of P.
			if (!SnapGrid)
			{
				continue;
			}
			var snapX = x;
			var snapY = y;
			SnapToGrid(ref snapX, ref snapY);
			PointF pointF = default;
			pointF.X = snapX;
			pointF.Y = snapY;
			var distance1 = modFunctions.Distance(P[index], pointF);
			if (!(distance1 < minDist))
			{
				continue;
			}
			minDist = distance1;
			dx = snapX - x;
			dy = snapY - y;
		}
		bool flag = default;
		if (minDist < (double)mTolerance)
		{
			flag = true;
		}
		return flag;
	}

	/// <summary>
	/// Works like SnapNearest but also returns the target in xSnap, ySnap. A candidate must beat
	/// the current best by more than 0.001, so on near ties the earlier one stays. All snap points
	/// are scanned for every point of P before any grid position, so a grid target replaces a snap
	/// point only if it is closer by that margin.
	/// </summary>
	internal bool SnapNearestPoint(PointF[] P, ref float dx, ref float dy, ref float xSnap, ref float ySnap)
	{
		float minDist = 1E+09f;
		var loopTo = checked((int)Math.Round((double)Information.UBound(P)));
		int index;
		for (index = 0; index <= loopTo; ++index)
		{
			var x = P[index].X;
			var y = P[index].Y;
			var loopTo1 = checked(numPts - 1);
			for (var j = 0; j <= loopTo1; ++j)
			{
				var k = j;
				if (x > SnapPoints[k].X - (float)mTolerance && x < SnapPoints[k].X + (float)mTolerance && y > SnapPoints[k].Y - (float)mTolerance && y < SnapPoints[k].Y + (float)mTolerance)
				{
					var distance = modFunctions.Distance(P[index], SnapPoints[j]);
					if (!(distance < (double)minDist - 0.001))
					{
						continue;
					}
					minDist = distance;
					dx = SnapPoints[k].X - x;
					dy = SnapPoints[k].Y - y;
					xSnap = SnapPoints[k].X;
					ySnap = SnapPoints[k].Y;
				}
			}
		}
		if (SnapGrid)
		{
			var loopTo2 = checked((int)Math.Round((double)Information.UBound(P)));
			for (index = 0; index <= loopTo2; ++index)
			{
				var x = P[index].X;
				var y = P[index].Y;
				var snapX = x;
				var snapY = y;
				SnapToGrid(ref snapX, ref snapY);
				PointF pointF = default;
				pointF.X = snapX;
				pointF.Y = snapY;
				var distance = modFunctions.Distance(P[index], pointF);
				if (!(distance < (double)minDist - 0.001))
				{
					continue;
				}
				minDist = distance;
				dx = snapX - x;
				dy = snapY - y;
				xSnap = snapX;
				ySnap = snapY;
			}
		}
		bool flag = default;
		if (minDist < (double)mTolerance)
		{
			flag = true;
		}
		return flag;
	}

	public int Tolerance => mTolerance;

	bool SnapPriority(ref float X, ref float Y)
	{
		// Uses a square box of 1.5 times the tolerance, e.g. 105 for the default 70. The first
		// priority point in insertion order that contains X, Y is taken, not the nearest.
		var range = mTolerance * 1.5f;
		int index = 0;
		var loopTo = checked(numPriorityPts - 1);
		bool flag = default;
		for (int i = index; i <= loopTo; ++i)
		{
			if (X > PriorityPoints[i].X - range && X < PriorityPoints[i].X + range && Y > PriorityPoints[i].Y - range && Y < PriorityPoints[i].Y + range)
			{
				X = PriorityPoints[i].X;
				Y = PriorityPoints[i].Y;
				flag = true;
				break;
			}
		}
		return flag;
	}

	/// <summary>
	/// Reports the offset to the first wall point whose tolerance box contains X, Y. Unlike the
	/// other searches it leaves X and Y alone and only sets dx and dy.
	/// </summary>
	internal bool SnapWall(float X, float Y, ref float dx, ref float dy)
	{
		int start = 0;
		var loopTo = checked(numWallPts - 1);
		for (int i = start; i <= loopTo; ++i)
		{
			var k = i;
			if (!(X > WallPoints[k].X - (float)mTolerance) || !(X < WallPoints[k].X + (float)mTolerance) || !(Y > WallPoints[k].Y - (float)mTolerance) || !(Y < WallPoints[k].Y + (float)mTolerance))
			{
				continue;
			}
			dx = WallPoints[k].X - X;
			dy = WallPoints[k].Y - Y;
			return true;
		}
		return false;
	}
}
