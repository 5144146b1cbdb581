/*
 * Reads a units file as XML into the Header and a dictionary of UnitEntry objects keyed by RecNo.
 * ReadFile accepts elements only between a Camouflage start tag and its end tag. Inside that
 * block, a Header element replaces Header, and each Unit is parsed by ReadItemUnit on its own
 * subtree reader and stored under its RecNo. Any other name throws, as does an element outside
 * Camouflage or a node that is not a declaration, start element or end element.
 */
using LORDETRA.IO.Base;
using LORDETRA.IO.Writers;
using System;
using System.Collections.Generic;
using System.Xml;

namespace LORDETRA.IO.Readers
{
    class UnitListReader: BaseReader
    {
        /// <summary>
        /// This is null until ReadFile runs, and ReadFile replaces it with a fresh dictionary on
        /// each call.
        /// </summary>
        public Dictionary<long, UnitEntry> Units;

        public UnitListReader(string fileName, ref ISaveable saver): base(fileName,LORDETRA.IO.Base.BaseReader.FileType.Units)
        {
            
        }

        protected override void ReadFile(ref XmlReader reader)
        {
            Units = new Dictionary<long, UnitEntry>();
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
                            case "Header":
                                subtree = reader.ReadSubtree();
                                this.Header = this.ReadHeader(ref subtree);
                                break;
                            case "Unit":
                                subtree = reader.ReadSubtree();
                                UnitEntry ue = this.ReadItemUnit(ref subtree);
                                // Dictionary.Add rejects a RecNo already present with
                                // ArgumentException, so duplicate units fail the read instead of
                                // one replacing the other; the light list reader keeps duplicates
                                // in a list.
                                this.Units.Add(ue.RecNo, ue);
                                break;
                            default:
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
                    // Closing Camouflage clears the gate, so only a new Camouflage element may
                    // follow.
                    if (nodeData.Equals("Camouflage"))
                        camouflageReached = false;
                }
                else
                {
                    throw new Exception("Unexpected error reading file");
                }
            }
        }
    }
}
