/*
 * Stores an indexed 2D point as an XML element whose name the owner chooses, so the same class can
 * serve different point lists. The index is stored and written back unchanged; it is not checked
 * against the point's place in any list.
 */
using System;
using System.Xml;

namespace LORDETRA.IO
{
    public class StandardPoint : BaseEntry
    {
        public double X;
        public double Y;
        private int index;
        private string entryName;

        public StandardPoint(int index, double x, double y, string entryName="Point")
        {
            this.index = index;
            this.X = x;
            this.Y = y;
            this.entryName = entryName;
        }

        /// <summary>
        /// The element name is not read from the XML, so the caller must pass the name it expects
        /// to write on the next save.
        /// </summary>
        public StandardPoint(ref XmlReader reader, string entryName)
        {
            this.entryName = entryName;
            this.index = int.Parse(reader.GetAttribute("Index"));
            this.X = ParseStoredFloat(reader.GetAttribute("X"));
            this.Y = ParseStoredFloat(reader.GetAttribute("Y"));
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement(this.entryName);
            writer.WriteAttributeString("Index", index.ToString());
            writer.WriteAttributeString("X", X.ToString());
            writer.WriteAttributeString("Y", Y.ToString());
            writer.WriteEndElement();
        }
    }
}
