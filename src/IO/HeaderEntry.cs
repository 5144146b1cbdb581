/*
 * Header of the units list: version numbers, file version, number of unit types and the list of
 * categories. It is built from CUnitList.THeader or read from a "Header" element, and turned back
 * into a THeader on demand. UnitListWriter writes it first, with the categories nested under
 * "Categories". UnitsFile edits the categories and NumTypes in place when units or categories
 * change.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace LORDETRA.IO
{
    public class HeaderEntry : BaseEntry
    {
        public Int16 Major;
        public Int16 Minor;
        public Int16 FileVersion;
        public Int32 NumTypes;

        public List<CategoryEntry> categories;

        public HeaderEntry()
        {
            categories = new List<CategoryEntry>();
        }

        public HeaderEntry(CUnitList.THeader H)
        {
            categories = new List<CategoryEntry>();
            Major = H.VerMajor;
            Minor = H.VerMinor;
            FileVersion = H.FileVersion;
            NumTypes = H.NumTypes;

            foreach (CUnitList.TUnitSet C in H.Categories)
            {
                CategoryEntry ce = new CategoryEntry(C);
                categories.Add(ce);
            }
        }

        /// <summary>
        /// Only attributes are read, so categories start empty. Every value is parsed as Int16, so
        /// a NumTypes above 32767 throws OverflowException despite its Int32 field.
        /// </summary>
        public HeaderEntry(XmlReader reader)
        {
            categories = new List<CategoryEntry>();
            FileVersion = Int16.Parse(reader.GetAttribute("FileVersion"));
            Major = Int16.Parse(reader.GetAttribute("VerMajor"));
            Minor = Int16.Parse(reader.GetAttribute("VerMinor"));
            NumTypes = Int16.Parse(reader.GetAttribute("NumTypes"));
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("Header");
            writer.WriteAttributeString("FileVersion", FileVersion.ToString());
            writer.WriteAttributeString("VerMajor", Major.ToString());
            writer.WriteAttributeString("VerMinor", Minor.ToString());
            writer.WriteAttributeString("NumTypes", NumTypes.ToString());

            writer.WriteStartElement("Categories");
            foreach (CategoryEntry item in categories)
            {
                item.Save(ref writer);
            }
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Builds a new THeader with its own TUnitSet array on each call, so editing the result
        /// does not change this entry.
        /// </summary>
        public CUnitList.THeader ToTHeader()
        {
            CUnitList.THeader tO = new CUnitList.THeader();
            tO.FileVersion = FileVersion;
            tO.NumTypes = NumTypes;
            tO.VerMajor = Major;
            tO.VerMinor = Minor;

            // The array has exactly one slot per category; with no categories it is empty.
            CUnitList.TUnitSet[] TUs = new CUnitList.TUnitSet[categories.Count - 1 + 1];

            for (int i = 0; i <= categories.Count - 1; i++)
            {
                CUnitList.TUnitSet tUnitSet = new CUnitList.TUnitSet();
                tUnitSet.NumItems = categories[i].NumItems;
                tUnitSet.StartRec = categories[i].StartRec;
                tUnitSet.Title = categories[i].Title;

                TUs[i] = tUnitSet;
            }
            tO.Categories = TUs;
            return tO;
        }
    }
}
