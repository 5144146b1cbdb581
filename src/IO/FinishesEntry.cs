/*
 * Groups a design's finishes with the door style, door handle and drawer handle indices and a
 * flags word. It is built from a TFinish array, or from a "Finishes" element's attributes with
 * finishes appended later through AddFinish. It is written as one "Finishes" element that holds
 * the nested "Finish" elements.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LORDETRA;

namespace LORDETRA.IO
{
    public class FinishesEntry : BaseEntry
    {
        public Int16 DoorStyleIndex;
        public Int16 DoorHandleIndex;
        public Int16 DrawerHandleIndex;
        public Int32 Flags;

        public List<FinishEntry> finishes;

        public FinishesEntry(ref XmlReader reader, ref bool skipAttributes)
        {
            finishes = new List<FinishEntry>();
            // When skipAttributes is true, the four header values stay at 0. The finishes list
            // always starts empty.
            if (!skipAttributes)
            {
                DoorStyleIndex = Int16.Parse(reader.GetAttribute("DoorStyleIndex"));
                DoorHandleIndex = Int16.Parse(reader.GetAttribute("DoorHandleIndex"));
                DrawerHandleIndex = Int16.Parse(reader.GetAttribute("DrawerHandleIndex"));
                Flags = Int32.Parse(reader.GetAttribute("Flags"));
            }
        }

        public FinishesEntry(TFinish[] Finishes, Int16 DoorStyleIndex, Int16 DoorHandleIndex, Int16 DrawerHandleIndex, Int32 Flags)
        {
            finishes = new List<FinishEntry>();
            foreach (var Finish in Finishes)
            {
                // Finishes created here have no id, so none is written for them.
                finishes.Add(new FinishEntry(Finish));
            }
            this.DoorStyleIndex = DoorStyleIndex;
            this.DoorHandleIndex = DoorHandleIndex;
            this.DrawerHandleIndex = DrawerHandleIndex;
            this.Flags = Flags;
        }

        public void AddFinish(FinishEntry finishEntry)
        {
            finishes.Add(finishEntry);
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("Finishes");
            writer.WriteAttributeString("DoorStyleIndex", DoorStyleIndex.ToString());
            writer.WriteAttributeString("DoorHandleIndex", DoorHandleIndex.ToString());
            writer.WriteAttributeString("DrawerHandleIndex", DrawerHandleIndex.ToString());
            writer.WriteAttributeString("Flags", Flags.ToString());

            // Writes exactly 16 finishes, indices 0 to 15. A list with fewer throws
            // ArgumentOutOfRangeException partway through the element, and entries past the
            // sixteenth are not written.
            int cnt = 0;
            do
            {
                FinishEntry fe = finishes[cnt];
                fe.Save(ref writer);
                cnt += 1;
            } while (cnt <= 15);

            writer.WriteEndElement();
        }
    }
}
