/*
 * Stores a cornice as a datum and an ordered list of points. It is built from a CCornice or from a
 * point array, and written as a "Cornice" element with the points nested under "Points".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace LORDETRA.IO
{
    public class CorniceEntry : BaseEntry
    {
        public Int16 Datum;
        public List<StandardPoint> points;

        public CorniceEntry()
        {
            points = new List<StandardPoint>();
        }

        public CorniceEntry(PointF[] points, Int16 datum)
        {
            this.points = new List<StandardPoint>();
            int cnt = 0;
            foreach (PointF item in points)
            {
                // Each point takes its array position as its index, so the first point is 0.
                this.points.Add(new StandardPoint(cnt, item.X, item.Y, "Point"));
                cnt += 1;
            }

            Datum = datum;
        }

        public CorniceEntry(CCornice c)
            : this(c.Points, c.Datum)
        {
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("Cornice");
            writer.WriteAttributeString("Datum", Datum.ToString());

            writer.WriteStartElement("Points");
            for (int i = 0; i <= points.Count - 1; i++)
            {
                // A new StandardPoint is made for each point, with its list position as the index,
                // so the saved indices always run 0, 1, 2 and so on.
                StandardPoint p = new StandardPoint(i, points[i].X, points[i].Y, "Point");
                p.Save(ref writer);
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
