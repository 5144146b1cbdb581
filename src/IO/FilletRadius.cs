/*
 * One indexed fillet radius that round-trips through a "FilletRadius" element; the float passed in
 * is widened to double.
 */
using System;
using System.Xml;

namespace LORDETRA.IO
{
    public class FilletRadius : BaseEntry
    {
        public double value;
        public int index;

        public FilletRadius(int i, float FilletRadii)
	    {
            index = i;
            value = FilletRadii;
	    }
        public FilletRadius(XmlReader reader)
        {
            index = int.Parse(reader.GetAttribute("Index"));
            // Read through float, so the stored radius keeps only float precision; a comma decimal
            // mark is accepted.
            value = ParseStoredFloat(reader.GetAttribute("Value"));
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("FilletRadius");
            writer.WriteAttributeString("Index", index.ToString());
            writer.WriteAttributeString("Value", value.ToString());
            writer.WriteEndElement();
        }
    }
}
