/*
 * Holds a wall's size, angle, inside and outside point pairs, and its door, window and tile
 * entries for XML storage. The CWall constructor passes the wall's arrays and collections to the
 * main constructor, which wraps each item in an entry. The XML constructor reads only the four
 * numbers, leaving the public lists for the caller to fill. ToCWall rebuilds a CWall, and
 * SaveEntry writes a Wall element with Points, Doors, Windows and Tiles children. WallPoint stores
 * one inside and outside coordinate pair with an index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace LORDETRA.IO
{

    public class WallEntry : BaseEntry
    {
        /// <summary>
        /// Stored as double, but narrowed to float again in ToCWall.
        /// </summary>
        public double height;
        public double width;
        public double length;
        public double angle;
        /// <summary>
        /// Inside and outside pairs in wall order; the XML constructor leaves this and the three
        /// lists below empty.
        /// </summary>
        public List<WallPoint> points = new List<WallPoint>();
        public List<DoorEntry> doors = new List<DoorEntry>();
        public List<WindowEntry> windows = new List<WindowEntry>();
        public List<TileEntry> tiles = new List<TileEntry>();

        public WallEntry(PointF[] insidePoints,
                         PointF[] outsidePoints,
                         float height,
                         double width,
                         double length,
                         double angle,
                         List<CDoor> colDoors,
                         List<CWindow> colWindows,
                         List<CTiling> colTiles) {
            // Points are paired by position: outsidePoints needs at least as many items as
            // insidePoints or indexing throws, and any extra outside points are dropped.
            for (int i = 0; i <= insidePoints.Length - 1; i++) {
                WallPoint point = new WallPoint(insidePoints[i].X, insidePoints[i].Y, outsidePoints[i].X, outsidePoints[i].Y);
                points.Add(point);
            }

            this.height = height;
            this.width = width;
            this.length = length;
            this.angle = angle;

            // Each CDoor, CWindow and CTiling is wrapped in a new entry, keeping collection order.
            foreach (CDoor cDoor in colDoors) {
                doors.Add(new DoorEntry(cDoor));
            }

            foreach (CWindow cWindow in colWindows) {
                windows.Add(new WindowEntry(cWindow));
            }

            foreach (CTiling cTile in colTiles) {
                tiles.Add(new TileEntry(cTile));
            }
        }

        /// <summary>
        /// Reads only the Wall element's four numeric attributes; no child points, doors, windows
        /// or tiles are read here.
        /// </summary>
        public WallEntry(XmlReader reader) {
            height = ParseStoredDouble(reader.GetAttribute("Height"));
            width = ParseStoredDouble(reader.GetAttribute("Width"));
            length = ParseStoredDouble(reader.GetAttribute("Length"));
            angle = ParseStoredDouble(reader.GetAttribute("Angle"));
        }

        public WallEntry(CWall w) 
            : this(
                w.insidePoints,
                w.outsidePoints,
                w.Height,
                w.Width,
                w.Length,
                w.angle,
                w.colDoors,
                w.colWindows,
                w.colTiles) {
            // nothing needed    
        }

        /// <summary>
        /// Every point is written by position into arrays the new CWall already holds.
        /// </summary>
        public CWall ToCWall() {
            CWall retVal = new CWall();

            int counter = 0;
            foreach (WallPoint item in points) {
                // PointF is a struct, so setting X and Y through the array index changes the
                // stored element. The array needs a slot for each entry or indexing throws.
                retVal.insidePoints[counter].X = (float)item.insideX;
                retVal.insidePoints[counter].Y = (float)item.insideY;
                retVal.outsidePoints[counter].X = (float)item.outsideX;
                retVal.outsidePoints[counter].Y = (float)item.outsideY;
                counter++;
            }

            // A height read from XML loses any precision beyond float here.
            retVal.Height = (float)height;
            retVal.Width = width;
            retVal.Length = length;
            retVal.angle = angle;

            // Each door entry becomes a new CDoor. counter is reset before each point list so that
            // both lists start at slot 0.
            foreach (DoorEntry doorItem in doors) {
                CDoor door = new CDoor();
                door.DoorSide = doorItem.DoorSide;
                door.doorType = doorItem.doorType;
                door.Height = doorItem.Height;
                counter = 0;
                foreach (StandardPoint p in doorItem.points) {
                    door.point[counter].X = (float)p.X;
                    door.point[counter].Y = (float)p.Y;
                    counter++;
                }

                counter = 0;
                foreach (StandardPoint p in doorItem.hPoints) {
                    door.hPoint[counter].X = (float)p.X;
                    door.hPoint[counter].Y = (float)p.Y;
                    counter++;
                }

                retVal.colDoors.Add(door);
            }

            // Windows map Width and Height onto myWidth and myheight and copy both point lists the
            // same way.
            foreach (WindowEntry windowItem in windows) {
                CWindow window = new CWindow();
                window.myWidth = windowItem.Width;
                window.myheight = windowItem.Height;
                window.distFromFl = windowItem.distFromFl;
                window.selectedView = windowItem.selectedView;
                counter = 0;
                foreach (StandardPoint p in windowItem.points) {
                    window.point[counter].X = (float)p.X;
                    window.point[counter].Y = (float)p.Y;
                    counter++;
                }

                counter = 0;
                foreach (StandardPoint p in windowItem.hPoints) {
                    window.hPoint[counter].X = (float)p.X;
                    window.hPoint[counter].Y = (float)p.Y;
                    counter++;
                }

                retVal.colWindows.Add(window);
            }

            // Tiles copy width, height, floor distance and points into a new CTiling.
            foreach (TileEntry tileItem in tiles) {
                CTiling tile = new CTiling();
                tile.myWidth = tileItem.Width;
                tile.myheight = tileItem.Height;
                tile.distFromFl = tileItem.distFromFl;
                counter = 0;
                foreach (StandardPoint p in tileItem.points) {
                    tile.point[counter].X = (float)p.X;
                    tile.point[counter].Y = (float)p.Y;
                    counter++;
                }

                counter = 0;
                retVal.colTiles.Add(tile);
            }

            return retVal;
        }

        /// <summary>
        /// Writes the four sizes as attributes, then Points, Doors, Windows and Tiles children in
        /// that order, each present even when empty.
        /// </summary>
        protected override void SaveEntry(ref XmlWriter writer) {
            writer.WriteStartElement("Wall");
            writer.WriteAttributeString("Height", height.ToString());
            writer.WriteAttributeString("Width", width.ToString());
            writer.WriteAttributeString("Length", length.ToString());
            writer.WriteAttributeString("Angle", angle.ToString());

            writer.WriteStartElement("Points");
            foreach (WallPoint pointItem in points) {
                pointItem.Save(ref writer);
            }

            writer.WriteEndElement();
            writer.WriteStartElement("Doors");
            foreach (DoorEntry doorItem in doors) {
                doorItem.Save(ref writer);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Windows");
            foreach (WindowEntry windowItem in windows) {
                windowItem.Save(ref writer);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Tiles");
            foreach (TileEntry tileItem in tiles) {
                tileItem.Save(ref writer);
            }
            writer.WriteEndElement();
            writer.WriteEndElement(); // wall
        }
    }

    public class WallPoint : BaseEntry
    {
        public double insideX;
        public double insideY;
        public double outsideX;
        public double outsideY;
        private int index;

        /// <summary>
        /// Reads Index and the four coordinates from a Point element; Index must parse as int.
        /// </summary>
        public WallPoint(ref XmlReader reader) {
            index = int.Parse(reader.GetAttribute("Index"));
            insideX = ParseStoredDouble(reader.GetAttribute("InsideX"));
            insideY = ParseStoredDouble(reader.GetAttribute("InsideY"));
            outsideX = ParseStoredDouble(reader.GetAttribute("OutsideX"));
            outsideY = ParseStoredDouble(reader.GetAttribute("OutsideY"));
        }

        /// <summary>
        /// Index keeps its default of 0 in this constructor.
        /// </summary>
        public WallPoint(float insideX, float insideY, float outsideX, float outsideY) {
            this.insideX = insideX;
            this.insideY = insideY;
            this.outsideX = outsideX;
            this.outsideY = outsideY;
        }

        protected override void SaveEntry(ref XmlWriter writer) {
            writer.WriteStartElement("Point");
            writer.WriteAttributeString("Index", index.ToString());
            writer.WriteAttributeString("InsideX", insideX.ToString());
            writer.WriteAttributeString("InsideY", insideY.ToString());
            writer.WriteAttributeString("OutsideX", outsideX.ToString());
            writer.WriteAttributeString("OutsideY", outsideY.ToString());
            writer.WriteEndElement();
        }
    }
}
