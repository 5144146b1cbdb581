using System.Drawing;
using System.Xml;

namespace LORDETRA.IO
{
    /// <summary>
    /// Serialises one preview area of a plan view: its rectangle and the X and Y scale applied to
    /// its contents.
    /// </summary>
    public class PlannerPreviewComponentEntry : BaseEntry
    {
        private Rectangle bounds;
        private Vec2 scale;

        public PlannerPreviewComponentEntry(PlannerPreviewComponent component)
        {
            bounds = component.componentBounds;
            scale = component.component_scale;
        }

        /// <summary>
        /// Reads the "PreviewEntry" element the reader is on, without moving the reader.
        /// </summary>
        public PlannerPreviewComponentEntry(ref XmlReader reader)
        {
            bounds = new Rectangle(int.Parse(reader.GetAttribute("X")), int.Parse(reader.GetAttribute("Y")), int.Parse(reader.GetAttribute("Width")), int.Parse(reader.GetAttribute("Height")));
            scale = new Vec2(ParseStoredFloat(reader.GetAttribute("scaleX")), ParseStoredFloat(reader.GetAttribute("scaleY")));
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("PreviewEntry");
            writer.WriteAttributeString("X", bounds.X.ToString());
            writer.WriteAttributeString("Y", bounds.Y.ToString());
            writer.WriteAttributeString("Width", bounds.Width.ToString());
            writer.WriteAttributeString("Height", bounds.Height.ToString());
            // The scale is written with the current culture's number format; on reload either a
            // comma or a dot is accepted as the decimal separator.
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
