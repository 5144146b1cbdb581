/*
 * One indexed cost value that round-trips through a "Cost" element with Index and Value
 * attributes.
 */
using System;
using System.Xml;

namespace LORDETRA.IO
{
    public class CostEntry : BaseEntry
    {
        public double value; 
        public int index;

        public CostEntry(int index, float value)
        {
            this.value = value;
            this.index = index;
        }
        public CostEntry(XmlReader reader)
        {
            index = int.Parse(reader.GetAttribute("Index"));
            // Read through float, so a stored value keeps only float precision when it lands in
            // the double field.
            value = ParseStoredFloat(reader.GetAttribute("Value"));
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("Cost");
            writer.WriteAttributeString("Index", index.ToString());
            // Written in the current culture's number format; ParseStoredFloat accepts a comma
            // decimal mark when reading it back.
            writer.WriteAttributeString("Value", value.ToString());
            writer.WriteEndElement();
        }
    }
}
