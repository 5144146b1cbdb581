/*
 * Opens a data file whose first four bytes mark its format, then hands an XmlReader over the
 * file's XML to the subclass's ReadFile. Files without the marker are first run through an
 * external convertor, and files marked as encrypted are decrypted in memory. The constructor calls
 * Load at once, so ReadFile runs before the subclass constructor body. The protected Read helpers
 * each expect their next Read to land on a named element; they build an entry from it and pass
 * each wanted child element to a further helper through ReadSubtree. After ReadFile returns,
 * SetVersions fills the public version fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using LORDETRA.IO.Encryption;
using LORDETRA.IO.Writers;

namespace LORDETRA.IO.Base
{
    public abstract class BaseReader
    {
        /// <summary>
        /// BaseWriter writes these member names as the Type attribute of the root element, so
        /// renaming a member changes the text written to saved files.
        /// </summary>
        public enum FileType
        {
            Units = 0,
            Lights = 1,
            Extras = 2,
            Design = 3
        }

        private FileType type;

        /// <summary>
        /// These three fields are filled only by SetVersions at the end of a full Load. They stay
        /// zero when Load returns early after a failed conversion or an unknown format byte.
        /// </summary>
        public int fileVersion;
        public int MajorVersion;
        public int MinorVersion;

        public VersionEntry Version = new VersionEntry();

        public HeaderEntry Header = new HeaderEntry();

        private ISaveable saver = null;

        /// <summary>
        /// Set only at the end of a full Load, from the same header byte that chose the decryption
        /// branch.
        /// </summary>
        public bool Encrypted = false;


        protected abstract void ReadFile(ref XmlReader reader);

        public BaseReader(string fileName, FileType type)
        {
            this.type = type;
            Load(fileName);
        }

        private void Load(string fileName)
        {
            FileStream fileReader = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            fileReader.Position = 0;

            byte[] header = new byte[5];
            // Four bytes are read: three marker bytes tested by IsXMLFormat, then one byte that
            // picks the encrypted or plain branch.
            fileReader.Read(header, 0, 4);

            // A file without the marker bytes counts as an older format. The stream is closed
            // before the convertor runs. A zero exit code restarts Load on the same path, which
            // checks the converted file from scratch.
            if (!IsXMLFormat(ref header))
            {
                fileReader.Close();
                if (BaseReader.ConversionSupported())
                {
                    var convertor = new frmConvertor();
                    convertor.filename = fileName;
                    convertor.convertorPath = BaseReader.ConvertorPath();
                    convertor.ShowDialog();
                    if (convertor.exitCode == 0)
                    {
                        Load(fileName);
                        return;
                    }
                    else
                    {
                        Microsoft.VisualBasic.Interaction.MsgBox("The conversion process failed!", Microsoft.VisualBasic.MsgBoxStyle.OkOnly, "Conversion Error");
                        return;
                    }
                }
                else
                {
                    Microsoft.VisualBasic.Interaction.MsgBox("An attempt has been made to open a file created by a previous version of this application. As the convertor does not exist the file cannot be opened", Microsoft.VisualBasic.MsgBoxStyle.OkOnly, "Conversion Error");
                    // Application.Exit asks the message loops to close but still returns here, so
                    // Load ends normally with every field at its default.
                    System.Windows.Forms.Application.Exit();
                    return;
                }
            }

            System.Xml.XmlReader reader = null;

            XmlReaderSettings xset = new XmlReaderSettings();
            xset.IgnoreWhitespace = true;
            xset.IgnoreComments = true;

            // Skips the four header bytes so that both branches start at the first payload byte.
            fileReader.Position = 4;
            if (IsEncrypted(ref header))
            {
                modMain.LogMessage("Decrypting");
                // Length minus 5 plus 1 is the number of bytes after the header; a 100-byte file
                // yields 96.
                byte[] outputBytes = new byte[unchecked((int)(fileReader.Length - (long)5) + 1)];
                fileReader.Read(outputBytes, 0, outputBytes.Length);

                MemoryStream enc = new MemoryStream();
                enc.Write(outputBytes, 0, outputBytes.Length);
                // Rewinding is required here. EncryptOrDecryptStream reads from the current
                // position until it has counted Length bytes, so a stream left at its end would
                // never produce a byte and the loop would not finish.
                enc.Position = 0;
                MemoryStream dec = new MemoryStream();
                
                StreamEncryption.DecryptStream(enc, dec, "ENCRYPTION_PASSWORD_PLACEHOLDER");
                // Rewound so the XML reader starts at the first decrypted byte rather than at the
                // end of the output.
                dec.Position = 0;
                modMain.LogMessage("Decrypted.");
                reader = XmlReader.Create(dec, xset);
            }
            else if (IsPlain(ref header))
            {
                modMain.LogMessage("Reading Plain");
                // Parses straight from the file stream, which already sits just past the header.
                reader = XmlReader.Create(fileReader, xset);
            }
            else
            {
                // Any fourth byte other than the two known values ends here without calling
                // ReadFile.
                Microsoft.VisualBasic.Interaction.MsgBox("An attempt has been made to open a file with an unknown format", Microsoft.VisualBasic.MsgBoxStyle.OkOnly, "Error");
                fileReader.Close();
                return;
            }

            ReadFile(ref reader);

            reader.Close();
            fileReader.Close();

            Encrypted = IsEncrypted(ref header);

            SetVersions();
        }

        private void SetVersions()
        {
            // A FileVersion of 0 in Header means all three numbers come from the Version entry.
            // Any nonzero value makes Header supply all three.
            if (Header.FileVersion == 0)
            {
                fileVersion = Version.FileVersion;
                MajorVersion = Version.Major;
                MinorVersion = Version.Minor;
            }
            else
            {
                fileVersion = Header.FileVersion;
                MajorVersion = Header.Major;
                MinorVersion = Header.Minor;
            }
        }

        private bool IsXMLFormat(ref byte[] header)
        {
            if (header[0] != 0x4E || header[1] != 0x56 || header[2] != 0x52)
            {
                return false;
            }
            return true;
        }

        private bool IsEncrypted(ref byte[] header)
        {
            return header[3] == 0x65;
        }

        private bool IsPlain(ref byte[] header)
        {
            return header[3] == 0x21;
        }

        /// <summary>
        /// Returns null unless the first Read lands on a Header element. Otherwise it scans every
        /// remaining node the reader yields and parses each Categories element through a subtree. A
        /// later Categories element replaces the list taken from an earlier one.
        /// </summary>
        protected HeaderEntry ReadHeader(ref System.Xml.XmlReader reader)
        {
            HeaderEntry header = null;

            if (reader.Read() && reader.Name.Equals("Header"))
            {
                header = new HeaderEntry(reader);

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        string text = reader.Name;
                        // CompareString with TextCompare false is a binary, case-sensitive
                        // comparison that returns 0 on a match; elements with other names are
                        // skipped.
                        if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(text, "Categories", false) == 0)
                        {
                            // The reader from ReadSubtree is limited to this element, and its
                            // first Read lands on the element itself. That is why every child
                            // helper begins with Read and a name check.
                            XmlReader reader2 = reader.ReadSubtree();
                            header.categories = this.ReadCategories(ref reader2);
                        }
                    }
                }
            }

            return header;
        }

        private List<CategoryEntry> ReadCategories(ref System.Xml.XmlReader reader)
        {
            List<CategoryEntry> categories = new List<CategoryEntry>();

            // Category entries are added in document order; only elements named exactly Category
            // are read.
            if (reader.Read() && reader.Name.Equals("Categories"))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        string text = reader.Name;
                        if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(text, "Category", false) == 0)
                        {
                            XmlReader reader2 = reader.ReadSubtree();
                            categories.Add(this.ReadCategory(ref reader2));
                        }
                    }
                }
            }

            return categories;
        }

        private CategoryEntry ReadCategory(ref System.Xml.XmlReader reader)
        {
            CategoryEntry category = null;

            if (reader.Read() && reader.Name.Equals("Category"))
            {
                category = new CategoryEntry(reader);
            }

            return category;
        }

        protected VersionEntry ReadVersion(ref System.Xml.XmlReader reader)
        {
            VersionEntry version = null;

            if (reader.Read() && reader.Name.Equals("Version"))
            {
                version = new VersionEntry(ref reader);
            }

            return version;
        }

        /// <summary>
        /// A generic group reader: groupName names the enclosing element and singleName names each
        /// item. singleName is also passed on to the StandardPoint constructor.
        /// </summary>
        protected System.Collections.Generic.List<StandardPoint> ReadPoints(ref System.Xml.XmlReader reader, string groupName, string singleName)
        {
            System.Collections.Generic.List<StandardPoint> points = new System.Collections.Generic.List<StandardPoint>();

            if (reader.Read() && reader.Name.Equals(groupName))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        string text = reader.Name;
                        if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(text, singleName, false) == 0)
                        {
                            XmlReader reader2 = reader.ReadSubtree();
                            points.Add(this.ReadPoint(ref reader2, singleName));
                        }
                    }
                }
            }

            return points;
        }

        private StandardPoint ReadPoint(ref System.Xml.XmlReader reader, string singleName)
        {
            StandardPoint point = null;

            if (reader.Read() && reader.Name.Equals(singleName))
            {
                point = new StandardPoint(ref reader, singleName);
            }

            return point;
        }

        /// <summary>
        /// Returns null unless the first node is Unit. Each Cost inside Costs is added to the unit
        /// through AddCost. Finishes are read with skipAttributes true and sorted by ID: Finish
        /// goes to SetFinish, FinishF goes to AddFinishF, and any other ID is dropped.
        /// </summary>
        protected UnitEntry ReadItemUnit(ref System.Xml.XmlReader reader)
        {
            LORDETRA.IO.UnitEntry unit = null;

            if (reader.Read() && reader.Name.Equals("Unit"))
            {
                unit = new LORDETRA.IO.UnitEntry(ref reader);

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        string text = reader.Name;

                        if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(text, "Costs", false) == 0)
                        {
                            XmlReader reader2 = reader.ReadSubtree();
                            this.ReadItemUnitCosts(ref unit, ref reader2);
                        }
                        else if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(text, "Finishes", false) == 0)
                        {
                            XmlReader reader2 = reader.ReadSubtree();


                            foreach (var finish in this.ReadFinishes(ref reader2, true).finishes)
                            {
                                if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(finish.ID, "Finish", false) == 0)
                                {
                                    unit.SetFinish(finish);
                                }
                                else if ((Microsoft.VisualBasic.CompilerServices.Operators.CompareString(finish.ID, "FinishF", false) == 0))
                                {
                                    unit.AddFinishF(finish);
                                }
                            }
                        }

                    }
                }
            }

            return unit;
        }

        private void ReadItemUnitCosts(ref LORDETRA.IO.UnitEntry unit, ref System.Xml.XmlReader reader)
        {

            if (reader.Read() && reader.Name.Equals("Costs"))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        string text = reader.Name;
                        if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(text, "Cost", false) == 0)
                        {
                            XmlReader reader2 = reader.ReadSubtree();
                            unit.AddCost(this.ReadItemUnitCost(ref reader2));
                        }
                    }
                }
            }
        }

        private LORDETRA.IO.CostEntry ReadItemUnitCost(ref System.Xml.XmlReader reader)
        {
            LORDETRA.IO.CostEntry cost = null;

            if (reader.Read() && reader.Name.Equals("Cost"))
            {
                cost = new CostEntry(reader);
            }

            return cost;
        }

        /// <summary>
        /// Returns the default value of FinishesEntry when the first node is not Finishes.
        /// skipAttributes is passed by reference into the FinishesEntry constructor, and each
        /// Finish child is appended in order.
        /// </summary>
        protected LORDETRA.IO.FinishesEntry ReadFinishes(ref System.Xml.XmlReader reader, bool skipAttributes = false)
        {
            var finishes = default(LORDETRA.IO.FinishesEntry);

            if (reader.Read() && reader.Name.Equals("Finishes"))
            {
                finishes = new LORDETRA.IO.FinishesEntry(ref reader, ref skipAttributes);

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        string text = reader.Name;
                        if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(text, "Finish", false) == 0)
                        {
                            XmlReader reader2 = reader.ReadSubtree();
                            finishes.AddFinish(this.ReadFinishEntry(ref reader2));
                        }
                    }
                }
            }

            return finishes;
        }

        protected LORDETRA.IO.FinishEntry ReadFinishEntry(ref System.Xml.XmlReader reader)
        {
            LORDETRA.IO.FinishEntry finish = null;

            if (reader.Read() && reader.Name.Equals("Finish"))
            {
                finish = new FinishEntry(reader);
            }

            return finish;
        }

        internal void Close()
        {
        }

        /// <summary>
        /// Conversion counts as available exactly when Convertor.exe exists in the application
        /// directory; Load checks this before launching frmConvertor.
        /// </summary>
        public static bool ConversionSupported()
        {
            return System.IO.File.Exists(BaseReader.ConvertorPath());
        }

        private static string ConvertorPath()
        {
            string convPath = modFunctions.AppPath();
            // A backslash is added only when the path lacks one, so an application path with or
            // without a trailing separator gives the same result.
            if (!convPath.Substring(checked(convPath.Length - 1)).Equals("\\"))
            {
                convPath = convPath + "\\";
            }

            convPath = convPath + "Convertor.exe";
            return convPath;
        }

    }
}
