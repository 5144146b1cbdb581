/*
 * A window opening in a wall, held as four plan corners, a line at half the wall depth, and its
 * height, height above the floor and a view number. Init derives every corner from the opening's
 * two endpoints, the wall angle in degrees and the wall width. Drawing, snapping, hit tests,
 * bounding box, slicing, the 3D face, the light position and GetValues all read those corners.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace LORDETRA
{
	public class CWindow : CWallItem
	{
		/// <summary>
		/// myWidth keeps the wall depth passed to Init; myheight and distFromFl give the opening's
		/// vertical extent, from distFromFl up to distFromFl + myheight.
		/// </summary>
		internal double myWidth;
		internal float myheight;
		internal float distFromFl;
		
		// Points at the opening of the window
		internal PointF[] point;
        // Points used for hit tests
        internal PointF[] hPoint;
        // Selected variable
        private bool mSelected;

	    /// <summary>
	    /// View number used in the 3D face's graphic name and returned by GetValues.
	    /// </summary>
	    internal short selectedView;

		//**************************************************************
		//Class level functions
		//**************************************************************
		
		// Constructor used to initialize the points
		public CWindow ()
		{
			point = new PointF[4];
			hPoint = new PointF[2];
		}
		
		// Get snap points
		public void GetSnapPoints ()
		{
			int i = 0;

            // Offers all four corners, with both flags reset to false for each.
            do
            {
                bool firstFlag = false;
                bool secondFlag = false;
                modMain.SnapMan.AddPoint(point[i].X, point[i].Y, ref firstFlag, ref secondFlag);
                i = checked(i + 1);
            }
            while (i <= 3);
		}
		
		// Used to draw the window.
		public void Draw (Graphics g)
		{
			// Draws the outline through VBPolygon with the selection state, then the mid-depth
			// line across the opening, in blue when selected.
			modFunctions.VBPolygon (g, point, mSelected, true);
			
			if (mSelected) {
				g.DrawLine (modMain.Draw2D.BluePen, hPoint [0].X, hPoint [0].Y, hPoint [1].X, hPoint [1].Y);
			} else {
				g.DrawLine (modMain.Draw2D.BlackPen, hPoint [0].X, hPoint [0].Y, hPoint [1].X, hPoint [1].Y);
			}
		}
		
		//Create3D
		public void Create3D ()
		{
			CPolygon P = new CPolygon ();

			Point3D OTmpPT = new Point3D ();
			OTmpPT.X = point [0].X;
			OTmpPT.Z = point [0].Y;
			// Plan Y becomes 3D Z; the quad runs top to bottom at the start and bottom to top at
			// the end.
			P.AddPoint (OTmpPT.X, myheight + distFromFl, OTmpPT.Z);
			P.AddPoint (OTmpPT.X, distFromFl, OTmpPT.Z);

			OTmpPT.X = point [1].X;
			OTmpPT.Z = point [1].Y;
			P.AddPoint (OTmpPT.X, distFromFl, OTmpPT.Z);
			P.AddPoint (OTmpPT.X, myheight + distFromFl, OTmpPT.Z);

			P.Color = ColorTranslator.ToOle (Color.White);
			// For example, selectedView 2 gives the graphic \win2.
			P.Graphic = String.Concat ("\\win", selectedView);

			P.Flags = 33;
			P.FaceType = CPolygon.FaceTypeEnum.ftWINDOOR;
			modMain.Scene.AddFace(P, true);
			P = null;
		}
		
		// The draw method when drawing a slice of something else
		public override void DrawSlice (Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, string category)
		{	
			PointF[][] tPointArray;
			tPointArray = new PointF[4][];
			
			PointF[][] tAllOTmpPTs;
			tAllOTmpPTs = new PointF[4][];

			// Each corner is wrapped in a one-point array for getVerticalSlice; the first point of
			// each of the four returned entries then forms the black outline.
			int loopTo_ = ((int)this.point.Length - 1);
			for (int i = 0; i <= loopTo_; i++) {
				tAllOTmpPTs[i] = new PointF[1];
				tAllOTmpPTs[i][0].X = this.point[i].X;
				tAllOTmpPTs[i][0].Y = this.point[i].Y;
			}
			bool behind = false;
			tPointArray = modFunctions.getVerticalSlice (myheight, distFromFl, tAllOTmpPTs, sliceLine, ref drawingDimensions, ref behind, category);

			List<PointF> tList = new List<PointF> ();
			int loopTo1_ = ((int)tAllOTmpPTs.Length - 1);
			for (int i = 0; i <= loopTo1_; i++) {
				tList.Add (tPointArray [i] [0]);
			}

			if (tList.Count < 1)
				return;

			g.DrawPolygon (Pens.Black, tList.ToArray ());
		}
		
		// Function to init the window
		public void Init (double p0x, double p0y, double p1x, double p1y, double nAngle, double Width, float dFromFloor, float H, short selectedView)
		{
			myWidth = Width;
			myheight = H;
			distFromFl = dFromFloor;
		    this.selectedView = selectedView;

			// Points 0 and 1 lie on the inside line; points 2 and 3 are pushed out by Width along
			// angle − 90°, and hPoint by half that. At angle 0 with Width 20, the offsets are (0,
			// -20) and (0, -10).
			point[0].X = checked((float)p0x);
			point[0].Y = checked((float)p0y);
			point[1].X = checked((float)p1x);
			point[1].Y = checked((float)p1y);
			
			double Offsetx = Math.Cos(checked((nAngle - 90) * 0.017453292519943278)) * Width;
			double Offsety = Math.Sin(checked((nAngle - 90) * 0.017453292519943278)) * Width;
			
			point[2].X = point[1].X + checked((float)Offsetx);
			point[2].Y = point[1].Y + checked((float)Offsety);
			point[3].X = point[0].X + checked((float)Offsetx);
			point[3].Y = point[0].Y + checked((float)Offsety);
			
			Offsetx = Math.Cos(checked((nAngle - 90) * 0.017453292519943278)) * (Width / 2);
			Offsety = Math.Sin(checked((nAngle - 90) * 0.017453292519943278)) * (Width / 2);
			
			hPoint[0].X = point[0].X + checked((float)Offsetx);
			hPoint[0].Y = point[0].Y + checked((float)Offsety);
			hPoint[1].X = point[1].X + checked((float)Offsetx);
			hPoint[1].Y = point[1].Y + checked((float)Offsety);
		}
		
		// Returns the position of the light for the window.
		
		internal Point3D LightPos
		{
			get
			{
				Point3D retval;
				
				// The middle of the opening, moved 5 in X and Z and set 50 below the top; (100,0)
				// to (200,0) with height 120 at 90 gives (155, 160, 5).
				retval.X = point[0].X + ((point[1].X - point[0].X) / 2) + 5;
				retval.Y = (myheight + distFromFl) - 50;
				retval.Z = point[0].Y + ((point[1].Y - point[0].Y) / 2) + 5;
				
				return retval;
			}
		}
		
		//*************************************************************
		// Accessible Members
		//*************************************************************

        public override bool Selected
        {
            get
            {
                bool retval = mSelected;
                return retval;
            }
            set
            {
                mSelected = value;
            }
        }

        
		// Hit test
		
		public override bool OnMe (float X, float Y)
		{
            // The hit test uses all four corners.
            bool retval = modFunctions.PtInPolygon(X, Y, point);
            return retval;
		}
		
		// Function to get the bounding box
		
		public override RectangleF BoundingBox()
		{
			return modFunctions.BoundingRectangle(point);
		}
		
		// Get values
		
		public void GetValues (ref float p0x, ref float p0y, ref double W, ref float dFL, ref float H, ref int selectedView)
		{
			// W is the opening length between point 0 and point 1, not myWidth; (0,0) to (30,40)
			// gives 50.
			H = myheight;
			dFL = distFromFl;
			p0x = point [0].X;
			p0y = point [0].Y;
			float p1x = point [1].X;
			float p1y = point [1].Y;
			
			W = Math.Sqrt ((double)(((p1x - p0x) * (p1x - p0x) + (p1y - p0y) * (p1y - p0y))));
			selectedView = this.selectedView;
		}
	}
}
