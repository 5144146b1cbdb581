/*
 * Abstract base for drawable, movable items. Subclasses must supply codes, selection, datum, top,
 * 3D creation, plan and slice drawing, rotation, dragging, mirroring, flipping, snapping, bounds,
 * hit tests and cloning. Every other member has a neutral default: false, zero, null, an empty
 * string, an empty rectangle or a no-op, with Visible and Worktop defaulting to true. A subclass
 * therefore overrides only what applies to it. iFlags mirrors unit flag constants from modUnit.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA
{
	public abstract class CItem
	{

		/// <summary>
		/// The unit flag bits that pick the item class for a unit (see modUnit).
		/// </summary>
		public static class iFlags
		{
			public const int HobSink = modUnit.ufHOBSINK;
			public const int Light = modUnit.ufLIGHT;
			public const int Model = modUnit.ufMODEL;
			public const int MobileMarker = modUnit.ufMobileMarker;
		}

        /// <summary>
        /// The default writes no record and returns null; RecNo is not used here.
        /// </summary>
        internal virtual IO.UnitEntry FileWrite(long RecNo)
		{
			return null;
		}

		public virtual bool Visible
		{
			get
			{
				return true;
			}
		}

		public virtual bool BaseUnit
		{
			get
			{
				return false;
			}
		}

		public virtual bool WallUnit
		{
			get
			{
				return false;
			}
		}

		public virtual bool ChimneyHood
		{
			get
			{
				return false;
			}
		}

		public virtual bool Costed
		{
			get
			{
				return false;
			}
		}

		public virtual bool Scheduled
		{
			get
			{
				// True for instances of CHobSink, CLight or CModel, including any class derived
				// from them, unless a subclass overrides it.
				return this is CHobSink || this is CLight || this is CModel;
			}
		}

		public virtual bool DrawAfter
		{
			get
			{
				return false;
			}
		}

		public virtual bool RoomItem
		{
			get
			{
				return false;
			}
		}

		public virtual bool CanLight
		{
			get
			{
				return false;
			}
		}

		public virtual bool DownLight
		{
			get
			{
				return false;
			}
			// This setter, like those of Price, OldPrice and Worktop, discards the value, so the
			// getter keeps returning its default unless a subclass overrides both.
			set
			{
			}
		}

		public virtual string Description
		{
			get
			{
				return "";
			}
		}

		public virtual float Price
		{
			get
			{
				return 0f;
			}
			set
			{
			}
		}

		public virtual float OldPrice
		{
			get
			{
				return 0f;
			}
			set
			{
			}
		}

		public virtual short Width
		{
			get
			{
				return 0;
			}
		}

		public virtual short Depth
		{
			get
			{
				return 0;
			}
		}

		public virtual short Height
		{
			get
			{
				return 0;
			}
		}

		public abstract string Code
		{
			get;
		}

		public abstract string UserCode
		{
			get;
		}

		public abstract bool Selected
		{
			get;
			set;
		}

		public virtual float CentreUnitX
		{
			get
			{
				return 0f;
			}
		}

		public virtual float CentreUnitY
		{
			get
			{
				return 0f;
			}
		}

		public virtual bool SnapToBathLevel
		{
			get
			{
				return false;
			}
		}

		public virtual bool SnapToWorktopLevel
		{
			get
			{
				return false;
			}
		}

		public virtual bool SquareCorner
		{
			get
			{
				return false;
			}
		}

		public abstract int Top
		{
			get;
		}

		public abstract short Datum
		{
			get;
			set;
		}

		public virtual bool FlipHinge
		{
			get
			{
				return false;
			}
		}

		public virtual bool Worktop
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public virtual double Angle
		{
			get
			{
				return 0.0;
			}
		}

		public virtual int Flags
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Each read builds a new default TUnit, so changes made to the returned value are not kept
		/// anywhere.
		/// </summary>
		internal virtual TUnit U
		{
			get
			{
				TUnit result = new TUnit();
				return result;
			}
		}

		public virtual void Rotate(double rotation)
		{
		}

		internal virtual bool OnEdge(ref float X, ref float Y, ref PointF L1, ref PointF L2)
		{
			return false;
		}

		public virtual bool OnPoint(ref float X, ref float Y)
		{
			return false;
		}

		public virtual void GetSnapPoints()
		{
		}

		public virtual void GetWorktopSnapPoints()
		{
		}

		public virtual void GetCorniceSnapPoints()
		{
		}

		public virtual void DrawWorktopSnapPoints(Graphics g)
		{
		}

		public virtual void DrawCorniceSnapPoints(Graphics g)
		{
		}

		public virtual void SwapHinge()
		{
		}

		public virtual void CreateLighting()
		{
		}

		internal virtual void Change(TUnit U)
		{
		}

		public virtual void Reverse()
		{
		}

		public virtual void ChangeOverhang()
		{
		}

		public virtual void TranslateBy(float dx, float dy)
		{
		}

		/// <summary>
		/// By default AddPoint and Complete both return false and change nothing.
		/// </summary>
		public virtual bool AddPoint(float X, float Y)
		{
			return false;
		}

		public virtual bool Complete(bool NewItem = true)
		{
			return false;
		}

		/// <summary>
		/// The default is an empty rectangle at the origin, whatever point is passed.
		/// </summary>
		public virtual RectangleF RubberBand(float X, float Y)
		{
			RectangleF result = new RectangleF(0f, 0f, 0f, 0f);
			return result;
		}

		public abstract void Create3D();

		/// <summary>
		/// drawingDimensions and partsList are passed by reference and default to null; category
		/// defaults to an empty string.
		/// </summary>
		public abstract void Draw(Graphics g, [Optional, DefaultParameterValue(null)] ref DrawingDimensions drawingDimensions, [Optional, DefaultParameterValue(null)] ref PartsList partsList, string category = "");

		public abstract void DrawSlice(Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, ref PartsList partsList, string category);

		public abstract double orientation();

		public abstract void RotateAt(double rotation, float X, float Y);

		public abstract void DragBy(float dx, float dy);

		public abstract void Mirror(float XC);

		public abstract void Flip(float YC);

		public abstract bool Snap(ref float dx, ref float dy, ref float xSnap, ref float ySnap);

		public abstract RectangleF BoundingBox();

		public abstract bool InRectangle(RectangleF R);

		public abstract bool OnMe(float X, float Y, [Optional, DefaultParameterValue(false)] bool BBOnly);

		public abstract CItem Clone
		{
			get;
		}

		
	}
}
