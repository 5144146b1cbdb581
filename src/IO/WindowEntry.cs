/*
 * Holds a window's width, height, floor distance, selected view and two point lists for XML
 * storage. Built from a CWindow or its parts, it turns each PointF into a StandardPoint tagged
 * "Point" or "HPoint" with its position as index. The XML constructor reads only the four
 * attributes. SaveEntry writes a Window element with Points and HPoints children and then flushes
 * the writer.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace LORDETRA.IO
{
    public class WindowEntry : BaseEntry
    {
        public double Width;
        public float Height;
        public float distFromFl;
        public short selectedView;
        /// <summary>
        /// Points that define the position of the window.
        /// </summary>
        public List<StandardPoint> points = new List<StandardPoint>();
        /// <summary>
        /// A second point list, tagged "HPoint" and written under HPoints.
        /// </summary>
        public List<StandardPoint> hPoints = new List<StandardPoint>();

        public WindowEntry(double width, 
                           float height, 
                           float distFromFl, 
                           PointF[] points, 
                           PointF[] hPoints,
                           short selectedView) {
            this.Width = width;
            this.Height = height;
            this.distFromFl = distFromFl;
            this.selectedView = selectedView;
            // The index restarts at 0 for each list, so points and hPoints both number from 0.
            int index = 0;
            foreach (PointF point in points) {
                this.points.Add(new StandardPoint(index, point.X, point.Y, "Point"));
                index++;
            }

            index = 0;
            foreach (PointF point in hPoints) {
                this.hPoints.Add(new StandardPoint(index, point.X, point.Y, "HPoint"));
                index++;
            }
        }

        /// <summary>
        /// Both point lists stay empty here; only the attributes are read.
        /// </summary>
        public WindowEntry(XmlReader reader) {
            Width = ParseStoredDouble(reader.GetAttribute("Width"));
            Height = ParseStoredFloat(reader.GetAttribute("Height"));
            distFromFl = ParseStoredFloat(reader.GetAttribute("DistFromFl"));
            selectedView = short.Parse(reader.GetAttribute("SelectedView"));
        }

        public WindowEntry(CWindow w) 
            : this(
                w.myWidth,
                w.myheight,
                w.distFromFl,
                w.point,
                w.hPoint,
                w.selectedView) {
            // nothing needed here
        }

        protected override void SaveEntry(ref XmlWriter writer) {
            writer.WriteStartElement("Window");
            writer.WriteAttributeString("Width", Width.ToString());
            writer.WriteAttributeString("Height", Height.ToString());
            writer.WriteAttributeString("DistFromFl", distFromFl.ToString());
            writer.WriteAttributeString("SelectedView", selectedView.ToString());
            writer.WriteStartElement("Points");
            foreach (StandardPoint point in points) {
                point.Save(ref writer);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("HPoints");
            foreach (StandardPoint point in hPoints) {
                point.Save(ref writer);
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
            // Flushes after every window, pushing out its output as soon as it is written.
            writer.Flush();
        }
    }
}
