/*
 * Builds an XML document in memory under a Camouflage root element whose Type attribute names the
 * file type, with the subclass's SaveEntries writing the content between the root's start and end
 * tags. Save then writes the three marker bytes that BaseReader checks, a format byte, and the
 * document, either encrypted or as is.
 */
using System;
using System.IO;
using System.Xml;
using LORDETRA.IO.Encryption;

namespace LORDETRA.IO.Base
{
    abstract class BaseWriter
    {
        private FileType type;

        private string fileName;

        abstract internal void SaveEntries(ref XmlWriter writer);

        public BaseWriter(string fileName, FileType type)
        {
            this.type = type;
            this.fileName = fileName;
        }

        internal void Save()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;

            MemoryStream inStream = new MemoryStream();
            XmlWriter writer = XmlWriter.Create(inStream, settings);
            writer.WriteStartDocument();
            writer.WriteStartElement("Camouflage");
            // The name written is that of the BaseReader.FileType member with the same numeric
            // value; a value of 3 writes Design.
            writer.WriteAttributeString("Type", ((BaseReader.FileType)type).ToString());
            writer.Flush();
            this.SaveEntries(ref writer);
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
            writer.Close();

            // Rewound so EncryptStream reads the document from its first byte. The plain branch
            // uses ToArray, which ignores the position.
            inStream.Seek(0, SeekOrigin.Begin);


            Stream fileWriter = new FileStream(fileName, FileMode.Create);
            fileWriter.WriteByte(0x4E); //N
            fileWriter.WriteByte(0x56); //V
            fileWriter.WriteByte(0x52); //R
            // The fourth byte written here is the one BaseReader's IsEncrypted and IsPlain test to
            // choose how to read the rest.
            if (modMain.Encrypt)
            {
                fileWriter.WriteByte(0x65); //e
                MemoryStream outStream = new MemoryStream();

                StreamEncryption.EncryptStream(inStream, outStream, "ENCRYPTION_PASSWORD_PLACEHOLDER");

                byte[] result = outStream.ToArray();
                fileWriter.Write(result, 0, result.Length );
            }
            else
            {
                fileWriter.WriteByte(0x21); //!
                fileWriter.Write(inStream.ToArray(), 0, (int)inStream.Length);
            }
            fileWriter.Flush();
            fileWriter.Close();
            
        }
    }
}
