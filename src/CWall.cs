/*
 * Holds one wall in the plan as two inside and two outside endpoints plus height, width, length
 * and angle, and owns the doors, windows and tiles placed on it. Callers set the scalars with Init
 * and the endpoints with setInsidePoints and setOutsidePoints. Placement math for openings starts
 * from the first inside point and the wall angle in degrees. The corners feed 2D drawing, vertical
 * slices, a 3D face in the shared scene, snapping and mouse hit tests. Add and change calls
 * regenerate the plan view, and every add, change and remove marks the definition dirty.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace LORDETRA
{
	public class CWall
	{
		/// <summary>
		/// Inside face endpoints: index 0 is the start that nxPtInDir and nyPtInDir measure
		/// openings from, and index 1 is the end.
		/// </summary>
		internal PointF[] insidePoints;
		/// <summary>
		/// Outside face endpoints, paired by index with insidePoints; together they bound the wall
		/// band that is drawn and hit-tested.
		/// </summary>
		internal PointF[] outsidePoints;
		
		/// <summary>
		/// All four corners of the band in angular order, used for slicing.
		/// </summary>
		List<PointF> orderedPoints;
	
		// Height of the wall
		float myheight; 
		// Width and Length of the wall
		double myWidth;
		double myLength;
		// Angle from the x-axis of the wall
		double myAngle;
		
		// Doors, windows, and tiles of this wall
		internal List<CDoor> colDoors;
		internal List<CWindow> colWindows;		
		internal List<CTiling> colTiles;
		
		//**************************************************************
		//Class Level Methods
		//**************************************************************
		
		// Constructor
		public CWall ()
		{
			insidePoints = new PointF[2];
			outsidePoints = new PointF[2];
			orderedPoints = new List<PointF>();
		
			// The properties Doors, Windows and Tiles return these same lists, so edits made
			// through them change this wall.
			colDoors = new List<CDoor>();
			colWindows = new List<CWindow>();
			colTiles = new List<CTiling>();
		}

		/// <summary>
		/// Sorts the four corners by their Atan2 angle around the centroid, ascending from -π to π;
		/// with centre (0,0), the corners (1,1), (-1,1), (-1,-1), (1,-1) come out as (-1,-1),
		/// (1,-1), (1,1), (-1,1).
		/// </summary>
		private void CalculatePointOrder()
		{
			PointF[] ptArray = new PointF[4];
			ptArray.SetValue(insidePoints[0], 0);
			ptArray.SetValue(insidePoints[1], 1);
			ptArray.SetValue(outsidePoints[0], 2);
			ptArray.SetValue(outsidePoints[1], 3);
			PointF center = new PointF();
			center.X = (insidePoints[0].X + insidePoints[1].X + outsidePoints[0].X + outsidePoints[1].X) / 4;
			center.Y = (insidePoints[0].Y + insidePoints[1].Y + outsidePoints[0].Y + outsidePoints[1].Y) / 4;
			double[] angles=new double[5];
			// Corners are dictionary keys, so two identical corners make Add throw
			// ArgumentException.
			Dictionary<PointF,double> pointsandangles = new Dictionary<PointF, double>();
			for (int i=0; i <=3; i++)
			{
				angles[i] = Math.Atan2(ptArray[i].Y - center.Y, ptArray[i].X - center.X);
				pointsandangles.Add(ptArray[i],angles[i]);
			}
			List<KeyValuePair<PointF,double>> orderedPairs = new List<KeyValuePair<PointF,double>>();
			while (pointsandangles.Count > 0)
			{
				// The start value exceeds any Atan2 result, so each pass picks the smallest
				// remaining angle; removing that entry makes this a selection sort over four
				// entries.
				double min = 999999999999;
				KeyValuePair<PointF,double> minPair = new KeyValuePair<PointF, double>();
				foreach (KeyValuePair<PointF,double> pair in pointsandangles)
				{
					if (pair.Value < min) 
					{
						minPair = pair;
						min = pair.Value;
					}
				}
				orderedPairs.Add(minPair);
				pointsandangles.Remove(minPair.Key);
			}
			foreach (KeyValuePair<PointF,double> pair in orderedPairs)
			{
				orderedPoints.Add(pair.Key);
			}
		}
		
		/// <summary>
		/// The parameters shadow the fields of the same name. Every kept corner of both arrays goes
		/// into one ObjectDimensions, which is added to drawingDimensions even when it stays empty.
		/// </summary>
		private void addDimensions(PointF[] insidePoints, PointF[] outsidePoints, ref DrawingDimensions drawingDimensions)
		{
			ObjectDimensions objectDimensions = new ObjectDimensions();
			int loopTo_ = ((int)insidePoints.Length - 1);
			for (int i =0; i <= loopTo_; i++)
			{
				Dimension d = new Dimension();
				d.horizontalDimension = insidePoints[i].X;
				d.verticalDimension = insidePoints[i].Y;
				// A corner is kept only when X lies in [-1, myLength] and Y in [-1, myLength + 1];
				// with myLength 300, (-0.5, 301) is kept and (-2, 0) is dropped.
				bool tooFarAway = false;
				if (d.horizontalDimension +1 < 0) tooFarAway = true;
				if (d.horizontalDimension > myLength) tooFarAway = true;
				if (d.verticalDimension + 1 < 0) tooFarAway = true;
				if (d.verticalDimension > myLength + 1) tooFarAway = true;
				
				if (!tooFarAway)
				{
					objectDimensions.addDimension(d);
				}
			}
			int loopTo1_ = ((int)outsidePoints.Length - 1);
			for (int i =0; i <= loopTo1_; i++)
			{
				Dimension d = new Dimension();
				d.horizontalDimension = outsidePoints[i].X;
				d.verticalDimension = outsidePoints[i].Y;
			
				bool tooFarAway = false;
				if (d.horizontalDimension +1 < 0) tooFarAway = true;
				if (d.horizontalDimension > myLength) tooFarAway = true;
				if (d.verticalDimension + 1 < 0) tooFarAway = true;
				if (d.verticalDimension > myLength + 1) tooFarAway = true;
				
				if (!tooFarAway)
				{
					objectDimensions.addDimension(d);
				}
			}
			drawingDimensions.addObjectDimension(objectDimensions);
		}
		
		/// <summary>
		/// Returns false when either outside endpoint sits more than 10000 from its inside partner
		/// in X or Y, which makes Draw fall back to the inside line alone.
		/// </summary>
		private bool DrawOuter()
		{
			if (Math.Abs(outsidePoints[0].X - insidePoints[0].X) > 10000)
				return false;
			
			if (Math.Abs(outsidePoints[0].Y - insidePoints[0].Y) > 10000)
				return false;
				
			if (Math.Abs(outsidePoints[1].X - insidePoints[1].X) > 10000)
				return false;
			
			if (Math.Abs(outsidePoints[1].Y - insidePoints[1].Y) > 10000)
				return false;
								
			return true;
		}
		
		//**************************************************************
		// Accesible Methods
		//**************************************************************		
	
		// Wall Snap Points

		public void GetSnapPoints()
		{
			// The flags go by ref and are reset before each call. Only the two inside endpoints
			// are offered here, then each door and window is asked for its own.
			bool firstFlag = false;
			bool secondFlag = true;
			modMain.SnapMan.AddPoint(insidePoints[0].X,insidePoints[0].Y, ref firstFlag, ref secondFlag);
			firstFlag = false;
			secondFlag = true;
			modMain.SnapMan.AddPoint (insidePoints[1].X,insidePoints[1].Y, ref firstFlag, ref secondFlag);
			foreach (CDoor d in colDoors)
				d.GetSnapPoints ();
			foreach (CWindow w in colWindows)
				w.GetSnapPoints ();
		}

		//**************************************************************
		// Internal Methods
		//**************************************************************				
		
		// Check if the mouse is on the wall
		
		internal bool OnEdge (ref float X, ref float Y, ref PointF L1, ref PointF L2, int Tolerance = 0)
		{
			// A Tolerance of 0, the default, means the snap manager's tolerance is used.
			if (Tolerance == 0)
			{
				Tolerance = modMain.SnapMan.Tolerance;
			}
			
			PointF LP0 = insidePoints[0];
			PointF LP1 = insidePoints[1];
			
			PointF PT = default(PointF);
			bool betw = false;
			bool retval = false;

			// On a hit, X and Y move to the point PtToLine returns in PT, and L1 and L2 get the
			// inside line's ends; on a miss every ref argument is left as it was.
			if (modFunctions.PtToLine (X, Y, LP0, LP1, ref PT, ref betw) < Tolerance & betw) {
				retval = true;
				X = PT.X;
				Y = PT.Y;
				
				L1 = LP0;
				L2 = LP1;
			}
			
			return retval;
		}
		
		//Create 3D
		public void Create3D ()
		{
			// One vertical quad along the inside line, from floor 0 up to myheight, with plan Y
			// used as the 3D Z coordinate.
			CPolygon P = new CPolygon ();
			P.AddPoint (insidePoints [0].X, 0f, insidePoints [0].Y);
			P.AddPoint (insidePoints [1].X, 0f, insidePoints [1].Y);
			P.AddPoint (insidePoints [1].X, myheight, insidePoints [1].Y);
			P.AddPoint (insidePoints [0].X, myheight, insidePoints [0].Y);

			P.SetFinish (colType.colWALL, true, false);

			P.Flags = 1030;
			P.FaceType = CPolygon.FaceTypeEnum.ftROOM;
			modMain.Scene.AddFace(P, true);
		}
		
		/// <summary>
		/// The wall as a filled band between its inside and outside edges (just the inside line
		/// when the outside points are far off), then its tiles, windows and doors. The corners go
		/// into the dimensions when they are collected.
		/// </summary>
		public void Draw (Graphics g, ref DrawingDimensions drawingDimensions)
		{
			if (DrawOuter ()) {
				// Corners run outside start, outside end, inside end, inside start, so the polygon
				// goes round the band without crossing itself.
				PointF[] wallPoly = new PointF[4];
				wallPoly[0] = outsidePoints[0];
				wallPoly[1] = outsidePoints[1];
				wallPoly[2] = insidePoints[1];
				wallPoly[3] = insidePoints[0];
				g.FillPolygon (Brushes.DimGray, wallPoly);
				g.DrawPolygon (modMain.Draw2D.BlackPen, wallPoly);
			} else {
				g.DrawLine (modMain.Draw2D.BlackPen, insidePoints[0], insidePoints[1]);
			}
			if (drawingDimensions != null)
				addDimensions (insidePoints, outsidePoints, ref drawingDimensions);
			foreach (CTiling t in colTiles)
				t.Draw (g);
			foreach (CWindow w in colWindows)
				w.Draw (g);
			foreach (CDoor d in colDoors) {
				// Each door gets a fresh colour variable of 0, since its Draw takes it by ref.
				int colour = 0;
				d.Draw (g, ref colour);
			}
		}

		/// <summary>
		/// The wall's section along the slice line, with its windows and doors. The section's
		/// points are added to wallPoints so the room can close the lines between walls.
		/// </summary>
		public void DrawSlice (Graphics g, SliceLine sliceLine, ref DrawingDimensions drawingDimensions, List<PointF> wallPoints)
		{
			// The sorted corners are computed on first use and not rebuilt, so later changes to
			// the endpoints do not reach this order.
			if (orderedPoints.Count == 0)
				CalculatePointOrder ();
			// Each sorted corner is wrapped in a one-point array to match the jagged input that
			// getVerticalSlice takes.
			PointF[][] corners = new PointF[orderedPoints.Count][];
			for (int i = 0; i < orderedPoints.Count; i++)
				corners[i] = new PointF[] { orderedPoints[i] };
			bool intersects = false;
			PointF[][] slice = modFunctions.getVerticalSlice (myheight, 0, corners, sliceLine, ref drawingDimensions, ref intersects, "");
			// The section is drawn, and the first point of each non-null slice entry collected,
			// only when the slice line meets the wall; windows and doors are sliced either way.
			if (intersects) {
				modFunctions.DrawVerticalSlice (g, slice);
				foreach (PointF[] p in slice) {
					if (p != null)
						wallPoints.Add (p[0]);
				}
			}
			foreach (CWindow w in colWindows)
				w.DrawSlice (g, sliceLine, ref drawingDimensions, "");
			foreach (CDoor d in colDoors)
				d.DrawSlice (g, sliceLine, ref drawingDimensions, "");
		}

		// Function to check if the mouse is over a point
		
		public bool OnPoint (ref float X, ref float Y)
		{
			bool retval = false;
			
			// Tests the inside start, then the inside end; the first one within snap tolerance
			// wins, and X and Y snap onto it.
			int i = 0;
			float PtX, PtY;
			
			do
			{
				PtX = insidePoints[i].X;
				PtY = insidePoints[i].Y;
				
				if (modFunctions.WithinDistance(X, Y, PtX, PtY, modMain.SnapMan.Tolerance))
				{
					X = PtX;
					Y = PtY;
					retval = true;
					break;
				}
				
				i = checked(i+1);
			} while (i <= 1);
			
			return retval;
		}
		
		// Function to check whether the mouse is on the wall
		
		public bool OnMe (float X, float Y)
		{
			// Same band as Draw, tested even when DrawOuter would reject the outside points.
			PointF[] wallPoly = new PointF[4];
			wallPoly[0] = outsidePoints[0];
			wallPoly[1] = outsidePoints[1];
			wallPoly[2] = insidePoints[1];
			wallPoly[3] = insidePoints[0];
			bool retval = modFunctions.PtInPolygon(X, Y, wallPoly);
			return retval;
		}
		
		//Functions for removing doors, windows, and tiles from both walls
		
		public void RemoveDoors ()
		{
			colDoors.Clear ();
			
			modMain.Def.Dirty = true;
		}
		
		public void RemoveWindows ()
		{
			colWindows.Clear ();
			
			// Light positions are refreshed after windows are removed, as they are when windows
			// are added or changed.
			modMain.Room.UpdateLightPos ();
			
			modMain.Def.Dirty = true;
		}
		
		public void RemoveTiles ()
		{
			colTiles.Clear ();
			
			modMain.Def.Dirty = true;
		}
		
		// Functions for setting the inside and outside points 
		
		public void setInsidePoints (int num, double inpX, double inpY)
		{
			// num must be 0 or 1. Assigning through the array element works because the element is
			// a variable; a copied PointF would lose the change.
			insidePoints[num].X = checked((float)inpX);
			insidePoints[num].Y = checked((float)inpY);
		}
		
		public void setOutsidePoints (int num, double inpX, double inpY)
		{
			outsidePoints[num].X = checked((float)inpX);
			outsidePoints[num].Y = checked((float)inpY);
		}
		
		//Function for initializing the wall
		public void Init (double wAngle, float Height, double Width, double Length)
		{
			// Sets only the scalars; the endpoints come from setInsidePoints and setOutsidePoints.
			// The angle is in degrees, as nxPtInDir and nyPtInDir read it.
			myAngle = wAngle;
			myheight = Height;
			myWidth = Width;
			myLength = Length;
		}
		
		//*********************************************************
		// Accessible Properties
		//*********************************************************
		
		
		// Index operator to get an inside point's x-value
		[System.Runtime.CompilerServices.IndexerName("insidePointX")]
		public float this[int index]
		{
			// IndexerName renames this indexer to insidePointX for languages that call it by name;
			// C# still writes wall[i].
			get
			{
				float retval =  insidePoints[index].X;
				return retval;
			}
		}
		
		// Index operator to get an inside point's y-value
		public float get_insidePointY (int index)
		{
			float retval = insidePoints[index].Y;
			return retval;
		}
		
		// Index operator to get an outside point's x-value
		public float get_outsidePointX (int index)
		{
			float retval = outsidePoints[index].X;
			return retval;
		}
		
		// Index operator to get an outside point's y-value
		public float get_outsidePointY (int index)
		{
			float retval = outsidePoints[index].Y;
			return retval;
		}
		
		// Height of the wall
		public float Height
		{
			get
			{
				float retval = myheight;
				return retval;
			}
			set
			{
				myheight = value;
			}
		}
		
		// Width of the wall
		public double Width
		{
			get
			{
				double retval = myWidth;
				return retval;
			}
			set
			{
				myWidth = value;
			}
		}
		
		// Length of the wall
		public double Length
		{
			get
			{
				double retval = myLength;
				return retval;
			}
			set
			{
				myLength = value;
			}
		}
		
		// Angle from x-axis of the wall
		public double angle
		{
			get
			{
				double retval = myAngle;
				return retval;
			}
			set
			{
				myAngle = value;
			}
		}
		
		// Property to access the first inside point of the wall
		
		internal PointF P0
		{
			get
			{
				PointF retval = insidePoints[0];
				return retval;
			}
		}
		
		// Property for accessing the doors, windows, and tiles of the wall
		
		public List<CDoor> Doors
		{
			get
			{
				List<CDoor> retval = colDoors;
				return retval;
			}
		}
		
		public List<CTiling> Tiles
		{
			get
			{
				List<CTiling> retval = colTiles;
				return retval;
			}
		}
		
		public List<CWindow> Windows
		{
			get
			{
				List<CWindow> retval = colWindows;
				return retval;
			}
		}
		
		//*********************************************************
		// Functions for Adding doors, windows, and tiles to the wall
		//*********************************************************
		
		// Function for adding a window 
		
		public void AddWindow (double dFromStart, double Length, float dFL, float H, short selectedView)
		{
			CWindow cit = new CWindow ();
			
			// The opening's ends lie dFromStart and dFromStart + Length along the wall angle from
			// the first inside point; at angle 0 from (100, 50), 30 and 90 give (130, 50) to (220,
			// 50).
			double x0 = nxPtInDir (myAngle, dFromStart);
			double y0 = nyPtInDir (myAngle, dFromStart);
			double x1 = nxPtInDir (myAngle, dFromStart + Length);
			double y1 = nyPtInDir (myAngle, dFromStart + Length);
			
			cit.Init (x0, y0, x1, y1, myAngle, myWidth, dFL, H, selectedView);
			
			colWindows.Add (cit);
			
			modMain.Draw2D.Regen ();
			
			modMain.Room.UpdateLightPos ();
			
			modMain.Def.Dirty = true;
		}
		
		// Function for changing a window
		
		public void ChangeWindow (double dFromStart, double Length, float dFL, float H, short selectedView)
		{
			// Re-initialises the selected wall item, which must be a CWindow or the cast throws;
			// nothing is added to colWindows.
			double x0 = nxPtInDir (myAngle, dFromStart);
			double y0 = nyPtInDir (myAngle, dFromStart);
			double x1 = nxPtInDir (myAngle, (dFromStart + Length));
			double y1 = nyPtInDir (myAngle, (dFromStart + Length));
			
			((CWindow)modMain.Selection.WallItem).Init (x0, y0, x1, y1, myAngle, myWidth, dFL, H, selectedView);
			
			modMain.Draw2D.Regen ();
			
			modMain.Room.UpdateLightPos ();
			
			modMain.Def.Dirty = true;
		}
		
		// Function for adding tiles
		
		public void AddTiles (double dFromStart, double Length, float dFL, float H)
		{
			CTiling cit = new CTiling ();
			
			double x0 = nxPtInDir (myAngle, dFromStart);
			double y0 = nyPtInDir (myAngle, dFromStart);
			double x1 = nxPtInDir (myAngle, dFromStart + Length);
			double y1 = nyPtInDir (myAngle, dFromStart + Length);

			// Tiles get a fixed width of 25 instead of the wall width. Init takes every argument
			// by ref, so the myAngle field itself is handed over.
			double tileWidth = 25;
			cit.Init (ref x0, ref y0, ref x1, ref y1, ref myAngle, ref tileWidth, ref dFL, ref H);

			colTiles.Add (cit);

			modMain.Draw2D.Regen ();

			modMain.Def.Dirty = true;
		}
		
		// Function for adding a door
		
		public void AddDoor (double dFromStart, double Length, int dS, float H, short doorType)
		{
			CDoor cit = new CDoor ();
			
			double x0 = nxPtInDir (myAngle, dFromStart);
			double y0 = nyPtInDir (myAngle, dFromStart);
			double x1 = nxPtInDir (myAngle, dFromStart + Length);
			double y1 = nyPtInDir (myAngle, dFromStart + Length);

			// Unlike windows, doors also receive the opening Length itself.
			cit.Init (x0, y0, x1, y1, myAngle, myWidth, Length, dS, H, doorType);

			colDoors.Add (cit);

			modMain.Draw2D.Regen ();

			modMain.Def.Dirty = true;
		}
		
		// Function for changing a door 
		
		public void ChangeDoor (double dFromStart, double Length, int dS, float H, short doorType)
		{
			// Re-initialises the selected wall item as a CDoor; it must be one or the cast throws.
			double x0 = nxPtInDir (myAngle, dFromStart);
			double y0 = nyPtInDir (myAngle, dFromStart);
			double x1 = nxPtInDir (myAngle, (dFromStart + Length));
			double y1 = nyPtInDir (myAngle, (dFromStart + Length));
			
			((CDoor)modMain.Selection.WallItem).Init (x0, y0, x1, y1, myAngle, myWidth, Length, dS, H, doorType);
			
			modMain.Draw2D.Regen ();
			modMain.Room.UpdateLightPos ();
			
			modMain.Def.Dirty = true;
		}
		
		//*********************************************************
		// Access for functions used to find origin of adding a door, window, or tiling
		//*********************************************************
		
		private double nxPtInDir (double Direction, double Distance)
		{
			// Converts degrees to radians via π/180, then x = cos(angle) · distance + the first
			// inside X; nyPtInDir does the same with sine and Y. At 90°, x stays at about the
			// start X.
			double Angle = Direction;
			Angle = checked(Angle * 0.017453292519943278);
			
			double retval = (Math.Cos(Angle) * Distance) + this[0];
			return retval;
		}
		
		private double nyPtInDir (double Direction, double Distance)
		{
			double Angle = Direction;
			Angle = checked(Angle * 0.017453292519943278);
			
			double retval = (Math.Sin(Angle) * Distance) + get_insidePointY(0);
			return retval;
		}
	}
	
}
