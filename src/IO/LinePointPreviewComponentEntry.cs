using System.Drawing;
using System.Xml;

namespace LORDETRA.IO
{
    /// <summary>
    /// Serialises one measuring point of a plan view as a "LinePointEntry" element holding its
    /// bounds and the index of the previous point it joins to.
    /// </summary>
    public partial class LinePointPreviewComponentEntry : BaseEntry
    {
        private Rectangle bounds;
        private int lastPointIndex;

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
        /// Only the top-left corner of the bounds is returned; width and height are ignored here.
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
