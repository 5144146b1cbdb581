/*
 * Stores a tiled area's width, height, distance from the floor and outline points as a "Tiling"
 * element with a nested "Points" group. Points built from an array are numbered from 0 in array
 * order. The XML constructor reads only the three attributes, so its points list starts empty and
 * must be filled through the public field before the entry is saved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace LORDETRA.IO
{
    public class TileEntry : BaseEntry
    {
        public Double Width;
        public float Height;
        public float distFromFl;
        public List<StandardPoint> points;

        /// <summary>
        /// Each point's index is its position in the array, starting at 0.
        /// </summary>
        public TileEntry(Double width, float height, float distFromFl, PointF[] points)
        {
            this.points = new List<StandardPoint>();
            this.Width = width;
            this.Height = height;
            this.distFromFl = distFromFl;
            int i = 0;
            foreach (var point in points)
            {
                this.points.Add(new StandardPoint(i, Convert.ToDouble(point.X), Convert.ToDouble(point.Y), "Point"));
                i++;
            }
        }

        public TileEntry(XmlReader reader)
        {
            points = new List<StandardPoint>();
            this.Width = ParseStoredDouble(reader.GetAttribute("Width"));
            this.Height = ParseStoredFloat(reader.GetAttribute("Height"));
            this.distFromFl = ParseStoredFloat(reader.GetAttribute("distFromFl"));
        }

        /// <summary>
        /// Passes the model's width, height, distance from the floor and point array to the array
        /// constructor.
        /// </summary>
        public TileEntry(CTiling t) : this(t.myWidth,t.myheight,t.distFromFl,t.point){}

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("Tiling");
            writer.WriteAttributeString("Width", Width.ToString());
            writer.WriteAttributeString("Height", Height.ToString());
            writer.WriteAttributeString("distFromFl", distFromFl.ToString());

            writer.WriteStartElement("Points");
            // Writes exactly points 0 to 3. The list must hold at least four points, and any
            // points after the fourth are not written. Each point is rebuilt with the loop index
            // and the name "Point", whatever index it stored.
            for(int i = 0; i <= 3; i++)
            {
                StandardPoint point = new StandardPoint(i, this.points[i].X, this.points[i].Y, "Point");
                point.Save(ref writer);
            }
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
