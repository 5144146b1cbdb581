/*
 * Stores an image placed on a preview: its file name, bounding rectangle and X/Y scale. The data
 * comes from an ImagePreviewComponent or an "ImageEntry" element, and is written as an
 * "ImageEntry" element. Getters return the position, file name and scale.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using LORDETRA;

namespace LORDETRA.IO
{
    public class ImagePreviewComponentEntry : BaseEntry
    {
        private System.Drawing.Rectangle bounds;
        private String filename;
        private Vec2 scale;

        public ImagePreviewComponentEntry(ImagePreviewComponent component)
        {
            filename = component.getFilename();
            bounds = component.componentBounds;
            scale = component.component_scale;
        }

        /// <summary>
        /// Reads the "ImageEntry" element the reader is on, without moving the reader.
        /// </summary>
        public ImagePreviewComponentEntry(ref XmlReader reader)
        {
            filename = reader.GetAttribute("filename");
            // X, Y, Width and Height must be integers; a missing attribute makes int.Parse throw
            // ArgumentNullException.
            bounds = new System.Drawing.Rectangle(int.Parse(reader.GetAttribute("X")), int.Parse(reader.GetAttribute("Y")), int.Parse(reader.GetAttribute("Width")), int.Parse(reader.GetAttribute("Height")));
            // Either decimal mark is accepted, matching the culture-dependent ToString used when
            // writing.
            scale = new Vec2(ParseStoredFloat(reader.GetAttribute("scaleX")), ParseStoredFloat(reader.GetAttribute("scaleY")));
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("ImageEntry");
            writer.WriteAttributeString("filename", filename); 
            writer.WriteAttributeString("X", bounds.X.ToString());
            writer.WriteAttributeString("Y", bounds.Y.ToString());
            writer.WriteAttributeString("Width", bounds.Width.ToString());
            writer.WriteAttributeString("Height", bounds.Height.ToString());
            writer.WriteAttributeString("scaleX", scale.X.ToString());
            writer.WriteAttributeString("scaleY", scale.Y.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns only the top-left corner; width and height are kept but not returned by any
        /// getter.
        /// </summary>
        public System.Drawing.Point getPoint()
        {
            System.Drawing.Point p = new System.Drawing.Point(bounds.X, bounds.Y);
            return p; 
        }

        public String getFilename()
        {
            return filename; 
        }

        public Vec2 getScale()
        {
            return scale; 
        }
    }
}
