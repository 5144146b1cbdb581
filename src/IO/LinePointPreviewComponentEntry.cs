/*
 * Serializes one line point of a planner preview as a "LinePointEntry" element that holds its
 * bounds and a link to the previous point. The link is stored as a position in the view's list of
 * points, not as an object reference. A loader can rebuild the chain by indexing the entries it
 * reads back in the same order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace LORDETRA.IO
{
    public class LinePointPreviewComponentEntry : BaseEntry
    {
        private Rectangle bounds;
        private int lastPointIndex;

        /// <summary>
        /// The previous point is kept as its index in points, or -1 when there is none.
        /// </summary>
        public LinePointPreviewComponentEntry(LinePointPreviewComponent component, List<LinePointPreviewComponent> points)
        {
            bounds = component.componentBounds;
            // IndexOf gives -1 when the previous point is not found in the list. Building entries
            // for n points this way costs about n squared comparisons.
            lastPointIndex = points.IndexOf(component.getLastPoint());
        }

        /// <summary>
        /// Reads the "LinePointEntry" element the reader is on, without moving the reader.
        /// </summary>
        public LinePointPreviewComponentEntry(ref XmlReader reader)
        {
            bounds = new Rectangle(int.Parse(reader.GetAttribute("X")), int.Parse(reader.GetAttribute("Y")), int.Parse(reader.GetAttribute("Width")), int.Parse(reader.GetAttribute("Height")));
            lastPointIndex = int.Parse(reader.GetAttribute("LastPointIndex"));
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("LinePointEntry");
            writer.WriteAttributeString("X", bounds.X.ToString());
            writer.WriteAttributeString("Y", bounds.Y.ToString());
            writer.WriteAttributeString("Width", bounds.Width.ToString());
            writer.WriteAttributeString("Height", bounds.Height.ToString());
            writer.WriteAttributeString("LastPointIndex", lastPointIndex.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns only the top-left corner of the bounds. Width and height are kept only so they
        /// can be written out again.
        /// </summary>
        public Point getPoint()
        {
            Point point = new Point(this.bounds.X, this.bounds.Y);
            return point;
        }

        public int getLastPointIndex()
        {
            return lastPointIndex;
        }
    }
}
