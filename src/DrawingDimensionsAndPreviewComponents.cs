using System;
using System.Collections.Generic;
using System.Drawing;

namespace LORDETRA {
	/// <summary>
	/// One reference point of a piece of furniture, as a horizontal and vertical position in plan
	/// units.
	/// </summary>
	public class Dimension {
		public float horizontalDimension;
		public float verticalDimension;
		public Point objectCentroid;
		
		/// <summary>
		/// Constructor 
		/// </summary>
		public Dimension() {
			
		}
		/// <summary>
		/// Checks to see if the dimension object equals another dimension
		/// </summary>
		/// <param name="dimension">The dimension to chekc against</param>
		/// <returns>If the dimension given is equivalent to this one.</returns>
		public bool Equals(Dimension dimension) {
			// Only the two coordinates are compared and objectCentroid is ignored, so two points
			// at the same place count as equal even if their centroids differ. Exact float
			// equality is used, so values that differ by rounding are not equal.
			if (this.horizontalDimension == dimension.horizontalDimension && this.verticalDimension == dimension.verticalDimension) {
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// A dimension distance together with the level it is drawn on
	/// </summary>
	public class DimensionPointLevel : IComparable {
		public float dist;
		public int level;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dist">The dimension distance</param>
		/// <param name="level">The level the dimension is drawn on</param>
		public DimensionPointLevel(float dist, int level) {
			this.dist = dist;
			this.level = level;
		}

		/// <summary>
		/// Compares by distance so lists of points sort along the side.
		/// </summary>
		/// <param name="obj">The point to compare against</param>
		/// <returns></returns>
		public int CompareTo(object obj) {
			// Throws InvalidCastException if a list mixes in any other type. List.Sort on a list
			// of DimensionPointLevel only ever passes this type.
			DimensionPointLevel other = (DimensionPointLevel)obj;
			// Ties in distance keep no defined order. The label renderers only use the order to
			// measure the gap from the previous point on the same level.
			return this.dist.CompareTo(other.dist);
		}
	}
}

namespace LORDETRA {
	/// <summary>
	/// Holds the dimensions of every floor asset and draws them around the plan
	/// </summary>
	public class DrawingDimensions {
		private List<ObjectDimensions> objectDimensions;
		
		//This is the amount further each dimensioning "ring" goes out from the object.
		private const float DIMENSION_PADDING = 350;
		/// <summary>
		/// Half the gap between stacking levels and the half-length of each end tick. Level n is
		/// offset by n * 2 * 120 = 240n units from the base line.
		/// </summary>
		private const float Y_SPACING = 120;
		private const float X_SPACING = 120;
		/// <summary>
		/// Two distances on the same level closer than this are pushed to the next level so their
		/// labels do not collide. For example, 1000 and 1100 differ by 100, which is under 150, so
		/// the second goes to level 1.
		/// </summary>
		private const float LOWEST_SPACING = 150;
		/// <summary>
		/// The on-screen font size. It is divided by the magnification so text keeps a constant
		/// screen size. For example, magnification 2 gives 6.
		/// </summary>
		private const int FONT_SIZE = 12;

		private float lastPointHorizontal;
		
		public enum Sides {
			NORTH,
			EAST,
			SOUTH,
			WEST
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public DrawingDimensions() {
			objectDimensions = new List<ObjectDimensions>();
			lastPointHorizontal = -1;
		}
		
		/// <summary>
		/// Appends an given object dimension to this object
		/// </summary>
		/// <param name="objectDimension"></param>
		public void addObjectDimension(ObjectDimensions objectDimension) {
			this.objectDimensions.Add(objectDimension);
		}

		/// <summary>
		/// Removes all dimensions that don't belong to any object.
		/// </summary>
		public void removeEmpty() {
			
			// The index is stepped back after each RemoveAt so the element that moves into slot i
			// is checked too. Without that, two empty entries in a row would leave the second in
			// place.
			for (int i = 0; i < this.objectDimensions.Count; i++) {
				if (i > this.objectDimensions.Count - 1) {
					break;
				}
				if (this.objectDimensions[i].isEmpty()) {
					this.objectDimensions.RemoveAt(i);
					i--;
				}
			}
			
			// Runs after empty objects are gone so every object left has at least one dimension
			// for the extremes and the centroid.
			foreach (ObjectDimensions dimensions in this.objectDimensions) {
				dimensions.removeDuplicates();
			}
		}

		/// <summary>
		/// Flips all of the vertical data from objects so dimensioning can draw from the bottom up rather than top
		/// down, which would cause dimension text to overlap
		/// </summary>
		/// <param name="highestV">The greatest y vertical</param>
		private void invertVerticalValues(float highestV) {
			// This overwrites the stored values, so calling it twice flips them back. draw calls
			// it on each top-down pass.
			foreach (ObjectDimensions objectDimension in this.objectDimensions) {
				foreach (Dimension dimension in objectDimension.dimensions) {
					// For example, with highestV 3000 a point at 500 becomes 2500 and the top edge
					// becomes 0.
					dimension.verticalDimension = highestV - dimension.verticalDimension;
				}
			}
		}
		
		/// <summary>
		/// Shifts all objects in the world up by the lowest y-axis so we can start dimensioning there.
		/// </summary>
		private void zeroBaseVertical() {
			// The -1 returned for "no data" is below 0 and would trigger the shift below.
			float lowestV = this.lowestVertical();
			//If we don't go under 0 vertically we don't need to start shifting objects up or down.
			if (lowestV >= 0) {
				return;
			}
			
			foreach (ObjectDimensions objectDimension in this.objectDimensions) {
				foreach (Dimension dimension in objectDimension.dimensions) {
					dimension.verticalDimension -= this.lowestVertical();
				}
			}
		}
		
		/// <summary>
		/// Removes the greatest and lowest horizontal values, since we dimension around everything (two things woudld
		/// have the same value)
		/// </summary>
		public void removeHorizontalExtremes() {
			// Both extremes are found before anything is removed. Recomputing between the two
			// removals would find a new extreme.
			float lowestH = this.lowestHorizontal();
			float highestH = this.highestHorizontal();
			
			foreach (ObjectDimensions objectDimension in this.objectDimensions) {
				objectDimension.removeValueHorizontal(lowestH);
				objectDimension.removeValueHorizontal(highestH);
			}
		}

		/// <summary>
		/// Finds the lowest X point amongst all of the dimensions
		/// </summary>
		/// <returns>The lowest X value amongst dimensions</returns>
		public float lowestHorizontal() {
			// -1 doubles as the "nothing yet" marker. An empty list returns -1, and a real value
			// of exactly -1 is treated as unset and replaced by the next value.
			float lowestH = -1;
			foreach (ObjectDimensions objectDimension in this.objectDimensions) {
				float temp = objectDimension.lowestHorizontal();
				if (temp < lowestH || lowestH == -1) {
					lowestH = temp;
				}
			}
			return lowestH;
		}

		/// <summary>
		/// Finds the greatest X value amongst dimensions
		/// </summary>
		/// <returns>The greatest X value amongst dimensions</returns>
		public float highestHorizontal() {
			// Same -1 sentinel as lowestHorizontal.
			float highestH = -1;
			foreach (ObjectDimensions objectDimension in this.objectDimensions) {
				float temp = objectDimension.highestHorizontal();
				if (temp > highestH || highestH == -1) {
					highestH = temp;
				}
			}
			return highestH;
		}
		
		/// <summary>
		/// Finds the lowest Y value amongst dimensions
		/// </summary>
		/// <returns>The lowest Y value amongst dimensions</returns>
		public float lowestVertical() {
			// Same -1 sentinel. zeroBaseVertical and draw depend on it.
			float lowestV = -1;
			foreach (ObjectDimensions objectDimension in this.objectDimensions) {
				float temp = objectDimension.lowestVertical();
				if (temp < lowestV || lowestV == -1) {
					lowestV = temp;
				}
			}
			return lowestV;
		}

		/// <summary>
		/// Finds the greatest Y value amongst dimensions
		/// </summary>
		/// <returns>The greatest Y value amongst dimensions</returns>
		public float highestVertical() {
			// Same -1 sentinel as lowestVertical.
			float highestV = -1;
			foreach (ObjectDimensions objectDimension in this.objectDimensions) {
				float temp = objectDimension.highestVertical();
				if (temp > highestV || highestV == -1) {
					highestV = temp;
				}
			}
			return highestV;
		}

		/// <summary>
		/// Decides whether to draw dimensions left or right of an object.
		/// </summary>
		/// <param name="centroid">The centroid to use</param>
		/// <param name="lowestHorizontal">The lowest horizontal</param>
		/// <param name="highestHorizontal">The highest horizontal</param>
		/// <returns></returns>
		private Sides calculateSideHorizontal(Vec2 centroid, float lowestHorizontal, float highestHorizontal) {
			// If the centroid is closer to the low edge the result is EAST, which drawEast places
			// at lowestHorizontal minus the padding. If it is closer to the high edge, or exactly
			// in the middle, the result is WEST at the high edge.
			if (centroid.X - lowestHorizontal < highestHorizontal - centroid.X) {
				return Sides.EAST;
			} else {
				return Sides.WEST;
			}
		}

		/// <summary>
		/// Decides whether to draw dimensions above or below an object.
		/// </summary>
		/// <param name="centroid">The centroid to use</param>
		/// <param name="lowestVertical">The lowest vertical</param>
		/// <param name="highestVertical">The highest vertical</param>
		/// <returns></returns>
		private Sides calculateSideVertical(Vec2 centroid, float lowestVertical, float highestVertical) {
			// A centroid further from the low edge, so nearer the top, goes NORTH. A tie goes
			// SOUTH.
			if (centroid.Y - lowestVertical > highestVertical - centroid.Y) {
				return Sides.NORTH;
			} else {
				return Sides.SOUTH;
			}
		}

		/// <summary>
		/// Main dimensioning rendering function
		/// </summary>
		/// <param name="g">The graphics object to draw the dimensions on</param>
		/// <param name="magnification">The magnification we're currently zoomed in at</param>
		/// <param name="topDown">If we're showing a top down view or not</param>
		public void draw(Graphics g, float magnification, bool topDown = false) {
			// The extremes are read before the top-down flip. Only the vertical ones are read
			// again after it, because the flip does not touch horizontal values.
			float lowestHorizontal = this.lowestHorizontal();
			float highestHorizontal = this.highestHorizontal();
			float lowestVertical = this.lowestVertical();
			float highestVertical = this.highestVertical();

			// In this mode the stored vertical values are inverted and shifted, and g keeps the
			// translation after this method returns.
			if (topDown) {
				//Top down dimensioning requires us to flip all of the y-values around so we can draw the dimensions from
				//the bottom up rather than from the top down, which would cause dimensions to overlap.
				g.TranslateTransform(0, highestVertical);
				// The invert must come before zeroBaseVertical, because the shift is worked out
				// from the inverted values.
				this.invertVerticalValues(highestVertical);
				this.zeroBaseVertical();
				lowestVertical = this.lowestVertical();
				highestVertical = this.highestVertical();
			}

			List<DimensionPointLevel> northPoints = new List<DimensionPointLevel>();
			List<DimensionPointLevel> southPoints = new List<DimensionPointLevel>();
			List<DimensionPointLevel> eastPoints = new List<DimensionPointLevel>();
			List<DimensionPointLevel> westPoints = new List<DimensionPointLevel>();

			// Each object adds lines to exactly one horizontal side and one vertical side. The
			// four lists collect distances across all objects so labels on one side can be stacked
			// and measured against each other.
			foreach (ObjectDimensions objectDimension in this.objectDimensions) {
				Vec2 centroid = objectDimension.centroid();

				/*
				The way this setup works is that for every object we calculate the side we should show the dimensions on
				and then we split the render up differently for west, east, or north and south, even though they're 
				essentially the same.
				*/
				Sides sideHorizontal = this.calculateSideHorizontal(centroid, lowestHorizontal, highestHorizontal);
				Sides sideVertical = this.calculateSideVertical(centroid, lowestVertical, highestVertical);

				switch (sideHorizontal) {
					case Sides.EAST:
						drawEast(g, objectDimension, lowestVertical, lowestHorizontal, ref eastPoints);
						break;
					case Sides.WEST:
						drawWest(g, objectDimension, lowestVertical, highestHorizontal, ref westPoints);
						break;
				}

				switch (sideVertical) {
					case Sides.NORTH:
						drawNorth(g, objectDimension, lowestHorizontal, highestVertical, ref northPoints);
						break;
					case Sides.SOUTH:
						drawSouth(g, objectDimension, lowestHorizontal, lowestVertical, ref southPoints);
						break;
				}
			}

			//Renders the actual string of dimensions and padding between two things for all four sides. 
			//Top-left is always (0,0)
			renderDimensionLabelsHorizontal(g, northPoints, (int)Math.Round(lowestHorizontal), 
				(int)Math.Round(-highestVertical - DIMENSION_PADDING), -1, magnification);
			renderDimensionLabelsHorizontal(g, southPoints, (int)Math.Round(lowestHorizontal),
				(int)Math.Round(lowestVertical + DIMENSION_PADDING), 1, magnification);
			renderDimensionLabelsVertical(g, eastPoints, (int)Math.Round(lowestHorizontal - DIMENSION_PADDING),
				(int)Math.Round(-lowestVertical), -1, magnification);
			renderDimensionLabelsVertical(g, westPoints, (int)Math.Round(highestHorizontal + DIMENSION_PADDING),
				(int)Math.Round(-lowestVertical), 1, magnification);
		}

		/// <summary>
		/// Renders horizontal dimension padding and distance values
		/// </summary>
		/// <param name="g">Graphics object to draw on</param>
		/// <param name="points">List of all dimension points and their depths</param>
		/// <param name="x">The lowest horizontal value</param>
		/// <param name="y">The starting y value</param>
		/// <param name="dimensionDirection">The offset we draw the dimensions at based on depth</param>
		/// <param name="magnification">The magnification we are currently zoomed in at so we can keep fonts normalized.</param>
		private void renderDimensionLabelsHorizontal(Graphics g, List<DimensionPointLevel> points, int x, int y, 
			int dimensionDirection, float magnification) {

			// Sorting by distance lets each label show the gap from the previous point on the same
			// level rather than from the origin. For example, level-0 points 600 and 1000 give the
			// labels "600", centered at 300, and "400", centered at 800.
			points.Sort();
			Dictionary<int, DimensionPointLevel> lastPoints = new Dictionary<int, DimensionPointLevel>();

			foreach (DimensionPointLevel point in points) {
				DimensionPointLevel lastPoint;

				// Each level keeps its own chain, so a level-1 point is measured from the last
				// level-1 point and not from a nearer level-0 one.
				if (lastPoints.ContainsKey(point.level)) {
					lastPoint = lastPoints[point.level];
				} else {
					lastPoint = new DimensionPointLevel(0.0f, point.level);
				}
				
				int yDim = y;
				// Levels move away from the furniture. A direction of -1 moves them up for north
				// and 1 moves them down for south.
				yDim = (int) Math.Round(yDim + point.level*Y_SPACING*2*dimensionDirection);
				//The first point on each depth is measured from 0.
				float middle = (point.dist - lastPoint.dist)/2 + lastPoint.dist;
				float dist = point.dist - lastPoint.dist;

				//Normalized font sizing
				int fontSize = (int)Math.Round(FONT_SIZE / magnification);
				Font font = new Font("Arial", fontSize);
				SizeF textSizeF = g.MeasureString(dist.ToString(), font);
				
				g.DrawString(dist.ToString(), font, Brushes.Black, 
					new Point((int)Math.Round(x + middle - textSizeF.Width/2), yDim));
				// This must happen after the label is drawn so the next point on this level
				// measures from this one.
				lastPoints[point.level] = point;
			}
		}

		/// <summary>
		/// Draws vertical dimension values at a specific depth.
		/// </summary>
		/// <param name="g"> Graphics object to draw on</param>
		/// <param name="points">The list of dimension distance points to use.</param>
		/// <param name="x">The starting x value</param>
		/// <param name="y">The starting y value</param>
		/// <param name="dimensionDirection">The depth offset based on</param>
		/// <param name="magnification">The magnification we're currently at so we have normalized fonts.</param>
		private void renderDimensionLabelsVertical(Graphics g, List<DimensionPointLevel> points, int x, int y, 
			int dimensionDirection, float magnification) {
			// Same per-level gap chaining as renderDimensionLabelsHorizontal, rotated for the east
			// and west sides.
			points.Sort();
			Dictionary<int, DimensionPointLevel> lastPoints = new Dictionary<int, DimensionPointLevel>();

			foreach (DimensionPointLevel point in points) {
				DimensionPointLevel tempPoint;

				if (lastPoints.ContainsKey(point.level)) {
					tempPoint = lastPoints[point.level];
				} else {
					tempPoint = new DimensionPointLevel(0.0f, point.level);
				}

				int xDim = x;
				xDim = (int)Math.Round(xDim + (point.level * X_SPACING*2 * dimensionDirection));

				// y is the negated lowest vertical, so subtracting middle moves up the side as
				// distance grows.
				float middle = (point.dist - tempPoint.dist) / 2 + tempPoint.dist;
				float dist = point.dist - tempPoint.dist;

				int fontSize = (int)Math.Round(FONT_SIZE / magnification);
				Font font = new Font("Arial", fontSize);
				SizeF textSizeF = g.MeasureString(dist.ToString(), font);

				// The origin is moved to the label position before rotating, so the text turns
				// about its own corner and not about the plan origin.
				g.TranslateTransform(xDim, (int)Math.Round(y - middle - (textSizeF.Width / 2)));
				g.RotateTransform(90);
				g.DrawString(dist.ToString(), font, Brushes.Black, new Point(0, 0));
				// The rotation and the translation are undone in reverse order so g is left as it
				// was for the next label and for later drawing.
				g.RotateTransform(-90);
				g.TranslateTransform(-xDim, -(int)Math.Round(y - middle - (textSizeF.Width / 2)));

				lastPoints[point.level] = point;
			}
		}
		
		/// <summary>
		/// Gets the dimension level/depth the object related to the dimensions should draw on.
		/// </summary>
		/// <param name="category">The category we're searching in</param>
		/// <returns></returns>
		public int getDimensionLevelBedroom(string category) {
			switch (category) {
				case "Chests":
					return 0;
				case "Cabinets":
					return 0;
				case "Wardrobes":
					return 0;
				case "Bridging Units":
					return 1;
				case "Beds":
					return 0;
				case "Accessories":
					return 0;
				case "Miscellaneous":
					return 0;
				case "Sliding Doors":
					return 0;
				default:
					return 0;
			}
		}

		public int getDimensionLevelKitchen(string category) {
			return 0;
		}	
		
		public int getDimensionLevelBathroom(string category) {
			return 0;
		}

		/// <summary>
		/// Basically checks to see if the distance we want to add to the dimensions is within a certain padding of any 
		/// other dimensions. If so, it draws them on another level.
		/// </summary>
		/// <param name="dist">The distance we're checking</param>
		/// <param name="sidePoints">The list of all side points drawing on that side.</param>
		/// <param name="category">The category of the asset we are checking</param>
		/// <param name="level">The level we are on</param>
		/// <returns></returns>
		public int getDimensionLevel(float dist, ref List<DimensionPointLevel> sidePoints, 
			string category, int level = 0) {
			// For the three named software types the level comes from the category alone and the
			// function returns here, so the spacing check below runs only for other types.
			switch (LORDETRA.modMain.softwareType()) {
				case "Bedroom":
					return getDimensionLevelBedroom(category);
				case "Bathroom":
					return getDimensionLevelBathroom(category);
				case "Kitchen":
					return getDimensionLevelKitchen(category);
				default:
					break;
			}
			
			
			foreach (DimensionPointLevel point in sidePoints) {
				// This is the absolute difference of the two distances. An equal distance
				// (difference 0) is allowed to share the level, because it becomes the same label.
				if (point.level == level && Math.Sqrt(Math.Pow(dist - point.dist, 2)) < LOWEST_SPACING && 
					Math.Sqrt(Math.Pow(dist - point.dist, 2)) != 0) {
							level++;
							// Moves up one level and rechecks all points from the start, so the
							// result is the first level with no near neighbour. Each step moves to
							// an unused level, so this ends once the level exceeds every level in
							// the list.
							return getDimensionLevel(dist, ref sidePoints, "", level);
				}
			}
				
			return level;
		}
		
		/// <summary>
		/// Checks distance and dimension depth against all points.
		/// </summary>
		/// <param name="level">The level we are searching</param>
		/// <param name="dist">The dimension value we are using</param>
		/// <param name="points">The list of side points we are searching through</param>
		/// <returns></returns>
		private bool distanceInList(int level, float dist, ref List<DimensionPointLevel> points) {
			foreach (DimensionPointLevel point in points) {
				// Exact match on both the distance and the level keeps one entry per label. The
				// same distance on a different level still gets its own label.
				if (dist == point.dist && level == point.level) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Draws the horizontal dimension lines from the lowest horizontal extreme.
		/// </summary>
		/// <param name="g">Graphics object to draw on</param>
		/// <param name="objectDimension">The dimensions of the object we're drawing from</param>
		/// <param name="lowestHorizontal">The lowest horizontal dimension value</param>
		/// <param name="y">The starting y-value</param>
		/// <param name="sidePoints">The list of points along the entire side</param>
		/// <param name="dimensionDirection">The dimension depth offset to calculate which pixels to draw down or up.</param>
		public void drawHorizontal(Graphics g, ObjectDimensions objectDimension, float lowestHorizontal, int y, 
			ref List<DimensionPointLevel> sidePoints, int dimensionDirection) {
			foreach (Dimension dimension in objectDimension.dimensions) {
				Vec3 loc1 = new Vec3((float) Math.Round(lowestHorizontal), 0, 0);
				Vec3 loc2 = new Vec3((float) Math.Round(dimension.horizontalDimension), 0, 0);

				// Only x is set, so this is the absolute difference of the two rounded positions.
				// For example, 120.4 and 980.6 give |120 - 981| = 861.
				float distance = (loc1 - loc2).magnitude();
				if (distance == 0) {
					continue;
				}
				
				// The level must be decided before the distance is added to sidePoints, or the
				// distance would be compared with itself.
				int dimensionLevel = getDimensionLevel(distance, ref sidePoints, objectDimension.category);
				var yDim = y;
				yDim = (int)Math.Round(yDim + dimensionLevel*Y_SPACING*2*dimensionDirection);
				
				// Draws the dimension line and the small up/down perpendiculars.
				g.DrawLine(Pens.Black, new Point((int)Math.Round(lowestHorizontal), yDim), 
					new Point((int)Math.Round(dimension.horizontalDimension), yDim));
				g.DrawLine(Pens.Black, new Point((int)Math.Round(lowestHorizontal), (int)Math.Round(yDim + Y_SPACING)), 
					new Point((int)Math.Round(lowestHorizontal), (int)Math.Round(yDim - Y_SPACING)));
				g.DrawLine(Pens.Black, new Point((int)Math.Round(dimension.horizontalDimension), (int)Math.Round(yDim + Y_SPACING)),
					new Point((int)Math.Round(dimension.horizontalDimension), (int)Math.Round(yDim - Y_SPACING)));

				if (!distanceInList(dimensionLevel, distance, ref sidePoints)) {
					sidePoints.Add(new DimensionPointLevel(distance, dimensionLevel));
				}
				
			}
		}

		/// <summary>
		/// Draws the vertical dimension lines from the lowest vertical extreme.
		/// </summary>
		/// <param name="g">Graphics object we are drawing on</param>
		/// <param name="objectDimension">The object dimension we are drawing based on</param>
		/// <param name="lowestVertical">The lowestVertical extreme on which to draw</param>
		/// <param name="x">The starting x value</param>
		/// <param name="sidePoints">The list of all points along the side</param>
		/// <param name="dimensionDirection">The depth offset to calculate which pixels to draw right or left</param>
		public void drawVertical(Graphics g, ObjectDimensions objectDimension, float lowestVertical, int x, 
			ref List<DimensionPointLevel> sidePoints, int dimensionDirection) {
			foreach (Dimension dimension in objectDimension.dimensions) {
				Vec3 loc1 = new Vec3((float) Math.Round(lowestVertical), 0, 0);
				Vec3 loc2 = new Vec3((float) Math.Round(dimension.verticalDimension), 0, 0);
				
				float distance = (loc1 - loc2).magnitude();
				if (distance == 0) {
					continue;
				}

				//Gets what level this point should draw on.
				int dimensionLevel = getDimensionLevel(distance, ref sidePoints, objectDimension.category);
				int xDim = x;
				xDim = (int)Math.Round(xDim + dimensionLevel * X_SPACING*2 * dimensionDirection);

				// Draws the dimension line and the small left/right perpendiculars.
				g.DrawLine(Pens.Black, new Point(xDim, (int)Math.Round(-lowestVertical)), 
					new Point(xDim, (int)Math.Round(-dimension.verticalDimension)));
				g.DrawLine(Pens.Black, new Point((int)Math.Round(xDim - X_SPACING), (int)Math.Round(-lowestVertical)), 
					new Point((int)Math.Round(xDim + X_SPACING), (int)Math.Round(-lowestVertical)));
				g.DrawLine(Pens.Black, new Point((int)Math.Round(xDim - X_SPACING), (int)Math.Round(-dimension.verticalDimension)),
					new Point((int)Math.Round(xDim + X_SPACING), (int)Math.Round(-dimension.verticalDimension)));
				
				if (!distanceInList(dimensionLevel, distance, ref sidePoints)) {
					sidePoints.Add(new DimensionPointLevel(distance, dimensionLevel));
				}
			}
		}
		
		/// <summary>
		/// Draws on the top side
		/// </summary>
		/// <param name="g">The graphics object to draw on</param>
		/// <param name="objectDimension">The object dimensions to base the drawing on</param>
		/// <param name="lowestHorizontal">The lowest horizontal extreme</param>
		/// <param name="highestVertical">The highest vertical extreme</param>
		/// <param name="northPoints">All points along the top side</param>
		public void drawNorth(Graphics g, ObjectDimensions objectDimension, float lowestHorizontal, 
			float highestVertical, ref List<DimensionPointLevel> northPoints) {
			//Find the greatest vertical and move the starting dimension draw point up by that much.
			int y = (int)Math.Round(-highestVertical - DIMENSION_PADDING);
			this.drawHorizontal(g, objectDimension, lowestHorizontal, y, ref northPoints, -1);
		}

		/// <summary>
		/// Draws on the east side
		/// </summary>
		/// <param name="g">The graphics objec to draw on</param>
		/// <param name="objectDimension">The object dimensions to base the drawing on</param>
		/// <param name="lowestVertical">The lowest vertical extreme</param>
		/// <param name="lowestHorizontal">The lowest horizontal extreme</param>
		/// <param name="eastPoints">All points along the east side</param>
		public void drawEast(Graphics g, ObjectDimensions objectDimension, float lowestVertical, 
			float lowestHorizontal, ref List<DimensionPointLevel> eastPoints) {
			// East lines are drawn left of the lowest horizontal extreme.
			int x = (int)Math.Round(lowestHorizontal - DIMENSION_PADDING);
			this.drawVertical(g, objectDimension, lowestVertical, x, ref eastPoints, -1);
		}

		/// <summary>
		/// Draws on the south side
		/// </summary>
		/// <param name="g">The graphics object to draw on</param>
		/// <param name="objectDimension">The object dimensions to base the drawing on</param>
		/// <param name="lowestHorizontal">The lowest horizontal extreme</param>
		/// <param name="lowestVertical">The lowest vertical extreme</param>
		/// <param name="southPoints">All points along the south side</param>
		public void drawSouth(Graphics g, ObjectDimensions objectDimension, float lowestHorizontal, 
			float lowestVertical, ref List<DimensionPointLevel> southPoints) {
			int y = (int)Math.Round(lowestVertical + DIMENSION_PADDING);
			this.drawHorizontal(g, objectDimension, lowestHorizontal, y, ref southPoints, 1);
		}

		/// <summary>
		/// Draws on the west side
		/// </summary>
		/// <param name="g">The graphics object to draw on</param>
		/// <param name="objectDimension">The object dimensions to base the drawing on.</param>
		/// <param name="lowestVertical">The lowest vertical extreme</param>
		/// <param name="highestHorizontal">The highest horizontal extreme</param>
		/// <param name="westPoints">All points along the west side</param>
		public void drawWest(Graphics g, ObjectDimensions objectDimension, float lowestVertical, 
			float highestHorizontal, ref List<DimensionPointLevel> westPoints) {
			// West lines are drawn right of the highest horizontal extreme.
			int x = (int) Math.Round(highestHorizontal + DIMENSION_PADDING);
			this.drawVertical(g, objectDimension, lowestVertical, x, ref westPoints, 1);
		}
	}
}

namespace LORDETRA {
	/// <summary>
	/// Class that renders images on the planner
	/// </summary>
	public class ImagePreviewComponent : PlannerPreviewComponent {
		private Image image;
		private string filename;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bounds"></param>
		/// <param name="scale"></param>
		/// <param name="renderDelegateFunc"></param>
		/// <param name="image"></param>
		/// <param name="filename"></param>
		public ImagePreviewComponent(Rectangle bounds, Vec2 scale, PlannerPreviewComponent.renderDelegate renderDelegateFunc, 
			Image image, string filename) : base(bounds, scale, renderDelegateFunc) {

			this.image = image;
			this.filename = filename;
		}

		/// <summary>
		/// Renders the image on the planner
		/// </summary>
		/// <param name="g">Graphics object to draw on</param>
		/// <param name="zoomInImage">Image of the zoom-in control</param>
		/// <param name="zoomOutImage">Image of the zoom-out control</param>
		/// <param name="visibleImage">Image of the delete visible control</param>
		public void render(Graphics g, Image zoomInImage, Image zoomOutImage, Image visibleImage) {
			// The image is drawn at 0,0, so startRender is expected to move g to this component's
			// position. It must run before drawing, and endRender must run after it.
			this.startRender(g);
			
			g.DrawImage(this.image, 0, 0);

			this.endRender(g, zoomInImage, zoomOutImage, visibleImage);
		}

		public string getFilename() {
			return this.filename;
		}
	}
}

namespace LORDETRA {
	/// <summary>
	/// Class that renders text on the planner.
	/// </summary>
	public class LabelPreviewComponent : PlannerPreviewComponent {
		private string text;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bounds"></param>
		/// <param name="scale"></param>
		/// <param name="renderDelegateFunc"></param>
		/// <param name="text"></param>
		public LabelPreviewComponent(Rectangle bounds, Vec2 scale, PlannerPreviewComponent.renderDelegate renderDelegateFunc, 
			string text) : base(bounds, scale, renderDelegateFunc) {
			
			this.text = text;
		}

		/// <summary>
		/// Renders the text on the planner
		/// </summary>
		/// <param name="g">Graphics object to draw on</param>
		/// <param name="zoomInImage">Image of the zoom-in control</param>
		/// <param name="zoomOutImage">Image of the zoom-out control</param>
		/// <param name="visibleImage">Image of the delete visible control</param>
		public void render(Graphics g, Image zoomInImage, Image zoomOutImage, Image visibleImage) {
			// A new Font is made on every render.
			g.DrawString(this.text, new Font("Arial", 12), Brushes.Black, new Point(this.bounds.X, this.bounds.Y));
			if (this.over) {
				g.DrawRectangle(Pens.Blue, this.bounds);
				// The 30x30 delete control sits just left of the bounds. hitTestDeleteControl
				// tests this same square, so the two must change together.
				g.DrawImage(visibleImage, this.bounds.X - 30, this.bounds.Y,
				            30, 30);
			}
		}

		/// <summary>
		/// Checks if the x and y are in the bounds for hit testing.
		/// </summary>
		/// <param name="x">The x location to test against.</param>
		/// <param name="y">The y location to test against.</param>
		/// <returns></returns>
		public bool hitTest(int x, int y) {
			// The width is widened by 30 to take in the delete control on the left.
			RectangleF testBounds = new RectangleF(this.bounds.X, this.bounds.Y,
				(this.bounds.Width + 30) * this.scale.X, this.bounds.Height * this.scale.Y);

			// Shifting x by 30 instead of moving the rectangle has the same effect, so a point up
			// to 30 units left of the bounds still counts as a hit.
			int testX = x + 30;

			if (testX > testBounds.X && testX < (testBounds.X + testBounds.Width) && y > testBounds.Y &&
			    y < (testBounds.Y + testBounds.Height)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Tests the bounds to see if they fall within the delete visible control 'X'
		/// </summary>
		/// <param name="x">The x location to test against</param>
		/// <param name="y">The y location to test against</param>
		/// <returns></returns>
		public bool hitTestDeleteControl(int x, int y) {
			Point rectangle = new Point();
			rectangle.X = this.bounds.X - 30;
			rectangle.Y = this.bounds.Y;

			// The edges are exclusive, so a click exactly on the square's border misses.
			if (x > rectangle.X && x < rectangle.X + 30 && y > rectangle.Y
			    && y < rectangle.Y + 30) {
				return true;
			} else {
				return false;
			}
		}

		public string getText() {
			return this.text;
		}
	}
}

namespace LORDETRA {
	/// <summary>
	/// One point of a drawn line. The line runs from this point to the previous one, and the first
	/// point has none, so it draws only its hover box.
	/// </summary>
	public class LinePointPreviewComponent : PlannerPreviewComponent {
		private LinePointPreviewComponent lastPoint;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bounds"></param>
		/// <param name="scale"></param>
		/// <param name="renderDelegateFunc"></param>
		/// <param name="lastActivePoint"></param>
		public LinePointPreviewComponent(Rectangle bounds, Vec2 scale, PlannerPreviewComponent.renderDelegate renderDelegateFunc,
			ref LinePointPreviewComponent lastActivePoint) : base(bounds, scale, renderDelegateFunc) {
			this.lastPoint = null;
			this.lastPoint = lastActivePoint;
		}
		
		/// <summary>
		/// Renders the line on the planner.
		/// </summary>
		/// <param name="g">Graphics object to draw on</param>
		/// <param name="zoomInImage">Image of the zoom-in control</param>
		/// <param name="zoomOutImage">Image of the zoom-out control</param>
		/// <param name="visibleImage">Image of the delete visible control</param>
		public void render(Graphics g, Image zoomInImage, Image zoomOutImage, Image visibleImage) {
			if (this.lastPoint != null) {
				g.DrawLine(Pens.Black, this.bounds.X, this.bounds.Y, this.lastPoint.bounds.X, this.lastPoint.bounds.Y);
			}
			
			if (this.over) {
				// This point's bounds X and Y are treated as the center, so the hover box is
				// offset by half the size.
				g.DrawRectangle(Pens.Blue, (int)Math.Round(this.bounds.X - (this.bounds.Width / 2.0)), 
					(int)Math.Round(this.bounds.Y - (this.bounds.Height / 2.0)), this.bounds.Width,
				            this.bounds.Height);

				g.DrawImage(visibleImage, (int)Math.Round(this.bounds.X - (this.bounds.Width / 2.0)) - 30,
				            (int)Math.Round(this.bounds.Y - (this.bounds.Height / 2.0)), 30,
				            30);
			}
		}

		/// <summary>
		/// Tests if the x,y is equal within the bounds of the rectangle.
		/// </summary>
		/// <param name="x">The x location to test against.</param>
		/// <param name="y">The y location to test against.</param>
		/// <returns></returns>
		public bool hitTest(int x, int y) {
			RectangleF testBounds = new RectangleF(this.bounds.X, this.bounds.Y,
			                                             (this.bounds.Width + 30) * this.scale.X,
			                                             this.bounds.Height * this.scale.Y);

			// Adding half the widened size turns a center-based test into the corner-based
			// rectangle check below.
			int testX = (int)Math.Round(x + (testBounds.Width / 2));
			int testY = (int)Math.Round(y + (testBounds.Height / 2));
			
			if (testX > testBounds.X && testX < (testBounds.X + testBounds.Width) && testY > testBounds.Y &&
			    testY < (testBounds.Y + testBounds.Height)) {
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Tests the bounds to see if they fall within the delete visible control 'X'
		/// </summary>
		/// <param name="x">The x location to test against</param>
		/// <param name="y">The y location to test against</param>
		/// <returns></returns>
		public bool hitTestDeleteControl(int x, int y) {
			Point rectangle = new Point();
			// The same square that render draws for the delete control, left of the centered box.
			rectangle.X = (int)Math.Round(this.bounds.X - (this.bounds.Width / 2.0)) - 30;
			rectangle.Y = (int)Math.Round(this.bounds.Y - (this.bounds.Height / 2.0));

			if (x > rectangle.X && x < rectangle.X + 30 && y > rectangle.Y
			    && y < rectangle.Y + 30) {
				return true;
			} else {
				return false;
			}
		}

		public LinePointPreviewComponent getLastPoint() {
			return this.lastPoint;
		}

		public void setLastPoint(ref LinePointPreviewComponent linePoint) {
			this.lastPoint = linePoint;
		}
	}
}

namespace LORDETRA {
	/// <summary>
	/// The reference points of one placed asset, plus the category that picks its stacking level.
	/// </summary>
	public class ObjectDimensions {
		/// <summary>
		/// List of the dimensions belonging to this object
		/// </summary>
		public List<Dimension> dimensions;
		/// <summary>
		/// The category this dimension object belongs to
		/// </summary>
		public string category;
		
		public ObjectDimensions() {
			this.dimensions = new List<Dimension>();
		}
		
		/// <summary>
		/// Appends a dimension to this dimension object
		/// </summary>
		/// <param name="dimension">The dimension object to append</param>
		public void addDimension(Dimension dimension) {
			this.dimensions.Add(dimension);
		}
		
		/// <summary>
		/// Finds the lowest X point amongst all dimensions.
		/// </summary>
		/// <returns>Returns the lowest X point.</returns>
		public float lowestHorizontal() {
			// Same -1 sentinel as in DrawingDimensions. An empty object returns -1 from all four
			// extremes.
			float lowestH = -1;
			foreach(Dimension dimension in this.dimensions) {
				if (dimension.horizontalDimension < lowestH || lowestH == -1) {
					lowestH = dimension.horizontalDimension;
				}
			}
			
			return lowestH;
		}

		/// <summary>
		/// Finds the highest X point amongst all dimensions.
		/// </summary>
		/// <returns>Returns the highest X point.</returns>
		public float highestHorizontal() {
			float highestH = -1;
			foreach (Dimension dimension in this.dimensions) {
				if (dimension.horizontalDimension > highestH || highestH == -1) {
					highestH = dimension.horizontalDimension;
				}
			}

			return highestH;
		}
		
		/// <summary>
		/// Removes all dimensions with a given horizontal value
		/// </summary>
		/// <param name="value">The horizontal value to remove</param>
		public void removeValueHorizontal(float value) {
			// Matches are gathered first because removing from the list while enumerating it with
			// foreach would throw.
			List<Dimension> tempDimensions = new List<Dimension>();
			
			foreach (Dimension dimension in this.dimensions) {
				if (dimension.horizontalDimension == value) {
					tempDimensions.Add(dimension);
				}
			}
			
			foreach (Dimension dimension in tempDimensions) {
				this.dimensions.Remove(dimension);
			}
		}

		/// <summary>
		/// Finds the lowest Y point amongst all dimensions.
		/// </summary>
		/// <returns>Returns the lowest Y point.</returns>
		public float lowestVertical() {
			float lowestV = -1;
			foreach (Dimension dimension in this.dimensions) {
				if (dimension.verticalDimension < lowestV || lowestV == -1) {
					lowestV = dimension.verticalDimension;
				}
			}

			return lowestV;
		}

		/// <summary>
		/// Finds the highest Y point amongst all dimensions.
		/// </summary>
		/// <returns>Returns the highest Y point.</returns>
		public float highestVertical() {
			float highestV = -1;
			foreach (Dimension dimension in this.dimensions) {
				if (dimension.verticalDimension > highestV || highestV == -1) {
					highestV = dimension.verticalDimension;
				}
			}

			return highestV;
		}

		public bool isEmpty() {
			if (this.dimensions.Count == 0) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// The center of the bounding box of the points, not the mean of the points. For example, x
		/// values 0, 10 and 100 give 50.
		/// </summary>
		public Vec2 centroid() {
			Vec2 centroid = new Vec2();
			centroid.X = (this.lowestHorizontal() + this.highestHorizontal())/2;
			centroid.Y = (this.lowestVertical() + this.highestVertical())/2;
			return centroid;
		}
		
		/// <summary>
		/// Removes duplicate dimensions associated with this object.
		/// </summary>
		public void removeDuplicates() {
			// A point is removed if any other point equals it. This leaves the last copy of each
			// duplicate group: with two equal points, the first is removed and the survivor finds
			// no match.
			for (int i = 0; i < this.dimensions.Count; i++) {
				if (i > this.dimensions.Count - 1) {
					return;
				}
				Dimension compareDimension = this.dimensions[i];
				foreach (Dimension dimension in this.dimensions) {
					if (dimension != compareDimension && compareDimension.Equals(dimension)) {
						// The break leaves the foreach at once, because changing the list would
						// make the enumerator throw on its next step. The i-- rechecks the element
						// that moved into slot i.
						this.dimensions.RemoveAt(i);
						i--;
						break;
					}
				}
					
			}
		}
	}
}
