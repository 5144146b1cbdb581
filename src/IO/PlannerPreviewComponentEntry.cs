using System.Drawing;
using System.Xml;

namespace LORDETRA.IO
{
    /// <summary>
    /// Serialises one preview area of a plan view: its rectangle and the X and Y scale applied to
    /// its contents.
    /// </summary>
    public partial class PlannerPreviewComponentEntry : BaseEntry
    {
        private Rectangle bounds;
        private Vec2 scale;

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("PreviewEntry");
            writer.WriteAttributeString("X", bounds.X.ToString());
            writer.WriteAttributeString("Y", bounds.Y.ToString());
            writer.WriteAttributeString("Width", bounds.Width.ToString());
            writer.WriteAttributeString("Height", bounds.Height.ToString());
            // The scale is written with the current culture's number format, so reading it back
            // relies on the same culture.
            writer.WriteAttributeString("scaleX", scale.X.ToString());
            writer.WriteAttributeString("scaleY", scale.Y.ToString());
            writer.WriteEndElement();
        }

        public Rectangle getBounds()
        {
            return bounds;
        }

        public Vec2 getScale()
        {
            return scale;
        }
    }
}
