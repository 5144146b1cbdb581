/*
 * Declares four abstract members for subclasses to supply: a selected flag, a bounding box, a
 * point hit test and drawing along a slice line.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA
{
	public abstract class CWallItem
	{

		public abstract bool Selected
		{
			get;
			set;
		}

		public abstract RectangleF BoundingBox();

		public abstract bool OnMe(float X, float Y);

		public abstract void DrawSlice(Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, string category);
	}
}
