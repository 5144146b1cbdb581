/*
 * Loads a design file from XML into Version, Customer, Room and Finishes by recursive descent.
 * ReadFile accepts elements only inside a Camouflage block and hands each top-level section to a
 * helper on its own ReadSubtree reader. ReadRoom then fans out to walls, items, worktops,
 * cornices, extras and planner views, and those go down to doors, windows, tiles, points, fillet
 * radii and schedule entries. Almost every helper follows one pattern: a first Read that lands on
 * the subtree's own element, a name check, building an entry from that element, then a loop over
 * the rest of the subtree that routes child elements by name. A helper either returns the object
 * it built or attaches it to the RoomEntry passed in by ref.
 */
using LORDETRA.IO.Base;
using LORDETRA.IO.Writers;
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.VisualBasic;

namespace LORDETRA.IO.Readers
{
    class DesignFileReader : BaseReader
    {
        /// <summary>
        /// Each of these three fields stays null if its section is missing, and it is replaced, not
        /// merged, if the section appears twice.
        /// </summary>
        public FinishesEntry Finishes;
        public CustomerEntry Customer;
        public RoomEntry Room;

        public DesignFileReader(string fileName, ref ISaveable saver) : 
            base(fileName, BaseReader.FileType.Design)
        {
            
        }


        protected override void ReadFile(ref XmlReader reader)
        {
            // This is true only between the Camouflage start and end tags; a later Camouflage
            // block opens the gate again.
            bool camouflageReached = false;

            while(reader.Read())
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
                        // A repeated top-level section overwrites the value read earlier.
                        switch(reader.Name)
                        {
                            case "Version":
                                // ReadSubtree gives a reader scoped to this element. Its first
                                // Read moves onto the element itself, which is why each helper
                                // begins with Read and a name check.
                                subtree = reader.ReadSubtree();
                                this.Version = this.ReadVersion(ref subtree);
                                break;

                            case "Customer":
                                subtree = reader.ReadSubtree();
                                this.Customer = this.ReadCustomer(ref subtree);
                                break;

                            case "Room":
                                subtree = reader.ReadSubtree();
                                this.Room = this.ReadRoom(ref subtree);
                                break;

                            case "Finishes":                                
                                subtree = reader.ReadSubtree();
                                this.Finishes = this.ReadFinishes(ref subtree, false);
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
                    // Closing Camouflage clears the gate, so only a new Camouflage element may
                    // follow without throwing.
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

        /// <summary>
        /// Returns null when the subtree is empty or its first node is not Customer. Otherwise
        /// CustomerEntry is built while the reader sits on the Customer element, and this method
        /// reads nothing more itself.
        /// </summary>
        private CustomerEntry ReadCustomer(ref XmlReader reader)
        {
            CustomerEntry customer = null;

            if (reader.Read())
            {
                if (reader.Name.Equals("Customer"))
                {
                    customer = new CustomerEntry(ref reader);                    
                }
            }

            return customer;
        }

        /// <summary>
        /// Builds the RoomEntry from the Room element itself, then reads every later node of the
        /// subtree and routes each child section to a helper that fills this same room object.
        /// Returns null if the first node is not Room.
        /// </summary>
        private RoomEntry ReadRoom(ref XmlReader reader)
        {
            RoomEntry room = null;
            if (reader.Read())
            {
                if (reader.Name.Equals("Room"))
                {
                    room = new RoomEntry(ref reader);                    

                    // Non-element nodes, such as end tags, are passed over; only start elements
                    // are routed.
                    while(reader.Read())
                    { 
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            XmlReader subtree;
                            // Sections may come in any order and may repeat; what a repeat does to
                            // the room depends on the RoomEntry method each helper calls.
                            switch(reader.Name)
                            {
                                case "Walls":
                                    subtree = reader.ReadSubtree();
                                    this.ReadRoomWalls(ref room, ref subtree);
                                    break;

                                case "Items":
                                    subtree = reader.ReadSubtree();
                                    this.ReadRoomItems(ref room, ref subtree);
                                    break;

                                case "Worktops":
                                    subtree = reader.ReadSubtree();
                                    this.ReadRoomWorktops(ref room, ref subtree);
                                    break;

                                case "Cornices":
                                    subtree = reader.ReadSubtree();
                                    this.ReadRoomCornices(ref room, ref subtree);
                                    break;

                                case "Extras":
                                    subtree = reader.ReadSubtree();
                                    ReadRoomExtras(ref room, ref subtree);
                                    break;

                                case "PlannerViews":
                                    subtree = reader.ReadSubtree();
                                    ReadPlannerViews(ref room, ref subtree);
                                    break;

                                // Unlike the Items, Worktops or Cornices loops, an unknown child
                                // name here throws instead of being passed over.
                                default:
                                    throw new Exception("Unexpected error reading file");
                            }
                        }
                    }
                }
            }

            return room;
        }

        /// <summary>
        /// The first Read is not checked: it moves onto the PlannerViews element without comparing
        /// its name, so the loop starts at the first node inside it.
        /// </summary>
        private void ReadPlannerViews(ref RoomEntry room, ref XmlReader reader)
        {
            reader.Read();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    string nodeData = reader.Name;
                    if(nodeData.Equals("PlannerView"))
                    {
                        // PlannerViewEntry is built from this reader directly, not from a subtree.
                        // Any child element it leaves unread therefore reaches this loop, and that
                        // element throws unless it is also named PlannerView.
                        PlannerViewEntry plannerView = new PlannerViewEntry(ref reader);
                        room.addPlannerViewEntry(plannerView);
                    }
                    else
                    {
                        throw new Exception("Unexpected error reading file");
                    }
                }
            }
        }

