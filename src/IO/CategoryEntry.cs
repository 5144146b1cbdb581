/*
 * Holds one unit category: its title, first record number and item count. It is copied from a
 * CUnitList.TUnitSet or read from a "Category" element, and written back as one.
 */
using System;
using System.Xml;

namespace LORDETRA.IO
{
    public class CategoryEntry : BaseEntry
    {
        public String Title;
        public int StartRec;
        public int NumItems;

        public CategoryEntry(CUnitList.TUnitSet c)
        {
            Title = c.Title;
            StartRec = c.StartRec;
            NumItems = c.NumItems;
        }

        public CategoryEntry(XmlReader reader)
        {
            Title = reader.GetAttribute("Title");
            // Parsed as Int16, so a stored value outside -32768..32767 throws OverflowException
            // even though the field is int.
            StartRec = Int16.Parse(reader.GetAttribute("StartRec"));
            // The attribute is named "NumItem", which matches what SaveEntry writes.
            NumItems = Int16.Parse(reader.GetAttribute("NumItem"));
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("Category");
            // NULs are stripped from the title only; the two counts are plain integers.
            writer.WriteAttributeString("Title", CorrectHex(Title));
            writer.WriteAttributeString("StartRec", StartRec.ToString());
            writer.WriteAttributeString("NumItem", NumItems.ToString());
            writer.WriteEndElement();
        }
    }
}
