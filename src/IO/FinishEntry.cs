/*
 * One surface finish: colour, texture name, spacing, reflection, rotation and brick-tile settings,
 * plus an optional id. It is copied from a TFinish or read from a "Finish" element, and can be
 * turned back into a TFinish. It is written as a "Finish" element, which FinishesEntry nests
 * inside its own element.
 */
using System;
using System.Xml;
using LORDETRA;

namespace LORDETRA.IO
{
    public class FinishEntry : BaseEntry
    {
        private string _id;
        private int Colour;
        private string Texture;
        private Int16 SpacingX;
        private Int16 SpacingY;
        private Int16 Reflects;
        private Int16 Rotated;
        private Int16 BrickTile;

        public string ID
        {
            get { return _id; }
        }

        /// <summary>
        /// id defaults to null, and then no id attribute is written.
        /// </summary>
        public FinishEntry(TFinish Finish, string id = null)
        {
            this.Colour = Finish.Colour;
            this.Texture = Finish.Texture;
            this.SpacingX = Finish.SpacingX;
            this.SpacingY = Finish.SpacingY;
            this.Reflects = Finish.Reflects;
            this.Rotated = Finish.Rotated;
            this.BrickTile = Finish.BrickTile;
            this._id = id;
        }

        public FinishEntry(XmlReader reader)
        {
            this.Colour = int.Parse(reader.GetAttribute("Colour"));
            this.Texture = reader.GetAttribute("Texture");
            this.SpacingX = Int16.Parse(reader.GetAttribute("SpacingX"));
            this.SpacingY = Int16.Parse(reader.GetAttribute("SpacingY"));
            this.Reflects = Int16.Parse(reader.GetAttribute("Reflects"));
            this.Rotated = Int16.Parse(reader.GetAttribute("Rotated"));
            this.BrickTile = Int16.Parse(reader.GetAttribute("BrickTile"));
            // Returns null when the element has no id attribute, so the next save writes none
            // either.
            this._id = reader.GetAttribute("id");
        }

        /// <summary>
        /// The id is not part of TFinish, so it is dropped here.
        /// </summary>
        public TFinish ToTFinish()
        {
            TFinish finish = new TFinish();
            finish.Reflects = this.Reflects;
            finish.Rotated = this.Rotated;
            finish.SpacingX = this.SpacingX;
            finish.SpacingY = this.SpacingY;
            finish.Texture = this.Texture;
            finish.BrickTile = this.BrickTile;
            finish.Colour = this.Colour;
            return finish;
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("Finish");
            writer.WriteAttributeString("Colour", Colour.ToString());
            // A null texture is replaced by an empty string in the field itself, so later
            // ToTFinish calls return "" instead of null.
            if (Texture == null)
            {
                Texture = "";
            }
            // NULs are stripped so the texture name can be stored as XML attribute text.
            writer.WriteAttributeString("Texture", CorrectHex(Texture.ToString()));
            writer.WriteAttributeString("SpacingX", SpacingX.ToString());
            writer.WriteAttributeString("SpacingY", SpacingY.ToString());
            writer.WriteAttributeString("Reflects", Reflects.ToString());
            writer.WriteAttributeString("Rotated", Rotated.ToString());
            writer.WriteAttributeString("BrickTile", BrickTile.ToString());
            if (ID != null)
            {
                writer.WriteAttributeString("id", ID);
            }

            writer.WriteEndElement();
            // Flushes after closing the element; Save flushes again.
            writer.Flush();
        }
    }
}
