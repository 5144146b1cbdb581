/*
 * Reads an extras file as XML into an optional ExtraHeader and a dictionary of ExtraEntry objects
 * keyed by RecNo. ReadFile accepts elements only between a Camouflage start tag and its end tag.
 * Inside that block, ExtraHeader and Extra elements each go to a helper on their own ReadSubtree
 * reader, whose first Read lands on the element itself. Any other name throws. extraEntries is
 * recreated at the start of ReadFile, so each load starts from an empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LORDETRA.IO.Base;
using LORDETRA.IO.Writers;
using Microsoft.VisualBasic;

namespace LORDETRA.IO.Readers
{
    class ExtrasListReader : BaseReader
    {
        /// <summary>
        /// This is keyed by each entry's RecNo and stays null until ReadFile runs.
        /// </summary>
        public Dictionary<long, ExtraEntry> extraEntries;
        public ExtraHeaderEntry ExtraHeader;

        public ExtrasListReader(string fileName, ref ISaveable saver) 
            : base(fileName, LORDETRA.IO.Base.BaseReader.FileType.Extras)
        { }

        protected override void ReadFile(ref XmlReader reader)
        {
            extraEntries = new Dictionary<long, ExtraEntry>();
            bool camouflageReached = false;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.XmlDeclaration)
                {
                    modMain.LogMessage("XML Declaration");
                }
                else if (reader.NodeType == XmlNodeType.Element)
                {
                    if (camouflageReached)
                    {
                        XmlReader subtree;
                        switch (reader.Name)
                        {
                            case "ExtraHeader":
                                subtree = reader.ReadSubtree();
                                // A second ExtraHeader element replaces the first one.
                                ExtraHeader = ReadExtraHeader(ref subtree);
                                break;
                            case "Extra":
                                subtree = reader.ReadSubtree();
                                ExtraEntry ee = ReadExtraEntry(ref subtree);
                                // Dictionary.Add throws ArgumentException when two Extra elements
                                // share a RecNo, and that exception leaves ReadFile.
                                extraEntries.Add(ee.RecNo, ee);
                                break;
                            default:
                                // Any other name inside Camouflage throws, including a nested
                                // Camouflage element.
                                throw new Exception("Unexpected error reading file");
                        }
                    }
                    else if (reader.Name.Equals("Camouflage"))
                    {
                        modMain.LogMessage("Camouflage Element");
                        camouflageReached = true;
                    }
                    else
                    {
                        throw new Exception("Unexpected error reading file");
                    }
                }
                else if (reader.NodeType == XmlNodeType.EndElement)
                {
                    string nodeData = reader.Name;
                    if (nodeData.Equals("Camouflage"))
                        camouflageReached = false;
                }
                else
                {
                    // Any node type other than a declaration, start element or end element throws,
                    // for example text or a comment.
                    throw new Exception("Unexpected error reading file");
                }
            }
        }

        private ExtraHeaderEntry ReadExtraHeader(ref XmlReader reader)
        {
            ExtraHeaderEntry ext = null;
            if (reader.Read())
            {
                if (reader.Name.Equals("ExtraHeader"))
                {
                    ext = new ExtraHeaderEntry(reader);
                }
            }

            return ext;
        }

        /// <summary>
        /// Unlike ReadExtraHeader, this helper is protected, so derived readers can call it. It
        /// returns null only when the subtree's first node is not Extra.
        /// </summary>
        protected ExtraEntry ReadExtraEntry(ref XmlReader reader)
        {
            ExtraEntry ee = null;
            if (reader.Read())
            {
                if (reader.Name.Equals("Extra"))
                {
                    ee = new ExtraEntry(reader);
                }
            }

            return ee;
        }
    }
}
