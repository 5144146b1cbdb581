/*
 * Holds a list of ScheduleEntry objects, but SaveEntry writes nothing, so Save only flushes the
 * writer.
 */
using System.Collections.Generic;
using System.Xml;

namespace LORDETRA.IO
{
    public class ExtrasEntry : BaseEntry
    {
        public List<ScheduleEntry> scheduleEntries;
        public ExtrasEntry()
        {
            scheduleEntries = new List<ScheduleEntry>();
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
        }
    }
}
