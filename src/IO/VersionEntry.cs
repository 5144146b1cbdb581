using System;
using System.Xml;

namespace LORDETRA.IO
{
    /// <summary>
    /// Holds the file format version and the major and minor numbers, stored as the "Version" XML
    /// element.
    /// </summary>
    public class VersionEntry : BaseEntry
    {
        public int FileVersion;
        public int Major;
        public int Minor;

        /// <summary>
        /// Default constructor for version entry.
        /// </summary>
        public VersionEntry() {
        }

        /// <summary>
		/// Constructor for Version entry.  This constructor creates a new instance of
		/// the version entry with the supplied details.
		/// </summary>
		/// <param name="fileVersion">The version of the current file type.  Should allow
		/// forward comparibility.</param>
		/// <param name="major">The major version number.</param>
		/// <param name="minor">The minor version number.</param>

		public VersionEntry(short fileVersion, short major, short minor) {
            // The short arguments are widened to the int fields, so any short value is kept
            // exactly.
            this.FileVersion = fileVersion;
            this.Major = major;
            this.Minor = minor;
        }

        /// <summary>
		/// Constructor for Version entry. 
		/// </summary>
		/// <param name="reader">The xml reader positioned on the version element.</param>
		public VersionEntry(ref XmlReader reader) {
            // get version attributes
            this.FileVersion = int.Parse(reader.GetAttribute("FileVersion"));
            // All three attributes are required. If one is missing, GetAttribute returns null and
            // int.Parse throws.
            this.Major = int.Parse(reader.GetAttribute("Major"));
            this.Minor = int.Parse(reader.GetAttribute("Minor"));
        }

        /// <summary>
        /// Save this version entry to the file.
        /// </summary>
        /// <param name="writer">The xml writer that points at the file being
        /// written.</param>

        protected override void SaveEntry(ref XmlWriter writer) {
            writer.WriteStartElement("Version");
            writer.WriteAttributeString("FileVersion", FileVersion.ToString());
            writer.WriteAttributeString("Major", Major.ToString());
            writer.WriteAttributeString("Minor", Minor.ToString());
            writer.WriteEndElement();
            // Flushing pushes the buffered version element to the output straight after it is
            // written.
            writer.Flush();
        }
    }
}
