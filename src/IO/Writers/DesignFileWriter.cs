/*
 * Writes a design file from entries passed in through setters. Version, customer, room and
 * finishes are written in that order, so all four must be set before saving.
 */
using System.Xml;
using LORDETRA.IO.Base;


namespace LORDETRA.IO.Writers
{
    class DesignFileWriter : BaseWriter
    {
        private RoomEntry room;
        private HeaderEntry header;
        private FinishesEntry finishes;
        private VersionEntry version;
        private CustomerEntry customer;

        public DesignFileWriter(string fileName) : base(fileName, FileType.Design)
        {
        }

        public void SetRoom(RoomEntry re)
        {
            room = re;
        }

        public void SetCustomer(ref CustomerEntry c)
        {
            customer = c;
        }

        public void SetFinishes(FinishesEntry fe)
        {
            finishes = fe;
        }

        public void SetVersion(VersionEntry ve)
        {
            version = ve;
        }

        internal override void SaveEntries(ref XmlWriter writer)
        {
            // The call order here is the element order in the file.
            version.Save(ref writer);
            customer.Save(ref writer);
            room.Save(ref writer);
            finishes.Save(ref writer);
        }

        public void SetHeader(HeaderEntry he)
        {
            header = he;
        }
    }
}
