/*
 * Writes a defaults file, tagged FileType.Design, holding a version entry followed by a finishes
 * entry; both setters must be called before saving.
 */
using System.Xml;
using LORDETRA.IO.Base;


namespace LORDETRA.IO.Writers
{
    class DefaultsFileWriter : BaseWriter
    {
        private FinishesEntry finishes;
        private VersionEntry version;

        public DefaultsFileWriter(string fileName) : base(fileName, FileType.Design)
        {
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
            version.Save(ref writer);
            finishes.Save(ref writer);
        }
    }
}
