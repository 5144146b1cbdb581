/*
 * Writes the extras list: the header entry first, then every extra in dictionary enumeration
 * order. Extras come either one at a time through AddExtra or as a whole dictionary through
 * setExtras.
 */
using System.Collections.Generic;
using System.Xml;
using LORDETRA.IO.Base;

namespace LORDETRA.IO.Writers
{
    class ExtrasListWriter : BaseWriter
    {
        private Dictionary<long, ExtraEntry> extrasEntries;
        private ExtraHeaderEntry extrasHeader;

        public ExtrasListWriter(string fileName) : base(fileName, FileType.Extras)
        {
            extrasEntries = new Dictionary<long, ExtraEntry>();
        }

        internal void AddExtra(TExtra E, long RecNo)
        {
            // Throws ArgumentException if the record number is already present.
            extrasEntries.Add(RecNo, new ExtraEntry(E, RecNo));
        }

        internal void SetExtraHeader(CExtrasList.THeader H)
        {
            extrasHeader = new ExtraHeaderEntry(H);
        }

        internal void SetExtraHeader(ExtraHeaderEntry H)
        {
            extrasHeader = H;
        }

        internal override void SaveEntries(ref XmlWriter writer)
        {
            extrasHeader.Save(ref writer);

            foreach (ExtraEntry item in extrasEntries.Values)
            {
                item.Save(ref writer);
            }
        }

        /// <summary>
        /// Replaces the dictionary outright, dropping any extras added earlier; the caller's
        /// dictionary object itself is kept.
        /// </summary>
        public void setExtras(Dictionary<long, ExtraEntry> extraEntries)
        {
            extrasEntries = extraEntries;
        }
    }
}