        /// <summary>
        /// Always calls SetExtras, even when the subtree is empty or does not start with Extras. In
        /// that case the room gets an ExtrasEntry whose scheduleEntries list is empty, never null.
        /// </summary>
        private void ReadRoomExtras(ref RoomEntry room, ref XmlReader reader)
        {
            ExtrasEntry extras = new ExtrasEntry();
            extras.scheduleEntries = new List<ScheduleEntry>();
            
            if (reader.Read())
            {
                if (reader.Name.Equals("Extras"))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            switch (reader.Name)
                            {
                                // Other element names are passed over, but no subtree is taken for
                                // them, so the loop still reads their descendants. A second
                                // ScheduleEntries block replaces the first list.
                                case "ScheduleEntries":
                                    XmlReader subtree = reader.ReadSubtree();
                                    extras.scheduleEntries = this.ReadRoomScheduleEntries(ref subtree);
                                    break;
                            }
                        }
                    }
                }
            }
            
            room.SetExtras(extras);
        }

        /// <summary>
        /// Every child element of Walls must be Wall, or the read throws. Each Wall is parsed on
        /// its own subtree and passed to AddWall in file order.
        /// </summary>
        private void ReadRoomWalls(ref RoomEntry room, ref XmlReader reader)
        {
            if(reader.Read())
            {
                if (reader.Name.Equals("Walls"))
                {
                    while(reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            string nodeData = reader.Name;
                            if (nodeData.Equals("Wall"))
                            {
                                XmlReader subtree = reader.ReadSubtree();
                                WallEntry wall = this.ReadRoomWall(ref subtree);
                                room.AddWall(ref wall);
                            }
                            else
                            {
                                throw new Exception("Unexpected error reading file");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the WallEntry from the Wall element's own node, then fills points, doors, windows
        /// and tiles from its child sections. A repeated section replaces the earlier list, and a
        /// missing one leaves that field as the WallEntry constructor set it.
        /// </summary>
        private WallEntry ReadRoomWall(ref XmlReader reader)
        {
            WallEntry wall = null;
            if (reader.Read())
            {
                if (reader.Name.Equals("Wall"))
                {
                    wall = new WallEntry(reader);                    
                    while(reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            XmlReader subtree;
                            switch (reader.Name)
                            {
                                case "Points":
                                    subtree = reader.ReadSubtree();
                                    wall.points = this.ReadRoomWallPoints(ref subtree);
                                    break;

                                case "Doors":
                                    subtree = reader.ReadSubtree();
                                    wall.doors = this.ReadRoomDoors(ref subtree);
                                    break;

                                case "Windows":
                                    subtree = reader.ReadSubtree();
                                    wall.windows = this.ReadRoomWindows(ref subtree);
                                    break;

                                case "Tiles":
                                    subtree = reader.ReadSubtree();
                                    wall.tiles = this.ReadRoomTiles(ref subtree);
                                    break;

                                default:
                                    // Wall is strict: a child name outside these four sections
                                    // throws, whereas the window, door and tile readers pass
                                    // unknown names over.
                                    throw new Exception("Unexpected error reading file");
                            }
                        }
                    }
                }
            }

            return wall;
        }

        /// <summary>
        /// Returns an empty list, not null, when there are no Window elements or the subtree does
        /// not start with Windows.
        /// </summary>
        private List<WindowEntry> ReadRoomWindows(ref XmlReader reader)
        {
            List<WindowEntry> winds = new List<WindowEntry>();
            
            if (reader.Read())
            {
                if (reader.Name.Equals("Windows"))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            switch (reader.Name)
                            {
                                // Elements with other names are skipped, but no subtree is taken
                                // for them, so the loop still walks into their children. A Window
                                // nested inside such an element would be collected too.
                                case "Window":
                                    XmlReader subtree = reader.ReadSubtree();
                                    winds.Add(this.ReadRoomWindow(ref subtree));
                                    break;
                            }
                        }
                    }
                }
            }

            return winds;
        }

        /// <summary>
        /// A window carries two point sets read by the same ReadPoints call with different names:
        /// Points holds Point items and HPoints holds HPoint items. Returns null if the first node
        /// is not Window.
        /// </summary>
        private WindowEntry ReadRoomWindow(ref XmlReader reader)
        {
            WindowEntry wind = null;
            if (reader.Read())
            {
                if (reader.Name.Equals("Window"))
                {
                    wind = new WindowEntry(reader);

                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            XmlReader subtree;
                            switch(reader.Name)
                            {
                                case "Points":
                                    subtree = reader.ReadSubtree();
                                    wind.points = this.ReadPoints(ref subtree, "Points", "Point");
                                    break;
                                case "HPoints":
                                    subtree = reader.ReadSubtree();
                                    wind.hPoints = this.ReadPoints(ref subtree, "HPoints", "HPoint");
                                    break;
                            }
                        }
                    }
                }
            }

            return wind;
        }

        /// <summary>
        /// The container is Tiles but each item element is named Tiling; that is the name matched
        /// here and again in ReadRoomTile.
        /// </summary>
        private List<TileEntry> ReadRoomTiles(ref XmlReader reader)
        {
            List<TileEntry> tiles = new List<TileEntry>();

            if (reader.Read())
            {
                if (reader.Name.Equals("Tiles"))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            switch (reader.Name)
                            {
                                case "Tiling":
                                    XmlReader subtree = reader.ReadSubtree();
                                    tiles.Add(this.ReadRoomTile(ref subtree));
                                    break;
                            }
                        }
                    }
                }
            }

            return tiles;
        }

        /// <summary>
        /// A tile takes only a Points section; any other child element is passed over.
        /// </summary>
        private TileEntry ReadRoomTile(ref XmlReader reader)
        {
            TileEntry tile = null;
            if (reader.Read())
            {
                if (reader.Name.Equals("Tiling"))
                {
                    tile = new TileEntry(reader);

                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            switch (reader.Name)
                            {
                                case "Points":
                                    XmlReader subtree = reader.ReadSubtree();
                                    tile.points = this.ReadPoints(ref subtree, "Points", "Point");
                                    break;
                            }
                        }
                    }
                }
            }

            return tile;
        }

        /// <summary>
        /// Each Unit is parsed by ReadItemUnit, the same call the unit and light list readers use,
        /// and handed to AddUnit. Other element names are ignored.
        /// </summary>
        private void ReadRoomItems(ref RoomEntry room, ref XmlReader reader)
        {
            if (reader.Read())
            {
                if (reader.Name.Equals("Items"))
                {
                    while(reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            switch(reader.Name)
                            {
                                case "Unit":
                                    XmlReader subtree = reader.ReadSubtree();
                                    room.AddUnit(this.ReadItemUnit(ref subtree));
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wall points are built by ReadRoomWallPoint as WallPoint objects, not through ReadPoints,
        /// and any child element other than Point throws. An empty Points element yields an empty
        /// list.
        /// </summary>
        private List<WallPoint> ReadRoomWallPoints(ref XmlReader reader)
        {
            List<WallPoint> points = new List<WallPoint>();
            if (reader.Read())
            {
                if (reader.Name.Equals("Points"))
                {
                    while(reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            string nodeData = reader.Name;
                            if (nodeData.Equals("Point"))
                            {
                                XmlReader subtree = reader.ReadSubtree();
                                points.Add(this.ReadRoomWallPoint(ref subtree));
                            }
                            else
                            {
                                throw new Exception("Unexpected error reading file");
                            }
                        }
                    }                    
                }
            }

            return points;
        }

        /// <summary>
        /// Returns null if the first node is not Point. Otherwise the WallPoint constructor reads
        /// from the reader while it sits on the Point element.
        /// </summary>
        private WallPoint ReadRoomWallPoint(ref XmlReader reader)
        {
            WallPoint point = null;
            if (reader.Read())
            {
                if (reader.Name.Equals("Point"))
                {
                    point = new WallPoint(ref reader);
                }
            }

            return point;
        }

        /// <summary>
        /// This works like ReadRoomWindows: it returns an empty list when there are no doors, and
        /// elements not named Door are passed over.
        /// </summary>
        private List<DoorEntry> ReadRoomDoors(ref XmlReader reader)
        {
            List<DoorEntry> doors = new List<DoorEntry>();

            if (reader.Read())
            {
                if (reader.Name.Equals("Doors"))
                {
                    while(reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            switch (reader.Name)
                            {
                                case "Door":
                                    XmlReader subtree = reader.ReadSubtree();
                                    doors.Add(this.ReadRoomDoor(ref subtree));
                                    break;
                            }
                        }
                    }
                }
            }

            return doors;
        }

        /// <summary>
        /// Like a window, a door reads Points with Point items and HPoints with HPoint items. A
        /// repeated section overwrites the earlier list.
        /// </summary>
        private DoorEntry ReadRoomDoor(ref XmlReader reader)
        {
            DoorEntry door = null;
            if (reader.Read())
            {
                if (reader.Name.Equals("Door"))
                {
                    door = new DoorEntry(ref reader);

                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            XmlReader subtree;
                            switch(reader.Name)
                            {
                                case "Points":
                                    subtree = reader.ReadSubtree();
                                    door.points = this.ReadPoints(ref subtree, "Points", "Point");
                                    break;
                                case "HPoints":
                                    subtree = reader.ReadSubtree();
                                    door.hPoints = this.ReadPoints(ref subtree, "HPoints", "HPoint");
                                    break;
                            }
                        }
                    }
                }
            }

            return door;
        }

        /// <summary>
        /// Each Worktop is parsed on its own subtree and passed to AddWorktop by ref; other child
        /// names are ignored.
        /// </summary>
        private void ReadRoomWorktops(ref RoomEntry room, ref XmlReader reader)
        {
            if (reader.Read())
            {
                if (reader.Name.Equals("Worktops"))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            switch (reader.Name)
                            {
                                case "Worktop":
                                    XmlReader subtree = reader.ReadSubtree();
                                    WorktopEntry worktop = this.ReadRoomWorktop(ref subtree);
                                    room.AddWorktop(ref worktop);
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A worktop takes three optional sections: Points, FilletRadii and one Finish read by
        /// ReadFinishEntry. A repeated section overwrites the earlier value, and unknown names are
        /// passed over.
        /// </summary>
        private WorktopEntry ReadRoomWorktop(ref XmlReader reader)
        {
            WorktopEntry work = null;
            if (reader.Read())
            {
                if (reader.Name.Equals("Worktop"))
                {
                    work = new WorktopEntry(ref reader);

                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            XmlReader subtree;
                            switch (reader.Name)
                            {
                                case "Points":
                                    subtree = reader.ReadSubtree();
                                    work.points = this.ReadPoints(ref subtree, "Points", "Point");
                                    break;

                                case "FilletRadii":
                                    subtree = reader.ReadSubtree();
                                    work.filletRadii = this.ReadFilletRadii(ref subtree);
                                    break;
                                case "Finish":
                                    subtree = reader.ReadSubtree();
                                    work.Finish = this.ReadFinishEntry(ref subtree);
                                    break;
                            }
                        }
                    }
                }
            }

            return work;
        }

        /// <summary>
        /// Returns an empty list if no FilletRadius elements are present; the items are added in
        /// file order, each built on its own subtree.
        /// </summary>
        private List<FilletRadius> ReadFilletRadii(ref XmlReader reader)
        {
            List<FilletRadius> fr = new List<FilletRadius>();
            if (reader.Read())
            {
                if (reader.Name.Equals("FilletRadii"))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            switch (reader.Name)
                            {
                                case "FilletRadius":
                                    XmlReader subtree = reader.ReadSubtree();
                                    fr.Add(this.ReadFilletRadius(ref subtree));
                                    break;
                            }
                        }
                    }
                }
            }

            return fr;
        }

        private FilletRadius ReadFilletRadius(ref XmlReader reader)
        {
            // This stays null only when the subtree's first node is not FilletRadius. That cannot
            // happen for the subtrees ReadFilletRadii passes in, because it matched that name
            // first.
            FilletRadius fr = null;
            if (reader.Read())
            {
                if (reader.Name.Equals("FilletRadius"))
                {
                    fr = new FilletRadius(reader);
                }
            }

            return fr;
        }

        /// <summary>
        /// Each Cornice is parsed on its own subtree and passed to AddCornice by ref; other child
        /// names are ignored.
        /// </summary>
        private void ReadRoomCornices(ref RoomEntry room, ref XmlReader reader)
        {
            if (reader.Read())
            {
                if (reader.Name.Equals("Cornices"))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            switch (reader.Name)
                            {
                                case "Cornice":
                                    XmlReader subtree = reader.ReadSubtree();
                                    CorniceEntry cornice = this.ReadRoomCornice(ref subtree);
                                    room.AddCornice(ref cornice);
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other item readers, this one creates the entry before checking the name, so
        /// it never returns null. If the first node is not Cornice, an empty CorniceEntry comes
        /// back.
        /// </summary>
        private CorniceEntry ReadRoomCornice(ref XmlReader reader)
        {
            CorniceEntry corn = new CorniceEntry();
            if (reader.Read())
            {
                if (reader.Name.Equals("Cornice"))
                {
                    // Datum must be present and must fit a 16-bit signed integer. "120" becomes
                    // 120, a missing attribute makes short.Parse throw ArgumentNullException,
                    // non-numeric text throws FormatException, and "40000" throws
                    // OverflowException.
                    corn.Datum = short.Parse(reader.GetAttribute("Datum"));

                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            switch (reader.Name)
                            {
                                case "Points":
                                    XmlReader subtree = reader.ReadSubtree();
                                    corn.points = this.ReadPoints(ref subtree, "Points", "Point");
                                    break;
                            }
                        }
                    }
                }
            }

            return corn;
        }

        /// <summary>
        /// Returns an empty list when there are no ScheduleEntry elements. Each one is built on its
        /// own subtree, in file order.
        /// </summary>
        private List<ScheduleEntry> ReadRoomScheduleEntries(ref XmlReader reader)
        {
            List<ScheduleEntry> se = new List<ScheduleEntry>();
            if (reader.Read())
            {
                if (reader.Name.Equals("ScheduleEntries"))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            switch (reader.Name)
                            {
                                case "ScheduleEntry":
                                    XmlReader subtree = reader.ReadSubtree();
                                    se.Add(this.ReadRoomScheduleEntry(ref subtree));
                                    break;
                            }
                        }
                    }
                }
            }

            return se;
        }

        /// <summary>
        /// Returns null only if the subtree's first node is not ScheduleEntry; otherwise
        /// ScheduleEntry is built from the reader on that element.
        /// </summary>
        private ScheduleEntry ReadRoomScheduleEntry(ref XmlReader reader)
        {
            ScheduleEntry se = null;
            if(reader.Read())
            {
                if (reader.Name.Equals("ScheduleEntry"))
                    se = new ScheduleEntry(reader);
            }

            return se;
        }
    }
}
