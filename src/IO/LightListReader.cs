/*
 * Reads a lights file as XML into Units, a list of unit entries kept in file order. ReadFile walks
 * the top-level nodes and accepts elements only between a Camouflage start tag and its end tag.
 * Inside that block, a Header element replaces Header, and each Unit element is parsed by
 * ReadItemUnit on its own ReadSubtree reader and appended. Units stays null until ReadFile runs,
 * because the constructor sets it to null.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LORDETRA.IO.Base;
using LORDETRA.IO.Writers;

namespace LORDETRA.IO
{
    class LightListReader : BaseReader
    {
        public List<UnitEntry> Units;
        private ISaveable saver;

        public LightListReader(string fileName, ref ISaveable saver) : 
            base(fileName, LORDETRA.IO.Base.BaseReader.FileType.Lights)
        {
            // Units is null here rather than an empty list; it is allocated only at the start of
            // ReadFile.
            this.Units = null;
        }

        protected override void ReadFile(ref XmlReader reader)
        {
            Units = new List<UnitEntry>();
            bool camouflageReached = false;
            
            while(reader.Read())
            {
                if (reader.NodeType == XmlNodeType.XmlDeclaration)
                {
                    modMain.LogMessage("XML Declaration");
                }
                else if (reader.NodeType == XmlNodeType.Element)
                {
                    // Elements count only while the Camouflage block is open; the same element
                    // outside it falls through to the throw below.
                    if (camouflageReached)
                    {
                        XmlReader subtree;
                        switch (reader.Name)
                        {
                            case "Header":
                                subtree = reader.ReadSubtree();
                                this.Header = this.ReadHeader(ref subtree);
                                break;
                            case "Unit":
                                subtree = reader.ReadSubtree();
                                // Units is a list, so units sharing a RecNo are all kept;
                                // UnitListReader keys by RecNo and rejects such duplicates.
                                this.Units.Add(this.ReadItemUnit(ref subtree));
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
                    // Closing Camouflage shuts the gate again, so after it only a new Camouflage
                    // element is accepted.
                    if(nodeData.Equals("Camouflage"))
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
    }
}
