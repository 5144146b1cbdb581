/*
 * Keeps the unit list in memory as a header plus units keyed by record number. The list is loaded
 * on construction and written back through UnitListWriter on Save. Insert, RemoveUnit and
 * AddCategory keep the header's per-category counts and start records in step with the units. The
 * dictionary is rebuilt rather than edited in place, relying on a new Dictionary enumerating in
 * insertion order, which is also the order units are written.
 */
using System;
using System.Collections.Generic;
using LORDETRA.IO.Readers;
using LORDETRA.IO.Writers;


namespace LORDETRA.IO
{
    public class UnitsFile : ISaveable
    {
        private string fileName;

        public HeaderEntry headerEntry;
        /// <summary>
        /// Each key equals its unit's RecNo, and the enumeration order is the order in which units
        /// are saved.
        /// </summary>
        private Dictionary<Int64, UnitEntry> units;

        public UnitsFile(string fileName)
        {
            this.fileName = fileName;
            // Reading happens in the constructor, so the object is filled, and possibly saved
            // again, before it is returned.
            Read();
        }

        internal void Read()
        {
            ISaveable Parent = this;
            UnitListReader reader = new UnitListReader(fileName, ref Parent);
            headerEntry = reader.Header;
            units = reader.Units;
            reader.Close();

            // When the file's encryption state differs from modMain.Encrypt, the data just loaded
            // is saved straight back, which rewrites the file.
            if (reader.Encrypted != modMain.Encrypt)
            {
                if (reader.Encrypted)
                {
                    modMain.LogMessage("File is encrypted but should not be, decrypting...");
                }
                else
                {
                    modMain.LogMessage("File is not encrypted but should not be, encrypting...");
                }
                Save();
            }
        }

        public void Save()
        {
            UnitListWriter writer = new UnitListWriter(fileName);
            writer.SetHeader(headerEntry);
            writer.setUnits(units);
            writer.Save();
        }

        public void SetHeader(CUnitList.THeader H)
        {
            headerEntry = new HeaderEntry(H);
            
        }

        public void AddUnit(TUnit entry, long recNo)
        {
            AddUnit(new UnitEntry(entry, recNo));
        }

        /// <summary>
        /// Places the new entry just before the first unit whose RecNo is equal or higher, or at
        /// the end if there is none. Example: units 1, 2, 4 plus 3 give 1, 2, 3, 4. A RecNo that is
        /// already present makes Add throw ArgumentException.
        /// </summary>
        public void AddUnit(UnitEntry entry)
        {
            Int64 recNo = entry.RecNo;
            bool flag = false;
            Dictionary<long, UnitEntry> newUnits = new Dictionary<long, UnitEntry>();
            foreach (UnitEntry item in units.Values)
            {
                if ((item.RecNo >= recNo) & (flag == false))
                {
                    flag = true;
                    newUnits.Add(entry.RecNo, entry);
                }
                newUnits.Add(item.RecNo, item);
            }

            if (flag == false)
            {
                newUnits.Add(entry.RecNo, entry);
            }
            units = newUnits;


        }

        public void ReplaceUnit(TUnit entry, long recNo)
        {
            ReplaceUnit(new UnitEntry(entry, recNo));
        }

        /// <summary>
        /// Removing the old entry first frees its key, so AddUnit can put the replacement back in
        /// record order.
        /// </summary>
        public void ReplaceUnit(UnitEntry entry)
        {
            units.Remove(entry.RecNo);
            AddUnit(entry);
        }

        /// <summary>
        /// Every unit at or after recNo moves up by one, and the unit objects themselves are
        /// changed. Example: 1, 2, 3 shifted at 2 give 1, 3, 4, which leaves key 2 free.
        /// </summary>
        public void ShiftDown(Int64 recNo)
        {
            Dictionary<Int64, UnitEntry> newUnits = new Dictionary<long, UnitEntry>();
            foreach (UnitEntry item in units.Values)
            {
                if (item.RecNo >= recNo)
                {
                    item.RecNo += 1;
                }
                newUnits.Add(item.RecNo, item);
            }
            units = newUnits;
        }

        /// <summary>
        /// The category loses one item, and each later category below NumTypes has its StartRec
        /// moved back by one. The remaining units are renumbered from 1 in enumeration order.
        /// Example: 1, 2, 3, 4 minus 2 give 1, 2, 3.
        /// </summary>
        public void RemoveUnit(Int64 recNo, int catIndex)
        { 
            CategoryEntry ce = headerEntry.categories[catIndex];
            ce.NumItems -= 1;

            for (int cat = catIndex + 1; cat < headerEntry.NumTypes ; cat++)
            {
                ce = headerEntry.categories[cat];
                ce.StartRec -= 1;
            }

            units.Remove(recNo);

            Dictionary<long, UnitEntry> newUnits = new Dictionary<long, UnitEntry>();
            Int64 count = 0;
            foreach (UnitEntry item in units.Values)
            {
                if (item.RecNo != recNo)
                {
                    count += 1;
                    item.RecNo = count;
                    newUnits.Add(count, item);
                }
            }
            units = newUnits;
        }

        /// <summary>
        /// Rebuilds the dictionary in its current enumeration order, re-keyed by each unit's RecNo.
        /// </summary>
        public void Sort()
        {
            Dictionary<Int64, UnitEntry> OrderedUnits = new Dictionary<long, UnitEntry>();
            foreach (UnitEntry item in units.Values)
            {
                OrderedUnits.Add(item.RecNo, item);
            }
            units = OrderedUnits;
        }

        public int UnitsCount()
        {
            return units.Count;
        }

        public TUnit ReadUnit(long RecNo)
        {
            // Throws KeyNotFoundException when no unit has that record number.
            return (units[RecNo]).ToTUnit();
        }
        public UnitEntry ReadUnitEntry(long RecNo)
        {
            return units[RecNo];
        }
        /// <summary>
        /// Converts the header on every read, so each access builds a new THeader.
        /// </summary>
        public CUnitList.THeader Header
        {
            get
            {
                return headerEntry.ToTHeader();
            }
        }

        /// <summary>
        /// The header counts are updated first. ShiftDown then frees NewRecNo, so AddUnit can
        /// insert without a duplicate key. Example: with units 1..5 and NewRecNo 3, the old 3..5
        /// become 4..6 and the new unit takes 3.
        /// </summary>
        public void Insert(TUnit UNew, int NewRecNo, int catIndex)
        {
            CategoryEntry ce = headerEntry.categories[catIndex];
            ce.NumItems += 1;

            for (int cat = catIndex + 1; cat < headerEntry.NumTypes; cat++)
            {
                ce = headerEntry.categories[cat];
                ce.StartRec += 1;
            }

            ShiftDown(NewRecNo);
            AddUnit(UNew, NewRecNo);
            Sort();
        }

        /// <summary>
        /// Uses the current NumTypes as the new index and places the category right after the
        /// previous one. It needs at least one existing category, and an entry already at that
        /// index. Example: if the previous category starts at 10 with 5 items, the new one starts
        /// at 15 and 15 is returned.
        /// </summary>
        public int AddCategory(string Title, int numItems)
        {
            int newUnitType = Header.NumTypes;
            headerEntry.NumTypes += 1;
            headerEntry.categories[newUnitType].StartRec = Header.Categories[newUnitType - 1].StartRec + Header.Categories[newUnitType - 1].NumItems;
            headerEntry.categories[newUnitType].NumItems = 0;
            headerEntry.categories[newUnitType].Title = Title;
            headerEntry.categories[newUnitType].NumItems = numItems;
            return headerEntry.categories[newUnitType].StartRec;
        }
    }
}
