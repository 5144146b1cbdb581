/*
 * Writer for the Lights file type; its SaveEntries writes no entries.
 */
using System.Xml;
using LORDETRA.IO.Base;


namespace LORDETRA.IO
{
    class LightListWriter : BaseWriter
    {
        public LightListWriter(string fileName) : base(fileName, FileType.Lights)
        {
        }

        internal override void SaveEntries(ref XmlWriter writer)
        {
        }
    }
}
