/*
 * Holds customer contact details: name, address, phone and notes. They come from a CRoom.TCustomer
 * or from the attributes of a "Customer" element, and are written back as the same four
 * attributes.
 */
using System.Xml;
using LORDETRA;

namespace LORDETRA.IO
{
    public class CustomerEntry : BaseEntry
    {
        public string Name;
        public string Address;
        public string Phone;
        public string Notes;

        public CustomerEntry(string name, string address, string phone, string notes)
        {
            Name = name;
            Address = address;
            Phone = phone;
            Notes = notes;
        }

        /// <summary>
        /// Reads attributes of the current element without moving the reader; a missing attribute
        /// leaves its field null.
        /// </summary>
        public CustomerEntry(ref XmlReader reader)
        {
            Name = reader.GetAttribute("Name");
            Address = reader.GetAttribute("Address");
            Phone = reader.GetAttribute("Phone");
            Notes = reader.GetAttribute("Notes");
        }

        public CustomerEntry(CRoom.TCustomer c)
            : this(c.Name, c.Address, c.Phone, c.Notes)
        {
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("Customer");

            // These strings are written without CorrectHex, so NUL characters are not stripped
            // here.
            writer.WriteAttributeString("Name", Name);
            writer.WriteAttributeString("Address", Address);
            writer.WriteAttributeString("Phone", Phone);
            writer.WriteAttributeString("Notes", Notes);
            
            writer.WriteEndElement();
        }
    }
}
