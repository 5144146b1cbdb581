/*
 * Describes one door: the side it sits on, its type, its height and two point lists, the base
 * points and the "H" points. It is built from a CDoor or from plain values, or partly from a
 * "Door" element. It is written as a "Door" element that holds a "Points" group and an "HPoints"
 * group.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using LORDETRA;

namespace LORDETRA.IO
{
    public class DoorEntry : BaseEntry
    {
        public int DoorSide;
        public Int16 doorType;
        public float Height;


        public List<StandardPoint> points;
        public List<StandardPoint> hPoints;

        /// <summary>
        /// Only the three attributes are read here; both point lists start empty and stay empty
        /// unless filled through the public fields.
        /// </summary>
        public DoorEntry(ref XmlReader reader)
        {
            points = new List<StandardPoint>();
            hPoints = new List<StandardPoint>();
            DoorSide = int.Parse(reader.GetAttribute("DoorSide"));
            doorType = Int16.Parse(reader.GetAttribute("DoorType"));
            Height = ParseStoredFloat(reader.GetAttribute("Height"));
        }

        public DoorEntry(CDoor d)
            : this(d.DoorSide, d.doorType, d.Height, d.point, d.hPoint)
        {
        }

        /// <summary>
        /// Each list is numbered from 0 on its own. The element name passed to StandardPoint
        /// differs: "Point" for points and "HPoint" for hPoints.
        /// </summary>
        public DoorEntry(int DoorSide, Int16 doorType, float Height, PointF[] point, PointF[] hPoint)
        {
            points = new List<StandardPoint>();
            hPoints = new List<StandardPoint>();

            this.DoorSide = DoorSide;
            this.doorType = doorType;
            this.Height = Height;
            int cnt = 0;
            foreach (var item in point)
            {
                points.Add(new StandardPoint(cnt++, item.X, item.Y, "Point"));
            }

            cnt = 0;
            foreach (var item in hPoint)
            {
                hPoints.Add(new StandardPoint(cnt++, item.X, item.Y, "HPoint"));
            }
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("Door");
            writer.WriteAttributeString("DoorSide", DoorSide.ToString());
            writer.WriteAttributeString("DoorType", doorType.ToString());
            // Height uses the current culture's number format; the reader constructor accepts
            // either decimal mark.
            writer.WriteAttributeString("Height", Height.ToString());

            writer.WriteStartElement("Points");
            foreach (StandardPoint p in points)
            {
                p.Save(ref writer);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("HPoints");
            foreach (StandardPoint p in hPoints)
            {
                p.Save(ref writer);
            }
            writer.WriteEndElement();

            writer.WriteEndElement();
            // Flushes after the element is closed; Save then flushes again.
            writer.Flush();
        }
    }
}
