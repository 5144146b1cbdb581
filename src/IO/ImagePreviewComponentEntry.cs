using System;
using System.Windows.Forms;
using System.Xml;
using LORDETRA;

namespace LORDETRA.IO
{
    public partial class ImagePreviewComponentEntry : BaseEntry
    {
        private System.Drawing.Rectangle bounds;
        private String filename;
        private Vec2 scale;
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
