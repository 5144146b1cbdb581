/*
 * Parses a defaults file whose root is a Camouflage element with Version and Finishes children,
 * and stores them in the inherited Version and in Finishes.
 */
using System.Xml;
using LORDETRA.IO.Base;
using LORDETRA.IO.Readers;
using LORDETRA.IO.Writers;

namespace LORDETRA.IO.Readers
{
	class DefaultsFileReader : BaseReader
	{
		public FinishesEntry Finishes;

		public DefaultsFileReader(string fileName, ref ISaveable saver) : base(fileName, BaseReader.FileType.Design)
		{
		}

		protected override void ReadFile(ref XmlReader reader)
		{
			bool inCamouflage = false;
			// Any node kind not handled below throws, including text, comments or whitespace the
			// reader reports. Unknown child names and a root other than Camouflage also throw.
			while (reader.Read()) {
				switch (reader.NodeType) {
					case XmlNodeType.XmlDeclaration:
						modMain.LogMessage("XML Declaration");
						break;
					case XmlNodeType.Element:
						if (inCamouflage) {
							XmlReader subtree;
							switch (reader.Name) {
								case "Version":
									// Each child is parsed from its own subtree, so the inherited
									// parsers see only that element.
									subtree = reader.ReadSubtree();
									Version = ReadVersion(ref subtree);
									break;
								case "Finishes":
									subtree = reader.ReadSubtree();
									Finishes = ReadFinishes(ref subtree, false);
									break;
								default:
									throw new System.Exception("Unexpected error reading file");
							}
						} else if (reader.Name.Equals("Camouflage")) {
							modMain.LogMessage("Camouflage Element");
							inCamouflage = true;
						} else {
							throw new System.Exception("Unexpected error reading file");
						}
						break;
					case XmlNodeType.EndElement:
						if (reader.Name.Equals("Camouflage")) {
							inCamouflage = false;
						}
						break;
					default:
						throw new System.Exception("Unexpected error reading file");
				}
			}
		}
	}
}
