/*
 * Holds one room for saving and loading: ten numeric room settings, walls, units or plain items,
 * worktops, cornices, an extras schedule and planner views. A room entry is built either from live
 * model objects, or from the attributes of a "Room" element, in which case the children are added
 * afterwards through the Add and Set methods. The To and Get methods turn the stored entries back
 * into new model objects. SaveEntry writes a "Room" element with one child group per collection,
 * always in the same order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace LORDETRA.IO
{
    public class RoomEntry : BaseEntry
    {
        List<WallEntry> walls;
        /// <summary>
        /// Keyed by each unit's RecNo. AddUnit throws on a duplicate key, because Dictionary.Add
        /// rejects repeated keys.
        /// </summary>
        public Dictionary<Int64, UnitEntry> units;
        /// <summary>
        /// Items are kept as model objects rather than entries. They are written only when the room
        /// has no units.
        /// </summary>
        public List<CItem> items;
        List<WorktopEntry> worktops;
        List<CorniceEntry> cornices;
        ExtrasEntry extras;

        private short PriceGroupIndex;
        private short Flags;
        private int CornWidth;
        private int CornHeight;
        private int PLHeight;
        private int UnitDFL;
        private int RailHeight;
        private int surfHeight;
        private int DFL;
        private int WorktopOverhang;
        /// <summary>
        /// Only the model constructor sets this flag; a room read from XML leaves it false. When it
        /// is true, SaveEntry leaves out the schedule entries.
        /// </summary>
        private bool fSelection;

        private List<PlannerViewEntry> views;

        /// <summary>
        /// Reads only the "Room" attributes and does not move the reader. Every collection starts
        /// empty and is filled by the caller through AddWall, AddWorktop, AddCornice, AddUnit,
        /// SetExtras and addPlannerViewEntry. If an attribute is missing, int.Parse or short.Parse
        /// receives null and throws.
        /// </summary>
        public RoomEntry(ref XmlReader reader)
        {
            walls = new List<WallEntry>();
            units = new Dictionary<long, UnitEntry>();
            items = new List<CItem>();
            worktops = new List<WorktopEntry>();
            cornices = new List<CorniceEntry>();
            extras = new ExtrasEntry();
            views = new List<PlannerViewEntry>();

            PriceGroupIndex = short.Parse(reader.GetAttribute("PriceGroupIndex"));
            Flags = short.Parse(reader.GetAttribute("Flags"));
            CornWidth = int.Parse(reader.GetAttribute("CornWidth"));
            CornHeight = int.Parse(reader.GetAttribute("CornHeight"));
            PLHeight = int.Parse(reader.GetAttribute("PLHeight"));
            UnitDFL = int.Parse(reader.GetAttribute("UnitDFL"));
            RailHeight = int.Parse(reader.GetAttribute("RailHeight"));
            surfHeight= int.Parse(reader.GetAttribute("SurfHeight"));
            DFL = int.Parse( reader.GetAttribute("DFL"));
            WorktopOverhang = int.Parse(reader.GetAttribute("WorktopOverhang"));
        }

        /// <summary>
        /// Walls, worktops, cornices and extras are wrapped in entry objects. Items are added by
        /// reference. The units dictionary stays empty here, so a room built this way saves its
        /// items. For example, three items are written as entries numbered 1, 2 and 3.
        /// </summary>
        public RoomEntry(short PriceGroupIndex, short Flags, int CornWidth, int CornHeight, int PLHeight, int wUnitDFL, int lRailHeight, int surfHeight, int sDFL, int WorktopOverhang, List<CWall> colWalls, List<CItem> Items,List<CWorkTop> colWorktops, List<CCornice> colCornice, List<CScheduleEntry> colExtras, bool fSelection,Dictionary<string, PlannerView> views)
        {
            walls = new List<WallEntry>();
            units = new Dictionary<long, UnitEntry>();
            items = new List<CItem>();
            worktops = new List<WorktopEntry>();
            cornices = new List<CorniceEntry>();
            extras = new ExtrasEntry();
            this.views = new List<PlannerViewEntry>();

            this.PriceGroupIndex = PriceGroupIndex;
            this.Flags = Flags;
            this.CornWidth = CornWidth;
            this.CornHeight = CornHeight;
            this.PLHeight = PLHeight;
            this.UnitDFL = wUnitDFL;
            this.RailHeight = lRailHeight;
            this.surfHeight = surfHeight;
            this.DFL = sDFL;
            this.WorktopOverhang = WorktopOverhang;

            foreach (var wall in colWalls)
            {
                this.walls.Add(new WallEntry(wall));
            }
            foreach (var item in Items)
            {
                this.items.Add(item);
            }
            foreach (var worktop in colWorktops)
            {
                this.worktops.Add(new WorktopEntry(worktop));
            }
            foreach (var cornice in colCornice)
            {
                this.cornices.Add(new CorniceEntry(cornice));
            }
            foreach (var extra in colExtras)
            {
                this.extras.scheduleEntries.Add(new ScheduleEntry(extra));
            }

            // Only the dictionary values are kept, in the dictionary's enumeration order. The
            // string keys are not stored.
            foreach (var view in views)
            {
                this.views.Add(new PlannerViewEntry(view.Value));
            }

            this.fSelection = fSelection;
        }

        public List<PlannerViewEntry> getViews()
        {
            return views;
        }
        public void addPlannerViewEntry(PlannerViewEntry viewEntry)
        {
            views.Add(viewEntry);
        }

        public void AddWall(ref WallEntry e)
        {
            walls.Add(e);
        }

        public void AddWorktop(ref WorktopEntry e)
        {
            worktops.Add(e);
        }

        public void AddCornice(ref CorniceEntry e)
        {
            cornices.Add(e);
        }

        /// <summary>
        /// Copies only the ten scalar settings. Walls, worktops, cornices and extras come from the
        /// separate Get methods.
        /// </summary>
        public void AddToCRoom(ref CRoom cRoom)
        {
            cRoom.PriceGroupIndex = PriceGroupIndex;
            cRoom.Flags = Flags;
            cRoom.mCornWidth = CornWidth;
            cRoom.CornHeight = CornHeight;
            cRoom.PLHeight = PLHeight;
            cRoom.wUnitDFL = UnitDFL;
            cRoom.lRailHeight = RailHeight;
            cRoom.surfHeight = surfHeight;
            cRoom.sDFL = DFL;
            cRoom.mWorktopOverhang = WorktopOverhang;
        }

        public CRoom ToCRoom()
        {
            CRoom cRm = new CRoom();
            AddToCRoom(ref cRm);
            return cRm;
        }

        public List<CScheduleEntry> GetExtrasCScheduleEntries()
        {
            List<CScheduleEntry> entries = new List<CScheduleEntry>();
            foreach (ScheduleEntry entry in extras.scheduleEntries)
            {
                entries.Add(entry.ToCScheduleEntry());
            }

            return entries;
        }

        public List<CWall> GetCWalls()
        {
            List<CWall> cwalls = new List<CWall>();
            foreach (var wall in walls)
            {
                CWall c = wall.ToCWall();
                cwalls.Add(c);
            }

            return cwalls;
        }

        public void SetExtras(ExtrasEntry ex)
        {
            extras = ex;
        }

        public List<CCornice> GetCornices()
        {
            List<CCornice> cornices_results = new List<CCornice>();
            foreach (var cornice in cornices)
            {
                CCornice cCornice = new CCornice();
                // The array length works out to points.Count. An empty point list gives an empty
                // array.
                PointF[] points = new PointF[cornice.points.Count - 1 + 1];
                int i = 0;
                foreach (var corniceEntry in cornice.points)
                {
                    points[i].X = Convert.ToSingle(cornice.points[i].X);
                    points[i].Y = Convert.ToSingle(cornice.points[i].Y);
                    i = i + 1;
                }

                // The points, their count and the datum are all assigned before Resize is called,
                // so Resize works on the loaded outline.
                cCornice.numPoints = cornice.points.Count;
                cCornice.Points = points;
                cCornice.mDatum = cornice.Datum;
                cCornice.fComplete = true;
                cCornice.Resize();
                cornices_results.Add(cCornice);
            }
            return cornices_results;
        }

        public void AddUnit(UnitEntry unitEntry)
        {
            units.Add(unitEntry.RecNo, unitEntry);
        }

        public List<CWorkTop> GetWorkTops()
        {
            List<CWorkTop> cWorktops = new List<CWorkTop>();
            foreach (var worktop in worktops)
            {
                CWorkTop cWorktop = new CWorkTop();
                int i = 0;
                PointF[] points = new PointF[worktop.points.Count - 1 + 1];
                foreach (var worktopEntry in worktop.points)
                {
                    points[i].X = Convert.ToSingle(worktopEntry.X);
                    points[i].Y = Convert.ToSingle(worktopEntry.Y);
                    i = i + 1;
                }
                cWorktop.Points = points;
                cWorktop.numPoints = points.Length;
                cWorktop.mDatum = worktop.Datum;

                i = 0;
                // The array is sized to the number of fillet radii; an empty list gives an empty
                // array.
                float[] frs = new float[worktop.filletRadii.Count - 1 + 1];
                foreach (var fr in worktop.filletRadii)
                {
                    frs[i] = Convert.ToSingle(fr.value);
                    i = i + 1;
                }
                cWorktop.FilletRadii = frs;

                short abc =worktop.Flags;
                // Only a Flags value of zero turns on the defaults. Any other value, such as 1 or
                // 4, clears mUseDefaults and uses the stored thickness and finish.
                cWorktop.mUseDefaults = abc == 0;
                cWorktop.mThickness = worktop.Thickness;
                cWorktop.mFinish = worktop.Finish.ToTFinish();
                // Complete is called only after the points, radii, flags, thickness and finish are
                // all set.
                cWorktop.Complete(false);
                cWorktops.Add(cWorktop);
            }

            return cWorktops;
        }

        public Dictionary<Int64, UnitEntry> GetUnitEntries()
        {
            return units;
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("Room");
            writer.WriteAttributeString("PriceGroupIndex", PriceGroupIndex.ToString());
            writer.WriteAttributeString("Flags", Flags.ToString());
            writer.WriteAttributeString("CornWidth", CornWidth.ToString());
            writer.WriteAttributeString("CornHeight", CornHeight.ToString());
            writer.WriteAttributeString("PLHeight", PLHeight.ToString());
            writer.WriteAttributeString("UnitDFL", UnitDFL.ToString());
            writer.WriteAttributeString("RailHeight", RailHeight.ToString());
            writer.WriteAttributeString("SurfHeight", surfHeight.ToString());
            writer.WriteAttributeString("DFL", DFL.ToString());
            writer.WriteAttributeString("WorktopOverhang", WorktopOverhang.ToString());

            writer.WriteStartElement("Walls");
            foreach (var wall in walls)
            {
                wall.Save(ref writer);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Items");
            if (units.Count == 0 && items.Count != 0)       // Remapped Plan has no units
            {
                // i is increased before each write, so numbering starts at 1. When units and items
                // are both empty, the else branch runs over no units and writes an empty "Items"
                // element.
                int i = 0;
                foreach (var item in items)
                {
                    i += 1;
                    item.FileWrite(i).Save(ref writer);
                }
            }
            else
                foreach (var unit in units.Values)
                {
                    unit.Save(ref writer);
                }
            writer.WriteEndElement();

            writer.WriteStartElement("Worktops");
            foreach (var worktop in worktops)
            {
                worktop.Save(ref writer);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Cornices");
            foreach (var cornice in cornices)
            {
                cornice.Save(ref writer);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Extras");

            // When fSelection is true, the "Extras" element is written empty, and reloading it
            // yields no schedule entries.
            if (fSelection == false)
            {
                writer.WriteStartElement("ScheduleEntries");
                foreach (ScheduleEntry entry in extras.scheduleEntries)
                {
                    entry.Save(ref writer);
                }
                
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("PlannerViews");
            foreach(PlannerViewEntry view in views)
            {
                view.Save(ref writer);
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
