/*
 * Holds a unit's catalogue fields, finishes, costs and five layout extras so they can be stored as
 * XML and turned back into a TUnit. An entry is built either from a TUnit and record number or
 * from an XmlReader positioned on a Unit element. The XML constructor reads attributes only, so
 * the caller then supplies finishes and costs through SetFinish, AddFinishF and AddCost. ToTUnit
 * copies everything but the extras back into a new TUnit. SaveEntry writes a Unit element with
 * nested Finishes and Costs.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace LORDETRA.IO
{
    public class UnitEntry : BaseEntry
    {
        /// <summary>
        /// Copied in from the caller or read from the RecNo attribute, and written back unchanged.
        /// </summary>
        public long RecNo;
        private string Code;
        private string UserCode;
        private string Description;
        private short Width;
        private short Depth;
        private short Height;
        private short ExtraDim;
        private short ExtraDim2;
        private short ExtraDim3;
        private short TapOption;
        private short ShowerOption;
        /// <summary>
        /// Costs in the order they were added; ToTUnit and SaveEntry both follow this order.
        /// </summary>
        private List<CostEntry> Costs = new List<CostEntry>();
        private float Price;
        private int Flags;
        private string File1;
        private string Face1;
        private string Face2;
        private short DoorStyleIndex;
        /// <summary>
        /// The XML constructor leaves this null, so SetFinish has to run before ToTUnit or
        /// SaveEntry, which both call into it.
        /// </summary>
        private FinishEntry Finish;
        private List<FinishEntry> FinishF = new List<FinishEntry>();
        // the following are added for version 2004 support
        private double mCentreX;
        /// <summary>
        /// Together with mCentreX, these layout values are not part of TUnit. They start at 0 and
        /// change only through SetExtras or the optional attributes read from XML.
        /// </summary>
        private double mCentreY;
        private short mDatum;
        private double mUnitOrientation;
        private int mOptionFlags;

        /// <summary>
        /// Copies every TUnit field except the layout extras, which stay 0 until SetExtras is
        /// called.
        /// </summary>
        public UnitEntry(TUnit unit, long RecNo)
        {
            this.RecNo = RecNo;
            this.Code = unit.Code;
            this.UserCode = unit.UserCode;
            this.Description = unit.Description;
            this.Width = unit.Width;
            this.Depth = unit.Depth;
            this.Height = unit.Height;
            this.ExtraDim = unit.ExtraDim;
            this.Price = unit.Price;
            this.Flags = unit.Flags;
            this.File1 = unit.File1;
            this.Face1 = unit.Face1;
            this.Face2 = unit.Face2;
            this.DoorStyleIndex = unit.DoorStyleIndex;
            this.ExtraDim2 = unit.ExtraDim2;
            this.ExtraDim3 = unit.ExtraDim3;
            this.TapOption = unit.TapOption;
            this.ShowerOption = unit.ShowerOption;
            // The main finish is tagged "Finish" and each FinishF item is wrapped in order, tagged
            // "FinishF".
            this.Finish = new FinishEntry(unit.Finish, "Finish");
            foreach (var finishF in unit.FinishF) {
                this.FinishF.Add(new FinishEntry(finishF, "FinishF"));
            }
            int index = 0;
            // Each cost keeps its position as its index, so a Cost array {10, 20} becomes entries
            // (0, 10) and (1, 20).
            foreach (float cost in unit.Cost) {
                Costs.Add(new CostEntry(index, cost));
                index++;
            }
        }

        public double CentreX
        {
            get { return mCentreX; }
        }

        public double CentreY
        {
            get { return mCentreY; }
        }

        public short Datum
        {
            get { return mDatum; }
        }

        public double UnitOrientation
        {
            get { return mUnitOrientation; }
        }

        public int OptionFlags
        {
            get { return mOptionFlags; }
        }

        /// <summary>
        /// Constructor for unit entry.  This constructor creates a new instance of
        /// the unit entry from the attributes of the current element.
        /// </summary>
        /// <param name="reader">The xml reader positioned on the unit element.</param>
        public UnitEntry(ref XmlReader reader) {
            // get unit attributes
            RecNo = long.Parse(reader.GetAttribute("RecNo"));
            this.Code = reader.GetAttribute("Code");
            this.UserCode = reader.GetAttribute("UserCode");
            this.Description = reader.GetAttribute("Description");
            // Numeric attributes are required: a missing one makes Parse throw on null, and a
            // value outside the short range throws OverflowException. Missing string attributes
            // just leave null.
            this.Width = short.Parse(reader.GetAttribute("Width"));
            this.Depth = short.Parse(reader.GetAttribute("Depth"));
            this.Height = short.Parse(reader.GetAttribute("Height"));
            this.ExtraDim = short.Parse(reader.GetAttribute("ExtraDim"));
            this.Price = ParseStoredFloat(reader.GetAttribute("Price"));
            this.Flags = int.Parse(reader.GetAttribute("Flags"));
            this.File1 = reader.GetAttribute("File1");
            this.Face1 = reader.GetAttribute("Face1");
            this.Face2 = reader.GetAttribute("Face2");
            this.DoorStyleIndex = short.Parse(reader.GetAttribute("DoorStyleIndex"));
            this.ExtraDim2 = short.Parse(reader.GetAttribute("ExtraDim2"));
            this.ExtraDim3 = short.Parse(reader.GetAttribute("ExtraDim3"));
            this.TapOption = short.Parse(reader.GetAttribute("TapOption"));
            this.ShowerOption = short.Parse(reader.GetAttribute("ShowerOption"));

            // the following are added for version 2004 support
            string str = reader.GetAttribute("CentreX");
            // The layout extras are optional: when an attribute is absent its field keeps 0, so
            // elements written without them still load.
            if (str != null)
                mCentreX = ParseStoredDouble(str);

            str = reader.GetAttribute("CentreY");
            if (str != null)
                mCentreY = ParseStoredDouble(str);

            str = reader.GetAttribute("Datum");
            if (str != null)
                mDatum = short.Parse(str);

            str = reader.GetAttribute("UnitOrientation");
            if (str != null)
                mUnitOrientation = ParseStoredDouble(str);

            str = reader.GetAttribute("OptionFlags");
            if (str != null)
                mOptionFlags = int.Parse(str);
        }

        /// <summary>
        /// Builds a new TUnit from the stored fields. The layout extras are not carried over and
        /// are reachable only through the properties above.
        /// </summary>
        public TUnit ToTUnit() {
            TUnit retVal;
            retVal = new TUnit();
            retVal.Code = this.Code;
            retVal.UserCode = this.UserCode;
            retVal.Description = this.Description;
            retVal.Width = this.Width;
            retVal.Depth = this.Depth;
            retVal.Height = this.Height;
            retVal.ExtraDim = this.ExtraDim;
            retVal.Price = this.Price;
            retVal.Flags = this.Flags;
            retVal.File1 = this.File1;
            retVal.Face1 = this.Face1;
            retVal.Face2 = this.Face2;
            retVal.DoorStyleIndex = this.DoorStyleIndex;
            retVal.ExtraDim2 = this.ExtraDim2;
            retVal.ExtraDim3 = this.ExtraDim3;
            retVal.TapOption = this.TapOption;
            retVal.ShowerOption = this.ShowerOption;

            // Throws if Finish is still null, as after the XML constructor without SetFinish.
            retVal.Finish = Finish.ToTFinish();
            retVal.FinishF = new List<TFinish>();
            foreach (FinishEntry finEntry in FinishF) {
                retVal.FinishF.Add(finEntry.ToTFinish());
            }

            // The array position follows list order, not the index held in each CostEntry.
            float[] costArray = new float[Costs.Count];
            int counter = 0;
            foreach (CostEntry costItem in Costs) {
                costArray[counter] = (float)costItem.value;
                counter++;
            }

            retVal.Cost = costArray;

            return retVal;
        }

        /// <summary>
        /// Add a cost to this entry.
        /// </summary>
        /// <param name="costItem"></param>
        public void AddCost(CostEntry costItem) {
            // Appends at the end, so the cost takes the next array slot in ToTUnit and is written
            // last in SaveEntry.
            Costs.Add(costItem);
        }

        /// <summary>
        /// Replaces the main finish; needed after the XML constructor before converting or saving.
        /// </summary>
        public void SetFinish(FinishEntry fin) {
            this.Finish = fin;
        }

        /// <summary>
        /// Appends a further finish after any added earlier.
        /// </summary>
        public void AddFinishF(FinishEntry fin) {
            this.FinishF.Add(fin);
        }

        /// <summary>
        /// Save this layout entry to the layout file.
        /// </summary>
        /// <param name="writer">The xml writer that points at the layout file being
        /// written.</param>

        protected override void SaveEntry(ref XmlWriter writer) {
            // Writes one Unit element: every field as an attribute, then a Finishes child, then a
            // Costs child.
            writer.WriteStartElement("Unit");
            writer.WriteAttributeString("RecNo", RecNo.ToString());
            writer.WriteAttributeString("Code", this.Code);
            writer.WriteAttributeString("UserCode", UserCode);
            writer.WriteAttributeString("Description", Description);
            writer.WriteAttributeString("Width", Width.ToString());
            writer.WriteAttributeString("Depth", Depth.ToString());
            writer.WriteAttributeString("Height", Height.ToString());
            writer.WriteAttributeString("ExtraDim", ExtraDim.ToString());
            writer.WriteAttributeString("Price", Price.ToString());
            writer.WriteAttributeString("Flags", Flags.ToString());
            writer.WriteAttributeString("File1", File1.ToString());
            writer.WriteAttributeString("Face1", Face1.ToString());
            writer.WriteAttributeString("Face2", Face2.ToString());
            writer.WriteAttributeString("DoorStyleIndex", DoorStyleIndex.ToString());
            writer.WriteAttributeString("ExtraDim2", ExtraDim2.ToString());
            writer.WriteAttributeString("ExtraDim3", ExtraDim3.ToString());
            writer.WriteAttributeString("TapOption", TapOption.ToString());
            writer.WriteAttributeString("ShowerOption", ShowerOption.ToString());

            // the following are added for version 2004 support
            writer.WriteAttributeString("CentreX", CentreX.ToString());
            writer.WriteAttributeString("CentreY", CentreY.ToString());
            // The extras are always written, as 0 when never set, so a file saved here always
            // carries them.
            writer.WriteAttributeString("Datum", mDatum.ToString());
            writer.WriteAttributeString("UnitOrientation", UnitOrientation.ToString());
            writer.WriteAttributeString("OptionFlags", mOptionFlags.ToString());

            // write finish
            writer.WriteStartElement("Finishes");
            // The main finish goes first, then the FinishF list in order.
            Finish.Save(ref writer);
            foreach (FinishEntry finEntry in FinishF) {
                finEntry.Save(ref writer);
            }
            writer.WriteEndElement(); // finish

            // write cost array
            writer.WriteStartElement("Costs");
            foreach (CostEntry costItem in Costs) {
                costItem.Save(ref writer);
            }
            writer.WriteEndElement();
            writer.WriteEndElement(); // Unit
        }

        /// <summary>
        /// Overwrites all five layout extras at once; there is no setter for a single one.
        /// </summary>
        public void SetExtras(double centreX,
                                double centreY,
                                short datum,
                                double unitOrientation,
                                int optionFlags) {
            // if this unit contains any layout extra info not stored in the unit
            // set it here.
            this.mCentreX = centreX;
            this.mCentreY = centreY;
            this.mDatum = datum;
            this.mUnitOrientation = unitOrientation;
            this.mOptionFlags = optionFlags;
        }

    }

}
