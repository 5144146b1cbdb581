/*
 * Keeps the plan's current selection of room items, plus at most one selected window or door and a
 * current wall held apart from it. Hit tests pick items through modMain.Room, and AddItem,
 * RemoveItem and ClearSelection keep each item's Selected flag in step with the list. A drag needs
 * a grab point set first by SelectItem or AddNew. Drag then moves the selection by the pointer's
 * change and has modMain.Draw2D repaint the old and new areas, and EndDrag ends the gesture.
 * Deleting stores the removed items so UnDelete can put them back into the room and select them
 * again.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using System.Drawing;

namespace LORDETRA
{
	//keeps track of which items are currently selected

	public class CSelection
	{

		//list of selected items
		private List<CItem> mSelection;
		//current item
		private CItem mCurrentItem;
		//item where click rotate was last clicked on
		private CItem mRotationItem;
        //items which have been removed from the drawing and can be undeleted
		private List<CItem> mDeleted;
		//current wall hanging unit
		private CWallItem mWallItem;

		//state information for dragging
		private bool mfDragging;
		/// <summary>
		/// Last grab point in drawing units. Drag moves by the distance from here to the pointer,
		/// then advances this point by the distance actually applied after snapping.
		/// </summary>
		private float mxDrag;
		private float myDrag;

        //snapping information
		private bool mfSnap;
		private RectangleF SnapRect;

		//current wall (not part of selection)
		private CWall mWall;

		public CSelection()
		{
			mSelection = new List<CItem>();
			mDeleted = new List<CItem>();
			mfDragging = false;
			mfSnap = false;
		}

        /// <summary>
        /// Makes o the only selected item and both current and rotation item. The grab point goes
        /// on o's centre, so a following Drag to (X, Y) moves that centre onto the pointer.
        /// </summary>
        public void AddNew(CItem o)
        {
            ClearSelection(true);
            AddItem(o);
            mCurrentItem = o;
            mRotationItem = o;
            mxDrag = o.CentreUnitX;
            myDrag = o.CentreUnitY;
        }

        public bool OnMe(float X, float Y)
		{
			foreach (CItem r in mSelection)
			{
				if (r.OnMe(X, Y, false))
				{
					return true;
				}
			}
			return false;
		}

		public bool OnFilletPoint(float X, float Y)
		{
			if (mSelection.Count == 0)
			{
				return false;
			}
			if (mCurrentItem is CWorkTop)
				return ((CWorkTop)mCurrentItem).OnFilletPoint(X, Y);
			else
				return false;
		}

		public int MoveFillet(float X, float Y)
		{
			if (mSelection.Count == 0)
			{
				return 0;
			}
			if (mCurrentItem is CWorkTop)
				return ((CWorkTop)mCurrentItem).MoveFillet(X, Y);
			else
				return 0;
		}

		public void EndDrag()
		{
            mfDragging = false;
		}

		/// <summary>
		/// Moves the selection so the grab point follows (X, Y), turning it first by angle about
		/// the rotation item's centre and snapping the current item. The first move of a
		/// Ctrl-drag copies the selection and moves the copy.
		/// </summary>
		public void Drag(float X, float Y, double angle, bool ctrl = false)
		{
			if (mSelection.Count == 0)
				return;
			// Taken before any change, so the repaint at the end covers both where the selection
			// was and where it lands.
			RectangleF oldRect = BoundingBox;
			if (!mfDragging)
			{
				mfDragging = true;
				if (ctrl)
					CopySelection();
			}
			if (angle != 0.0 && mRotationItem != null)
			{
				float cx = mRotationItem.CentreUnitX;
				float cy = mRotationItem.CentreUnitY;
				foreach (CItem o in mSelection)
					o.RotateAt(angle, cx, cy);
			}
			float dx = X - mxDrag;
			float dy = Y - myDrag;
			float xSnap = 0f, ySnap = 0f;
			// Snap may change dx and dy by reference and reports the snap point. With tolerance 5
			// and a snap at (100, 40), the marker is the rectangle (95, 35, 10, 10).
			if (mCurrentItem != null && mCurrentItem.Snap(ref dx, ref dy, ref xSnap, ref ySnap))
			{
				float r = modMain.SnapMan.Tolerance;
				SnapRect = new RectangleF(xSnap - r, ySnap - r, 2 * r, 2 * r);
				mfSnap = true;
			}
			foreach (CItem o in mSelection)
				o.DragBy(dx, dy);
			// The grab point moves by the applied delta, not to (X, Y), so a snap offset carries
			// into the next move. Grab at 0, pointer to 10, snap cuts dx to 8, the grab becomes 8,
			// and a pointer at 12 then gives dx 4.
			mxDrag += dx;
			myDrag += dy;
			modMain.Draw2D.Regen(oldRect, BoundingBox);
		}

		/// <summary>
		/// Turns the selection about its bounding-box centre; a box at (0, 0) sized 200 by 100
		/// turns about (100, 50). Unlike Mirror and Flip, it marks the drawing dirty but does not
		/// repaint.
		/// </summary>
		public void Rotate(float a)
		{
			RectangleF r = BoundingBox;
			float cx = r.Left + r.Width / 2f;
			float cy = r.Top + r.Height / 2f;
            foreach (CItem o in mSelection)
                o.RotateAt(a, cx, cy);
			modMain.Def.Dirty = true;
		}

		/// <summary>
		/// Every item gets the same line, the box's middle x, so the group mirrors as one. Repaints
		/// and calls ShowHandErrors afterwards; Flip does the same with the middle y.
		/// </summary>
		public void Mirror()
		{
			RectangleF r = BoundingBox;
			float cx = (r.Left + r.Right) / 2f;
			foreach (CItem o in mSelection)
				o.Mirror(cx);
			modMain.Def.Dirty = true;
			modMain.Draw2D.Regen();
			modMain.Def.ShowHandErrors();
		}

		public void Flip()
		{
			RectangleF r = BoundingBox;
			float cy = (r.Top + r.Bottom) / 2f;
			foreach (CItem o in mSelection)
				o.Flip(cy);
			modMain.Def.Dirty = true;
			modMain.Draw2D.Regen();
			modMain.Def.ShowHandErrors();
		}

		public void Draw(Graphics g)
		{
            foreach (CItem r in mSelection)
            {
                CItem item = r;
                Graphics g1 = g;
                DrawingDimensions elements = null;
                PartsList parts = null;
                item.Draw(g1, ref elements, ref parts, "");
            }
			// The snap marker lasts for one paint. The next Draw hides it unless Drag snaps again
			// in between.
			if (mfSnap)
			{
				g.DrawRectangle(Pens.Red, SnapRect.X, SnapRect.Y, SnapRect.Width, SnapRect.Height);
				mfSnap = false;
			}
		}

		public RectangleF BoundingBox
		{
			get
			{
				if (ActiveWallItem)
					return WallItem.BoundingBox();
				else
					return GetRectF();
			}
		}

		private RectangleF GetRectF()
		{
			bool first = true;

			RectangleF total = default(RectangleF);

            foreach (CItem r in mSelection)
            {
                if (first)
					total = r.BoundingBox();
				else
					total = RectangleF.Union(total, r.BoundingBox());
                first = false;
            }

			return total;
		}

        /// <summary>
        /// Stores the point as the grab point, then selects the uppermost item there. Returns true
        /// on a hit, false on a miss with Keep, and otherwise whether a window or door was hit.
        /// </summary>
        public bool SelectItem(float X, float Y, bool Keep, ref bool AlreadySelected, bool NormalMode)
        {
            mxDrag = X;
            myDrag = Y;
            CItem obj = modMain.Room.FindUppermostItem(X, Y);
            if (!NormalMode & !(obj is CLight))
                obj = null;
            if (obj == null)
            {
                if (Keep)
                {
                    ClearWallItem();
                    return false;
                }
                ClearSelection(true);
                return SelectWallItem(X, Y);
            }
            // Clicking an item that is already selected leaves the group intact, so the whole
            // group can be dragged. AlreadySelected is only ever set to true, so the caller must
            // start it false.
            if (obj.Selected)
                AlreadySelected = true;
            else
            {
                if (Keep)
                    ClearWallItem();
                else
                    ClearSelection(true);
                AddItem(obj);
            }
            mCurrentItem = obj;
            mRotationItem = obj;
            // For a worktop, rotation centres on the first selected base unit under the pointer
            // when there is one.
            if (mRotationItem is CWorkTop)
            {
                foreach (CItem o in mSelection)
                {
                    if (o.BaseUnit && o.OnMe(X, Y, false))
                    {
                        mRotationItem = o;
                        break;
                    }
                }
            }
            return true;
        }

		private bool SelectWallItem(float X, float Y)
		{
            foreach (CWall r in modMain.Room.Walls)
			{
                foreach (CWindow o in r.Windows)
                {
                    if (o.OnMe(X, Y))
                    {
                        o.Selected = true;
						mWallItem = o;
						mWall = r;
						return true;
                    }
                }
                foreach (CDoor o in r.Doors)
                {
                    if (o.OnMe(X, Y))
                    {
                        o.Selected = true;
						mWallItem = o;
						mWall = r;
						return true;
                    }
                }
			}
			return false;
		}

		public bool SelectWall(float X, float Y)
		{
            foreach (CWall r in modMain.Room.Walls)
            {
                if (r.OnMe(X, Y))
                {
                    mWall = r;
					return true;
                }
            }
			return false;
		}

		public void SelectRectangle(RectangleF R, bool Keep, bool NormalMode)
		{

			if (Keep)
			{
				ClearWallItem();
			}
			else
			{
				ClearSelection(true);
			}

			if (R.Width == 0f | R.Height == 0f)
				return;

            foreach (CItem o in modMain.Room.Contents)
            {
                // & and | bind tighter than &&, so this reads as (visible and inside) and (normal
                // mode or a light).
                if (o.Visible & o.InRectangle(R) && NormalMode | o is CLight)
                {
                    // Items already selected are toggled off, so a kept rectangle inverts a mixed
                    // group. After a full clear it can only add.
                    if (o.Selected)
                        RemoveItem(o);
                    else
                        AddItem(o);
                }
            }
		}

		public void DeSelectCurrentItem()
		{
			RemoveItem(mCurrentItem);
			mCurrentItem = null;
		}

		public void AddItem(CItem r)
		{
			r.Selected = true;
			mSelection.Add(r);
		}

		private void RemoveItem(CItem r)
		{
			r.Selected = false;
			mSelection.Remove(r);
		}

		/// <summary>
		/// Only the latest deletion can be undone, because the undo list is emptied first. Removing
		/// a window or door leaves that list as it was.
		/// </summary>
		public void DeleteSelection()
		{
			if (ActiveWallItem)
			{
				modMain.Room.RemoveWallItem(mWallItem);
			}
			else
			{
				mDeleted.Clear();
                foreach (CItem r in mSelection)
                {
					modMain.Room.RemoveItem(r, false);
					mDeleted.Add(r);
                }
			}
			ClearSelection(true);
		}

		public void UnDelete()
		{
			RectangleF oldrect = BoundingBox;
			ClearSelection(true);
            foreach (CItem o in mDeleted)
                mSelection.Add(o);
			mDeleted.Clear();
			RectangleF newrect = BoundingBox;
			foreach (CItem r in mSelection)
			{
				r.Selected = true;
				modMain.Room.AddUnit(r);
			}
			modMain.Draw2D.Regen(oldrect, newrect);
		}

		public bool CanUnDelete
		{
			get { return mDeleted.Count > 0; }
		}

        public void ClearDeleted()
		{
			mDeleted.Clear();
		}

		public void AddToDeleted(CItem o)
		{
			mDeleted.Add(o);
		}

		/// <summary>
		/// Replaces the selection with clones that are added to the room, so the drag carries the
		/// copies and the originals stay put. The current and rotation pointers follow to the
		/// clones.
		/// </summary>
		private void CopySelection()
		{
			Collection copy = new Collection();
            foreach (CItem r in mSelection)
            {
                r.Selected = false;
                r.GetSnapPoints();
				copy.Add(r);
            }
            mSelection.Clear();

            foreach (CItem orig in copy)
            {
                // Case-sensitive comparison. Items with this code leave the selection without a
                // clone, and if one was the current item, the pointer still names the original.
                if (Operators.CompareString(orig.Code, "MobMkr", false) == 0)
                { //no need to copy because it's not shown
                }
                else
                {
                    CItem c = orig.Clone;

                    if (orig == mCurrentItem)
                    {
                        mCurrentItem = c;
                    }

                    if (orig == mRotationItem)
                    {
                        mRotationItem = c;
                    }

                    AddItem(c);
                    modMain.Room.AddUnit(c);
                }
            }
		}

        public void ClearSelection(bool fClearWallItem = true)
        {
            foreach (CItem r in mSelection)
            {
                r.Selected = false;
            }
            mSelection.Clear();
            mCurrentItem = null;
            mRotationItem = null;
			if (fClearWallItem)
			{
				ClearWallItem();
			}
			mfDragging = false;
		}

		//used in editing fillets
		public void ClearSelectedWorktops()
		{
			// Worktops are gathered first and removed afterwards, because removing from mSelection
			// inside its own foreach would throw.
			Collection list = new Collection();
			foreach (CItem r in mSelection)
			{
                if (r is CWorkTop)
                {
					list.Add(r);
                }
			}
            foreach (CItem o in list)
                RemoveItem(o);
		}

		private void ClearWallItem()
		{
			if (ActiveWallItem)
			{
				mWallItem.Selected = false;
				mWallItem = null;
			}
		}

		public int Count
		{
			get
			{
				int ret = mSelection.Count;
				return ret;
			}
		}

		/// <summary>
		/// Needs both items and a current item. A rectangle selection made without Keep sets no
		/// current item, so it is not active.
		/// </summary>
		public bool Active
		{
			get
			{
				if (mSelection.Count == 0)
				{
					return false;
				}
				return !(mCurrentItem == null);
			}
		}

		public bool ActiveWallItem
		{
			get
			{
				bool ret = !(mWallItem == null);

				return ret;
			}
		}

		public CItem CurrentItem
		{
			get
			{
				CItem ret = mCurrentItem;
				return ret;
			}
		}

        public CItem RotationItem
        {
            get
            {
                CItem ret = mRotationItem;
                return ret;
            }
        }

		public CWallItem WallItem
		{
			get
			{
				CWallItem ret = mWallItem;
				return ret;
			}
		}

		internal CWall Wall
		{
			get
			{
				CWall ret = mWall;

				return ret;
			}
		}

		public bool Dragging
		{
			get { return mfDragging; }
		}
	}

}
