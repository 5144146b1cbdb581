/*
 * Stores one schedule line (code, description, quantity, price and an extra flag) as a
 * "ScheduleEntry" element. It also converts that line to and from the CScheduleEntry model object.
 * Values pass through unchanged in both directions, so a model line can make a round trip through
 * XML as long as its text fields are set.
 */
using System.Xml;

namespace LORDETRA.IO
{
    public class ScheduleEntry : BaseEntry
    {
        private string Code;
        private string Description;
        private float Quantity;
        private float Price;
        private bool isExtra;

        /// <summary>
        /// Reads only the attributes of the current element and does not move the reader. A missing
        /// isExtra makes bool.Parse receive null and throw, while a missing Code or Description
        /// just stays null.
        /// </summary>
        public ScheduleEntry(System.Xml.XmlReader reader)
        {
            this.Code = reader.GetAttribute("Code");
            this.Description = reader.GetAttribute("Description");
            this.Quantity = ParseStoredFloat(reader.GetAttribute("Quantity"));
            this.Price = ParseStoredFloat(reader.GetAttribute("Price"));
            this.isExtra = bool.Parse(reader.GetAttribute("isExtra"));
        }

        public ScheduleEntry(string Code,string Description, float Quantity, float Price, bool isExtra)
        {
            this.Code = Code;
            this.Description = Description;
            this.Quantity = Quantity;
            this.Price = Price;
            this.isExtra = isExtra;
        }

        /// <summary>
        /// Delegates to the field constructor, so both paths fill the same five fields.
        /// </summary>
        public ScheduleEntry(CScheduleEntry s) : this(s.Code, s.Description, s.Quantity, s.Price, s.IsExtra) { } 

        public CScheduleEntry ToCScheduleEntry()
        {
            CScheduleEntry cschedEntry = new CScheduleEntry();
            cschedEntry.Code = this.Code;
            cschedEntry.Price = this.Price;
            cschedEntry.Description = this.Description;
            cschedEntry.Quantity = this.Quantity;
            cschedEntry.IsExtra = this.isExtra;
            return cschedEntry;
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("ScheduleEntry");
            // Calling ToString on a null Code or Description throws. Both must therefore be set
            // before saving.
            writer.WriteAttributeString("Code", this.Code.ToString());
            writer.WriteAttributeString("Description", this.Description.ToString());
            // Quantity and Price are written in the current culture format; on reload either a
            // comma or a dot is accepted as the decimal separator.
            writer.WriteAttributeString("Quantity", this.Quantity.ToString());
            writer.WriteAttributeString("Price", this.Price.ToString());
            // bool.ToString gives "True" or "False", and bool.Parse in the reading constructor
            // accepts either case.
            writer.WriteAttributeString("isExtra", this.isExtra.ToString());
            writer.WriteEndElement();
        }
    }
}
