using System;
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

        protected String CorrectHex(String inStr)
        {
            return inStr.Replace(new string('\0', 1), "");
        }
    }
}
