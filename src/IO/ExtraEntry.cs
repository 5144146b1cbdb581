/*
 * One record of the extras list: a record number plus code, description, cost and a fixed-cost
 * flag. It converts to and from TExtra and is stored as an "Extra" element. ExtrasListWriter keys
 * these records by RecNo.
 */
using System;
using System.Xml;

namespace LORDETRA.IO
{
    class ExtraEntry : BaseEntry
    {
        public Int64 RecNo;
        private String Code;
        private String Description;
        private float Cost;
        private bool FixedCost;

        public ExtraEntry(TExtra E, Int64 RecNo)
        {
            this.RecNo = RecNo;
            Code = E.Code;
            Description = E.Description;
            Cost = E.Cost;
            FixedCost = E.FixedCost;
        }

        public ExtraEntry(XmlReader reader)
        {
            RecNo = Int64.Parse(reader.GetAttribute("RecNo"));
            Code = reader.GetAttribute("Code");
            Description = reader.GetAttribute("Description");
            Cost = ParseStoredFloat(reader.GetAttribute("Cost"));
            // The value must be one that bool.Parse accepts, such as the "True" or "False" written
            // by SaveEntry; anything else throws FormatException.
            FixedCost = bool.Parse(reader.GetAttribute("FixedCost"));
        }

        /// <summary>
        /// RecNo is not carried over, so the TExtra holds only the four data fields.
        /// </summary>
        public TExtra ToTExtra()
        {
            TExtra E = new TExtra();
            E.Code = Code;
            E.Description = Description;
            E.Cost = Cost;
            E.FixedCost = FixedCost;
            return E;
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("Extra");
            writer.WriteAttributeString("RecNo", RecNo.ToString());
            writer.WriteAttributeString("Code", Code.ToString());
            writer.WriteAttributeString("Description", Description.ToString());
            writer.WriteAttributeString("Cost", Cost.ToString());
            writer.WriteAttributeString("FixedCost", FixedCost.ToString());
            writer.WriteEndElement();
        }
    }
}
