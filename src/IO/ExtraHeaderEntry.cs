/*
 * Version pair for the extras list, copied from CExtrasList.THeader or read from an "ExtraHeader"
 * element. ExtrasListWriter writes it before the extras.
 */
using System.Xml;

namespace LORDETRA.IO
{
    class ExtraHeaderEntry : BaseEntry
    {
        public int Major;
        public int Minor;

        public ExtraHeaderEntry(CExtrasList.THeader H)
        {
            Major = H.VerMajor;
            Minor = H.VerMinor;
        }

        public ExtraHeaderEntry(XmlReader reader)
        {
            // Parsed as short, so values outside the Int16 range throw OverflowException even
            // though the fields are int.
            Major = short.Parse(reader.GetAttribute("VerMajor"));
            Minor = short.Parse(reader.GetAttribute("VerMinor"));
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("ExtraHeader");
            writer.WriteAttributeString("VerMajor", Major.ToString());
            writer.WriteAttributeString("VerMinor", Minor.ToString());
            writer.WriteEndElement();
        }
    }
}
