/*
 * Stores a text label placed on a preview: its text and bounding rectangle. The data comes from a
 * LabelPreviewComponent or a "LabelEntry" element, and is written as a "LabelEntry" element.
 * Getters return the position and text.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using LORDETRA;

namespace LORDETRA.IO
{
    public class LabelPreviewComponentEntry : BaseEntry
    {
        private System.Drawing.Rectangle bounds;
        private String text;

        public LabelPreviewComponentEntry(LabelPreviewComponent component)
        {
            text = component.getText();
            bounds = component.componentBounds;
        }

        /// <summary>
        /// Reads the "LabelEntry" element the reader is on, without moving the reader.
        /// </summary>
        public LabelPreviewComponentEntry(ref XmlReader reader)
        {
            text = reader.GetAttribute("text");
            // All four bounds attributes must be present integers, otherwise int.Parse throws.
            bounds = new System.Drawing.Rectangle(int.Parse(reader.GetAttribute("X")), int.Parse(reader.GetAttribute("Y")), int.Parse(reader.GetAttribute("Width")), int.Parse(reader.GetAttribute("Height")));
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("LabelEntry");
            // The text is written as it is, without CorrectHex.
            writer.WriteAttributeString("text", text);  
            writer.WriteAttributeString("X", bounds.X.ToString());
            writer.WriteAttributeString("Y", bounds.Y.ToString());
            writer.WriteAttributeString("Width", bounds.Width.ToString());
            writer.WriteAttributeString("Height", bounds.Height.ToString());
            writer.WriteEndElement();
        }

        public System.Drawing.Point getPoint()
        {
            // Builds the point from the rectangle's top-left corner only.
            System.Drawing.Point p = new System.Drawing.Point(bounds.X, bounds.Y);
            return p; 
        }

        public String getText()
        {
            return text; 
        }
    }
}
