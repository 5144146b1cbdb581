/*
 * Writes the units list: the header entry, then each unit in the dictionary's enumeration order.
 * SetHeader and setUnits must both be called before saving.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LORDETRA.IO.Base;


namespace LORDETRA.IO.Writers
{
    class UnitListWriter : BaseWriter
    {
        private HeaderEntry header;
        private Dictionary<Int64, UnitEntry> units;

        public UnitListWriter(string fileName) : base(fileName, FileType.Units)
        {
        }

        internal void SetHeader(HeaderEntry H)
        {
            header = H;
        }

        internal override void SaveEntries(ref XmlWriter writer)
        {
            header.Save(ref writer);

            foreach (UnitEntry item in units.Values)
            {
                item.Save(ref writer);
            }
        }

        /// <summary>
        /// Keeps the caller's dictionary itself, so later changes to it show up in what is written.
        /// </summary>
        public void setUnits(Dictionary<long, UnitEntry> units)
        {
            this.units = units;
        }
    }
}
