/*
 * Base for the record types saved as XML. Each subclass writes its own element in SaveEntry.
 * Callers go through Save, which writes that element and then flushes the shared writer. The
 * helpers strip NUL characters before writing and parse stored numbers with either decimal mark.
 */
using System;
using System.Globalization;
using System.Xml;


namespace LORDETRA.IO
{
    public abstract class BaseEntry
    {

        protected abstract void SaveEntry(ref XmlWriter writer);

        public void Save(ref XmlWriter writer)
        {
            SaveEntry(ref writer);
            writer.Flush();
        }

        /// <summary>
        /// Removes every NUL character, which XML text cannot hold; for example "AB\0\0" becomes
        /// "AB".
        /// </summary>
        protected String CorrectHex(String inStr)
        {
            return inStr.Replace(new string('\0', 1), "");
        }

        // Values are written without group separators, so a comma can only be the decimal separator.
        protected static float ParseStoredFloat(string value)
        {
            // Example: "3,75" becomes "3.75" and parses to 3.75 under the invariant culture.
            return float.Parse(value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        protected static double ParseStoredDouble(string value)
        {
            return double.Parse(value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
