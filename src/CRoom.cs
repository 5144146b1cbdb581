/*
 * Holds one room of a design: its walls, the items placed in it, room settings copied from the
 * defaults, customer details, schedule extras and saved planner views. Contents is kept in
 * ascending Top order by AddUnit and SortAll, and several lookups depend on that order. Init
 * computes outside wall points from inside points and then the extents from both; FileRead loads
 * the state and recomputes the extents. BoundingBox and UpdateLightPos read those extents. Draw,
 * DrawAfter and DrawSlice render 2D views, while Create3D and GetAssetList add walls, floor,
 * ceiling and items to the shared modMain.Scene.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using LORDETRA.IO;

namespace LORDETRA
{
    [Microsoft.VisualBasic.CompilerServices.OptionText]
    public partial class CRoom
    {
        /// <summary>
        /// These room settings are copied from modMain.Def by Init and passed to the design file by
        /// FileWrite.
        /// </summary>
        public int CornHeight;
        public int PLHeight;
        public int wUnitDFL;
        public int lRailHeight;
        public int surfHeight;
        public int sDFL;
        /// <summary>
        /// getWalls uses this to place each wall's planner view this many units inside the room
        /// from the wall's inside edge.
        /// </summary>
        private const float DISTANCE_FROM_WALL = 50f;
        /// <summary>
        /// Stored in mCustomer and read or written whole by the design file in FileRead and
        /// FileWrite.
        /// </summary>
        public struct TCustomer
        {
            public string Name;
            public string Address;
            public string Phone;
            public string Notes;
        }
        private struct TScheduleEntry
        {
            public string Code;
            public string Description;
            public short Quantity;
        }
        /// <summary>
        /// Returns the live dictionary, so changes made through it change the room's saved views.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, PlannerView> plannerViews
        {
            get { return views; }
        }
        public short Flags;
        public short PriceGroupIndex;
        /// <summary>
        /// Kept in ascending Top order, so later items sit higher. FindUppermostItem and
        /// FindAlignItem rely on this order to prefer higher items.
        /// </summary>
        public System.Collections.Generic.List<CItem> Contents;
        /// <summary>
        /// Extents of every wall's inside and outside points, set by CalculateExtents. They keep
        /// their old values while there are no walls.
        /// </summary>
        private float X1, X2, Y1, Y2;
        /// <summary>
        /// Extra schedule lines. FileRead loads them, the schedule forms take them by ref, and
        /// ShowSchedule swaps in a cloned copy when its dialog is cancelled.
        /// </summary>
        private System.Collections.Generic.List<CScheduleEntry> colExtras;
        private System.Collections.Generic.List<CWall> colWalls;
        /// <summary>
        /// Init assigns this field directly, so loading the defaults does not run the CornWidth
        /// setter or resize any cornices.
        /// </summary>
        internal int mCornWidth;
        internal int mWorktopOverhang;
        private bool mShowWorktops;
        private bool mShowLights;
        /// <summary>
        /// Set by UpdateLightPos from the room centre or from a window.
        /// </summary>
        private Point3D mLightPos;
        private float mLightAngle;

        /// <summary>
        /// Filled by the design file's readPlanViews and written by FileWrite.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, PlannerView> views;

        public CRoom()
        {
            Contents = new System.Collections.Generic.List<CItem>();
            colExtras = new System.Collections.Generic.List<CScheduleEntry>();
            colWalls = new System.Collections.Generic.List<CWall>();
            mShowWorktops = true;
            mShowLights = true;
            views = new System.Collections.Generic.Dictionary<string, PlannerView>();
            // Gives every customer string a value, so the trimming getters never start from an
            // unset field.
            mCustomer.Name = "";
            mCustomer.Address = "";
            mCustomer.Notes = "";
            mCustomer.Phone = "";
        }

        /// <summary>
        /// Requires at least one wall, because CalculateOuterPoints reads the first wall's width.
        /// Outside points are computed before the extents, because CalculateExtents reads them.
        /// </summary>
        public void Init()
        {
            CalculateOuterPoints();
            CalculateExtents();

            // The viewer skips reloading the defaults from file and uses whatever modMain.Def
            // already holds.
            if (!modMain.IsViewer())
            {
                modMain.cMan.FileReadDefaults();
            }

            CDefaults def = modMain.Def;
            CornHeight = def.CornHeight;
            mCornWidth = def.CornWidth;
            Flags = def.Flags;
            lRailHeight = def.lRailHeight;
            sDFL = def.sDFL;
            surfHeight = def.surfHeight;
            wUnitDFL = def.wUnitDFL;
            // Unlike CornWidth, this goes through the property, so each item's ChangeOverhang runs
            // when the value differs.
            WorktopOverhang = def.WorktopOverhang;
            PLHeight = def.PLHeight;
        }

        /// <summary>
        /// Builds a throwaway scene only to learn which files the room needs: textures, interior
        /// models per item, their material libraries, the assets of every scene model, and fixed
        /// handle, leg and rod models. The list is not de-duplicated. On return, modMain.Scene and
        /// FaceBuilder are left null, so any scene built before this call is gone.
        /// </summary>
        public System.Collections.Generic.List<string> GetAssetList()
        {
            System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();

            // Create3D and AddCF add faces to modMain.Scene, so a fresh scene and face builder
            // must exist first.
            modMain.Scene = new CScene();
            modMain.FaceBuilder = new CFaceBuilder();

            Create3D();

            CTextureManager txtMan = new CTextureManager();
            result.AddRange(txtMan.GetTextureFileList());

            foreach (CItem item in Contents)
            {
                string text = "";
                string code = item.Code;
                // Codes are matched without regard to case. The first match picks the interior
                // model name, and some codes further choose by UserCode. A "925 DC" item whose
                // user code is not "940 DCR" keeps an empty name and adds nothing.
                if (Operators.CompareString(code, "SLDRS", TextCompare: true) == 0)
                {
                    text = "singleRobe";
                }
                else if (Operators.CompareString(code, "SLDRD", TextCompare: true) == 0)
                {
                    text = "doubleRobe";
                }
                else if (Operators.CompareString(code, "SR", TextCompare: true) == 0)
                {
                    string userCode = item.UserCode;
                    if (Operators.CompareString(userCode, "500 3DR", TextCompare: true) == 0)
                    {
                        text = "singleRobe3Draw";
                    }
                    else if (Operators.CompareString(userCode, "500 4DR", TextCompare: true) == 0)
                    {
                        text = "singleRobe4Draw";
                    }
                    else
                    {
                        text = "singleRobe";
                    }
                }
                else if (Operators.CompareString(code, "DR", TextCompare: true) == 0)
                {
                    string userCode = item.UserCode;
                    if (Operators.CompareString(userCode, "1000 3DR", TextCompare: true) == 0)
                    {
                        text = "doubleRobe3Draw";
                    }
                    else if (Operators.CompareString(userCode, "1000 4DR", TextCompare: true) == 0)
                    {
                        text = "doubleRobe4Draw";
                    }
                    else
                    {
                        text = "doubleRobe";
                    }
                }
                else if (Operators.CompareString(code, "CNRL", TextCompare: true) == 0)
                {
                    text = "doubleRobe";
                }
                else if (Operators.CompareString(code, "CNRR", TextCompare: true) == 0)
                {
                    text = "doubleRobe";
                }
                else if (Operators.CompareString(code, "TR", TextCompare: true) == 0)
                {
                    text = "tripleRobe";
                }
                else if (Operators.CompareString(code, "925 DC", TextCompare: true) == 0)
                {
                    if (Operators.CompareString(item.UserCode, "940 DCR", TextCompare: true) == 0)
                    {
                        text = "DCR";
                    }
                }
                else if (Operators.CompareString(code, "925 C HL", TextCompare: true) == 0)
                {
                    text = "LCR";
                }
                else if (Operators.CompareString(code, "DPCH", TextCompare: true) == 0)
                {
                    text = "AER";
                }

                // Only items with a model name and an ExtraDim3 other than -1 get an interior
                // model. Example: "doubleRobe" with ExtraDim3 3 gives
                // "\\Models\\doubleRobeInterior3.obj".
                if (Operators.CompareString(text, "", TextCompare: true) != 0 && item.U.ExtraDim3 != -1)
                {
                    string text2 = "\\OBJ\\" + text + "Interior" + item.U.ExtraDim3 + ".obj";
                    text2 = text2.Replace("\\OBJ", "\\Models");
                    result.Add(text2);
                    // The OBJ file is scanned line by line for material library references, which
                    // must be listed too.
                    System.IO.StreamReader streamReader = new System.IO.StreamReader(modMain.ExpandAssetPath(text2));
                    while (streamReader.Peek() != -1)
                    {
                        string text3 = streamReader.ReadLine();
                        // The match is case-sensitive and needs more than six characters. "mtllib
                        // robe.mtl" yields "\\Models\\robe.mtl", because Substring(7) skips the
                        // keyword and one separator.
                        if (text3.Length > 6 && text3.Substring(0, 6).Equals("mtllib"))
                        {
                            string value = "\\Models\\" + text3.Substring(7);
                            result.Add(value);
                        }
                    }
                }
            }

            foreach (CModel model in modMain.Scene.Models)
            {
                result.AddRange(model.AssetList);
            }

            if (modMain.Scene.HasSmallHandle())
            {
                result.Add("\\Models\\Round.3dm");
            }

            if (modMain.Scene.HasDefaultHandle())
            {
                result.Add("\\Models\\Knob.3dm");
            }

            if (modMain.Scene.Legs.Count > 0)
            {
                result.Add("\\Models\\Leg.3dm");
            }

            // The rod model is always listed, whatever the room holds.
            result.Add("\\Models\\Rod.3dm");
            modMain.Scene = null;
            modMain.FaceBuilder = null;
            return result;
        }

        /// <summary>
        /// Builds one planner view per wall, in wall order. The view's position is the midpoint of
        /// the wall's inside edge, moved DISTANCE_FROM_WALL along the direction from the outside
        /// midpoint to the inside midpoint, that is, into the room.
        /// </summary>
        public System.Collections.Generic.List<PlannerView> getWalls()
        {
            System.Collections.Generic.List<PlannerView> retval = new System.Collections.Generic.List<PlannerView>();
            foreach (CWall wall in colWalls)
            {
                System.Drawing.PointF[] outMid = wall.outsidePoints;
                System.Drawing.PointF[] inMid = wall.insidePoints;

                Vec2 outPoint = new Vec2(0f, 0f) { X = (outMid[0].X + outMid[1].X) / 2, Y = (outMid[0].Y + outMid[1].Y) / 2 };
                Vec2 inPoint = new Vec2(0f, 0f) { X = (inMid[0].X + inMid[1].X) / 2, Y = (inMid[0].Y + inMid[1].Y) / 2 };

                // Plan Y becomes 3D Z and height stays 0. Example: outside midpoint (0,-10) and
                // inside midpoint (0,0) give (0,0,10), which normalises to (0,0,1), scales to
                // (0,0,50), and places the view at (0,0,50).
                Vec3 vector = new Vec3(0f, 0f, 0f) { X = inPoint.X - outPoint.X, Y = 0, Z = inPoint.Y - outPoint.Y };
                vector.normalise();
                vector *= DISTANCE_FROM_WALL;

                Vec3 point = new Vec3(inPoint.X + vector.X, 0f, inPoint.Y + vector.Z);

                double wallAng = wall.angle;
                // The wall angle is stored in degrees and converted to radians for the view.
                PlannerView pV = new PlannerView(point, (float)(wallAng * (Math.PI / 180)), wall.Length, true);
                retval.Add(pV);
            }
            return retval;
        }
        /// <summary>
        /// Inserts the item before the first item with a greater Top, which keeps Contents sorted.
        /// An item whose Top equals others goes after them. Example: with tops 100, 200, 200, 300,
        /// a new 200 is inserted at index 3, before the 300. Marks the design dirty.
        /// </summary>
        public void AddUnit(CItem o)
        {
            bool fAdded = false;

            if (Contents.Count == 0)
            {
                Contents.Add(o);
            }
            else
            {
                for (int i = 0; i <= Contents.Count - 1; i++)
                {
                    if (o.Top < Contents[i].Top)
                    {
                        Contents.Insert(i, o);
                        fAdded = true;
                        break;
                    }
                }

                if (!fAdded)
                {
                    Contents.Add(o);
                }
            }

            modMain.Def.Dirty = true;
        }

        private void CalculateOuterPoints()
        {
            System.Drawing.PointF[] points = new System.Drawing.PointF[colWalls.Count - 1 + 1];
            int loopTo = colWalls.Count - 1;
            for (int I = 0; I <= loopTo; I++)
            {
                // X comes from the wall's indexer at 0, and Y from its first inside point.
                points[I].X = colWalls[I][0];
                points[I].Y = colWalls[I].get_insidePointY(0);
            }
            int Width = (int)Math.Round(colWalls[0].Width);
            // ShrinkPolygon rewrites the array in place through ref. An empty wall list fails on
            // colWalls[0] above.
            modFunctions.ShrinkPolygon(ref points, Width);

            int II;
            int loopTo1 = colWalls.Count - 1;
            for (II = 0; II <= loopTo1; II++)
            {
                if (II == colWalls.Count - 1)
                {
                    // Last edge
                    colWalls[II].setOutsidePoints(0, points[II].X, points[II].Y);
                    colWalls[II].setOutsidePoints(1, points[0].X, points[0].Y);
                }
                else
                {
                    int J = II + 1;

                    colWalls[II].setOutsidePoints(0, points[II].X, points[II].Y);
                    colWalls[II].setOutsidePoints(1, points[J].X, points[J].Y);
                }
            }
        }

        /// <summary>
        /// The setter does nothing when the value is unchanged. Otherwise it stores the value and
        /// resizes every cornice, so cornices follow the new width.
        /// </summary>
        public int CornWidth
        {
            get
            {
                int CornWidth = mCornWidth;
                return CornWidth;
            }
            set
            {
                if (mCornWidth != value)
                {
                    mCornWidth = value;
                    foreach (CItem o in Contents)
                    {
                        if (o is CCornice)
                        {
                            (o as CCornice).Resize();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// On a real change, every item gets ChangeOverhang, not only worktops.
        /// </summary>
        public int WorktopOverhang
        {
            get
            {
                int WorktopOverhang = mWorktopOverhang;
                return WorktopOverhang;
            }
            set
            {
                if (mWorktopOverhang != value)
                {
                    mWorktopOverhang = value;
                    foreach (CItem Item in Contents)
                    {
                        Item.ChangeOverhang();
                    }
                }
            }
        }

        public float TopDrawerHeight
        {
            get
            {
                float TopDrawerHeight;
                // Bit 32 of Flags picks 180 instead of 144.
                if ((Flags & 32) > 0)
                {
                    TopDrawerHeight = 180f;
                }
                else
                {
                    TopDrawerHeight = 144f;
                }

                return TopDrawerHeight;
            }
        }

        public bool ShowWorktops
        {
            get
            {
                bool ShowWorktops = mShowWorktops;
                return ShowWorktops;
            }
            set => mShowWorktops = value;
        }

        public bool ShowLights
        {
            get
            {
                bool ShowLights = mShowLights;
                return ShowLights;
            }
            set => mShowLights = value;
        }

        public System.Collections.Generic.List<CWall> Walls
        {
            get
            {
                System.Collections.Generic.List<CWall> Walls = colWalls;
                return Walls;
            }
        }

        public float Height
        {
            get
            {
                // A room with no walls reports 2430. Otherwise the first wall's height stands for
                // the whole room.
                if (colWalls.Count > 0)
                {
                    return colWalls[0].Height;
                }

                return 2430.0f;
            }
        }

        /// <summary>
        /// Builds a new list on each read: hob and sink items whose unit flags have bit 0x20000000
        /// set.
        /// </summary>
        public System.Collections.Generic.List<CHobSink> InsetItems
        {
            get
            {
                System.Collections.Generic.List<CHobSink> InsetItems = new System.Collections.Generic.List<CHobSink>();
                foreach (CItem Item in Contents)
                {
                    if (Item is CHobSink && (Item.U.Flags & 0x20000000) > 0)
                    {
                        InsetItems.Add((CHobSink)Item);
                    }
                }
                return InsetItems;
            }
        }

        /// <summary>
        /// The customer getters trim, but the setters store values as given, so trimming happens on
        /// every read.
        /// </summary>
        public string CustomerName
        {
            get
            {
                string CustomerName = Strings.Trim(mCustomer.Name);
                return CustomerName;
            }
            set => mCustomer.Name = value;
        }

        public string CustomerAddress
        {
            get
            {
                string CustomerAddress = Strings.Trim(mCustomer.Address);
                return CustomerAddress;
            }
            set => mCustomer.Address = value;
        }

        public string CustomerPhone
        {
            get
            {
                string CustomerPhone = Strings.Trim(mCustomer.Phone);
                return CustomerPhone;
            }
            set => mCustomer.Phone = value;
        }

        public string CustomerNotes
        {
            get
            {
                string CustomerNotes = Strings.Trim(mCustomer.Notes);
                return CustomerNotes;
            }
            set => mCustomer.Notes = value;
        }
        private TCustomer mCustomer;
        /// <summary>
        /// Sums the Length of every cornice in Contents, so the total is 0 when there are none.
        /// </summary>
        public float CorniceLength
        {
            get
            {
                float CorniceLength = 0f;
                foreach (var item in Contents)
                {
                    if (item is CCornice)
                    {
                        CorniceLength += (item as CCornice).Length;
                    }
                }
                return CorniceLength;
            }
        }

        internal Point3D LightPos
        {
            get
            {
                Point3D Result = default;
                Result.X = mLightPos.X;
                Result.Y = mLightPos.Y;
                Result.Z = mLightPos.Z;
                return Result;
            }
        }

        public float LightAngle => mLightAngle;

        /// <summary>
        /// Counts items whose DownLight is set, whatever their type. RemoveAll("LIGHT") clears this
        /// flag on items that are not lights.
        /// </summary>
        public int DownLightCount
        {
            get
            {
                int DownLightCount = 0;
                foreach (CItem Item in Contents)
                {
                    if (Item.DownLight)
                    {
                        DownLightCount++;
                    }
                }
                return DownLightCount;
            }
        }

        /// <summary>
        /// Needs modMain.Scene to exist, because AddCF adds the floor and ceiling to it. Lighting
        /// is created for every item before any geometry. Walls come next, each followed by its
        /// doors, windows and tiles, then the floor and ceiling, and last the items' own 3D.
        /// </summary>
        public void Create3D()
        {
            foreach (CItem Item in Contents)
            {
                Item.CreateLighting();
            }

            foreach (CWall Wall in colWalls)
            {
                Wall.Create3D();

                foreach (CDoor Door in Wall.Doors)
                {
                    Door.Create3D();
                }

                foreach (CWindow Window in Wall.Windows)
                {
                    Window.Create3D();
                }

                foreach (CTiling Tile in Wall.Tiles)
                {
                    Tile.Create3D();
                }
            }

            AddCF();

            foreach (CItem Item in Contents)
            {
                Item.Create3D();
            }
        }

        /// <summary>
        /// Adds two room faces to the scene. The polygon held in Ceiling gets the floor finish,
        /// with points at height 0 in reverse wall order and Direction 1. The polygon held in Floor
        /// gets the ceiling finish, with points at each wall's height in wall order and Direction
        /// -1. The opposite point orders and directions make the two faces point opposite ways.
        /// </summary>
        private void AddCF()
        {
            var Ceiling = new CPolygon();
            var Floor = new CPolygon();

            // ----- Floor -----

            for (int I = colWalls.Count - 1; I >= 0; I -= 1)
            {
                CWall Wall = colWalls[I];
                Ceiling.AddPoint(Wall[0], 0, Wall.get_insidePointY(0));
            }
            Ceiling.SetFinish(colType.colFLOOR, true);
            Ceiling.Direction = 1;

            // Shine
            string Texture = modMain.cMan.get_Texture(colType.colFLOOR);
            // Floor textures "\\carpet" and "\\hessian" get Shine 0, and any other floor texture
            // gets Shine 2.
            if (Operators.CompareString(Texture, "\\carpet", TextCompare: true) == 0 || Operators.CompareString(Texture, "\\hessian", TextCompare: true) == 0)
            {
                Ceiling.Shine = 0;
            }
            else
            {
                Ceiling.Shine = 2;
            }

            Ceiling.FaceType = CPolygon.FaceTypeEnum.ftROOM;
            Ceiling.Flags = 0x0b;
            modMain.Scene.AddFace(Ceiling);

            // ----- Ceiling -----

            for (int I = 0; I <= colWalls.Count - 1; I++)
            {
                CWall Wall = colWalls[I];
                Floor.AddPoint(Wall[0], Wall.Height, Wall.get_insidePointY(0));
            }
            Floor.SetFinish(colType.colCEILING, true);
            Floor.Direction = -1;
            Floor.FaceType = CPolygon.FaceTypeEnum.ftROOM;
            Floor.Flags = 0x09;
            modMain.Scene.AddFace(Floor);
        }
        /// <summary>
        /// Removes and returns the point with the smallest X; among equal X, the one with the
        /// larger Y wins. List.Remove drops the first equal point. On an empty list it returns the
        /// default (0,0) point and removes nothing.
        /// </summary>
        public System.Drawing.PointF removeLowestX(ref System.Collections.Generic.List<System.Drawing.PointF> points)
        {
            bool firstLoop = true;
            System.Drawing.PointF lowestPoint = default;
            foreach (var item in points)
            {
                if (firstLoop)
                {
                    lowestPoint = item;
                    firstLoop = false;
                }
                else
                {
                    if (item.X < lowestPoint.X)
                    {
                        lowestPoint = item;
                    }
                    else if (item.X == lowestPoint.X)
                    {
                        if (item.Y > lowestPoint.Y)
                        {
                            lowestPoint = item;
                        }
                    }
                }
            }
            points.Remove(lowestPoint);
            return lowestPoint;
        }

        /// <summary>
        /// Empties the caller's list while sorting it by X (ties broken by larger Y first). Each
        /// point is then joined to the point two places later. Example: sorted a, b, c, d gives
        /// lines a–c and b–d. Fewer than three points draw nothing.
        /// </summary>
        public void DrawSliceCloseWallLines(System.Drawing.Graphics g, System.Collections.Generic.List<System.Drawing.PointF> wallPoints)
        {
            System.Collections.Generic.List<System.Drawing.PointF> orderedPoints = new System.Collections.Generic.List<System.Drawing.PointF>();
            while (wallPoints.Count > 0)
            {
                System.Drawing.PointF lowestPoint = removeLowestX(ref wallPoints);
                orderedPoints.Add(lowestPoint);
            }

            for (int I = 0; I <= orderedPoints.Count - 1; I++)
            {
                if (I + 2 > orderedPoints.Count - 1)
                {
                    break;
                }
                g.DrawLine(System.Drawing.Pens.Black, orderedPoints[I], orderedPoints[I + 2]);
            }
        }

        /// <summary>
        /// In the bedroom software, only the Accessories and Miscellaneous categories are left out
        /// of plan and slice drawings. The comparison ignores case, and every other category,
        /// including unknown ones, is drawn.
        /// </summary>
        private bool omitObjectPlanDrawingBedroom(string category)
        {
            if (Operators.CompareString(category, "Chests", TextCompare: true) == 0)
            {
                return false;
            }

            if (Operators.CompareString(category, "Cabinets", TextCompare: true) == 0)
            {
                return false;
            }

            if (Operators.CompareString(category, "Wardrobes", TextCompare: true) == 0)
            {
                return false;
            }

            if (Operators.CompareString(category, "Bridging Units", TextCompare: true) == 0)
            {
                return false;
            }

            if (Operators.CompareString(category, "Beds", TextCompare: true) == 0)
            {
                return false;
            }

            if (Operators.CompareString(category, "Accessories", TextCompare: true) == 0)
            {
                return true;
            }

            if (Operators.CompareString(category, "Miscellaneous", TextCompare: true) == 0)
            {
                return true;
            }

            if (Operators.CompareString(category, "Sliding Doors", TextCompare: true) == 0)
            {
                return false;
            }

            return false;
        }
        private bool omitObjectPlanDrawingBathroom(string category)
        {
            return false;
        }
        private bool omitObjectPlanDrawingKitchen(string category)
        {
            return false;
        }
        /// <summary>
        /// Chooses the rule by modMain.softwareType(). The bathroom and kitchen rules, and any
        /// other software type, never leave an item out.
        /// </summary>
        private bool omitObjectPlanDrawing(string category)
        {
            string software = modMain.softwareType();
            if (Operators.CompareString(software, "Bedroom", TextCompare: true) == 0)
            {
                return omitObjectPlanDrawingBedroom(category);
            }

            if (Operators.CompareString(software, "Bathroom", TextCompare: true) == 0)
            {
                return omitObjectPlanDrawingBathroom(category);
            }

            if (Operators.CompareString(software, "Kitchen", TextCompare: true) == 0)
            {
                return omitObjectPlanDrawingKitchen(category);
            }

            return false;
        }


        /// <summary>
        /// The plan: walls with their doors, windows and tiles, then the visible items in Contents
        /// order (lowest top first), leaving the items drawn after for DrawAfter. Dimensions are
        /// collected only for the detailed view; Show dims labels each wall with its length.
        /// </summary>
        public void Draw(System.Drawing.Graphics g, bool showDetailedDims, ref DrawingDimensions dimensions, bool drawDims, ref PartsList partsList)
        {
            // Outside the detailed view, walls and items get a null dimensions object, so none are
            // collected.
            DrawingDimensions itemDimensions = showDetailedDims ? dimensions : null;
            foreach (CWall Wall in colWalls)
            {
                Wall.Draw(g, ref itemDimensions);
                if (drawDims & modMain.Def.ShowDims & !showDetailedDims)
                {
                    // The length is written along the outside edge, outside the room.
                    System.Drawing.PointF[] outside = Wall.outsidePoints;
                    // Placed at the midpoint of the outside edge, rotated by the wall angle, at 12
                    // screen pixels converted to drawing units by PixelSize.
                    modMain.Draw2D.DrawText(g, Conversions.ToString(Math.Round(Wall.Length)), (outside[0].X + outside[1].X) / 2, (outside[0].Y + outside[1].Y) / 2, (float)Wall.angle, 12 * modMain.Draw2D.PixelSize(), System.Drawing.StringAlignment.Center, System.Drawing.StringAlignment.Far);
                }
            }

            foreach (CItem Item in Contents)
            {
                // The category is looked up once for the filter and again for the draw call.
                if (Item.Visible & !Item.DrawAfter && !omitObjectPlanDrawing(ItemCategory(Item)))
                {
                    Item.Draw(g, ref itemDimensions, ref partsList, ItemCategory(Item));
                }
            }
        }

        /// <summary>
        /// Items that draw after the rest (lights), over the shade of the lights mode; in that mode
        /// they show even while hidden.
        /// </summary>
        public void DrawAfter(System.Drawing.Graphics g, bool fLights)
        {
            // Draw-after items get no dimensions, no parts list and an empty category.
            DrawingDimensions dimensions = null;
            PartsList partsList = null;
            foreach (CItem Item in Contents)
            {
                if (Item.DrawAfter & (Item.Visible | fLights))
                {
                    Item.Draw(g, ref dimensions, ref partsList, "");
                }
            }
        }

        /// <summary>
        /// The elevation along the slice line: each wall's section, the lines that close the room
        /// between them, then the items.
        /// </summary>
        public void DrawSlice(System.Drawing.Graphics g, SliceLine sliceLine, ref DrawingDimensions dimensions, ref PartsList partsList)
        {
            // Each wall's DrawSlice adds points to this list. DrawSliceCloseWallLines then sorts
            // and consumes them to draw the closing lines.
            System.Collections.Generic.List<System.Drawing.PointF> wallPoints = new System.Collections.Generic.List<System.Drawing.PointF>();
            foreach (CWall Wall in colWalls)
            {
                Wall.DrawSlice(g, sliceLine, ref dimensions, wallPoints);
            }
            DrawSliceCloseWallLines(g, wallPoints);

            // Unlike Draw, this pass does not skip draw-after items; any visible item whose
            // category is not omitted is sliced.
            foreach (CItem Item in Contents)
            {
                if (Item.Visible && !omitObjectPlanDrawing(ItemCategory(Item)))
                {
                    Item.DrawSlice(g, sliceLine, ref dimensions, ref partsList, ItemCategory(Item));
                }
            }
        }

        /// <summary>
        /// The unit list category of an item; the viewer has no unit list, so there it is "".
        /// </summary>
        private string ItemCategory(CItem Item)
        {
            if (modMain.UnitList == null)
            {
                return "";
            }
            // The category is keyed by the item's UserCode, not its Code.
            return modMain.UnitList.getCategory(Item.UserCode);
        }

        /// <summary>
        /// The highest top of the visible worktops under the point, or 0.
        /// </summary>
        public int FindWorktopLevel(float X, float Y)
        {
            int level = 0;
            foreach (CItem Item in Contents)
            {
                if (Item is CWorkTop && Item.Visible && Item.OnMe(X, Y, false))
                {
                    // Starting from 0 means a point with no worktop, or with only worktops whose
                    // Top is not above 0, returns 0.
                    level = Math.Max(level, Item.Top);
                }
            }
            return level;
        }

        /// <summary>
        /// The highest top of the baths under the point, or 0.
        /// </summary>
        public int FindBathLevel(float X, float Y)
        {
            int level = 0;
            foreach (CItem Item in Contents)
            {
                // Any item whose Code starts with "BATH" counts, in any case under current culture
                // rules. Visibility is not checked here.
                if (Item.Code.StartsWith("BATH", StringComparison.CurrentCultureIgnoreCase) && Item.OnMe(X, Y, false))
                {
                    level = Math.Max(level, Item.Top);
                }
            }
            return level;
        }

        /// <summary>
        /// The bottom of the rail under the wall units over the point, or 0.
        /// </summary>
        public int FindRailLevel(float X, float Y)
        {
            int level = 0;
            foreach (CItem Item in Contents)
            {
                if (Item is CUnit && Item.WallUnit && Item.OnMe(X, Y, false))
                {
                    // Takes the largest value of the unit's indexer at false among wall units
                    // under the point.
                    level = Math.Max(level, ((CUnit)Item)[false]);
                }
            }
            return level;
        }

        /// <summary>
        /// The box round every wall's inside and outside points.
        /// </summary>
        public void CalculateExtents()
        {
            // Includes outside points, so CalculateOuterPoints or a file load must have set them
            // first. With no walls, the loop never runs and the extents keep their previous
            // values.
            bool fFirst = true;
            foreach (CWall Wall in colWalls)
            {
                foreach (System.Drawing.PointF P in new[] { Wall.insidePoints[0], Wall.insidePoints[1], Wall.outsidePoints[0], Wall.outsidePoints[1] })
                {
                    if (fFirst)
                    {
                        X1 = P.X;
                        X2 = P.X;
                        Y1 = P.Y;
                        Y2 = P.Y;
                        fFirst = false;
                    }
                    X1 = Math.Min(X1, P.X);
                    X2 = Math.Max(X2, P.X);
                    Y1 = Math.Min(Y1, P.Y);
                    Y2 = Math.Max(Y2, P.Y);
                }
            }
        }

        /// <summary>
        /// Gathers snap points from every wall, then from every item that is not selected, so
        /// selected items add no points of their own.
        /// </summary>
        public void GetSnapPoints()
        {
            foreach (CWall Wall in colWalls)
            {
                Wall.GetSnapPoints();
            }

            foreach (CItem Item in Contents)
            {
                if (!Item.Selected)
                {
                    Item.GetSnapPoints();
                }
            }
        }

        /// <summary>
        /// Only base units add worktop snap points, on top of the ordinary wall points.
        /// </summary>
        public void GetWorktopSnapPoints()
        {
            foreach (CWall Wall in colWalls)
            {
                Wall.GetSnapPoints();
            }

            foreach (CItem Item in Contents)
            {
                if (Item.BaseUnit)
                {
                    Item.GetWorktopSnapPoints();
                }
            }
        }

        public void GetCorniceSnapPoints()
        {
            foreach (CWall Wall in colWalls)
            {
                Wall.GetSnapPoints();
            }

            foreach (CItem Item in Contents)
            {
                // Wall units, and any item whose Top is above 1200, add cornice snap points.
                // DrawCorniceSnapPoints uses the same test, so the two stay in step.
                if (Item.WallUnit | Item.Top > 1200)
                {
                    Item.GetCorniceSnapPoints();
                }
            }
        }

        public void DrawWorktopSnapPoints(System.Drawing.Graphics g)
        {
            foreach (CItem Item in Contents)
            {
                if (Item.BaseUnit)
                {
                    Item.DrawWorktopSnapPoints(g);
                }
            }
        }

        public void DrawCorniceSnapPoints(System.Drawing.Graphics g)
        {
            foreach (CItem Item in Contents)
            {
                if (Item.WallUnit | Item.Top > 1200)
                {
                    Item.DrawCorniceSnapPoints(g);
                }
            }
        }

        /// <summary>
        /// Reads in a fixed order: customer and room settings (skipped when merging), walls, items,
        /// plan views, then extras. The extents are recalculated only on a full load.
        /// </summary>
        public void FileRead(DesignFile br, bool fMerge = false)
        {
            if (!fMerge)
            {
                mCustomer = br.ReadTCustomer();
                CRoom room = this;
                br.ReadCRoom(ref room);
            }

            // fMerge goes by ref, so the wall reader may change it, and every later step sees the
            // value it leaves.
            br.ReadCWalls(ref colWalls, ref fMerge);
            // A full load that yields no walls throws, before any items are read.
            if (colWalls.Count == 0 & !fMerge)
            {
                throw new Exception("Merge Error");
            }

            ReadItems(br, fMerge);

            readPlanViews(br, fMerge);
            if (!fMerge)
            {
                foreach (CScheduleEntry extra in br.ReadCScheduleEntries())
                {
                    colExtras.Add(extra);
                }

                CalculateExtents();
            }
        }
        private void readPlanViews(DesignFile br, bool fMerge)
        {
            br.readPlanViews(this, fMerge);
        }
        private void ReadItems(DesignFile br, bool fMerge)
        {
            br.ReadItems(this, fMerge);
        }
        /// <summary>
        /// Returns the thickness of the first worktop in Contents order whose bounding box wholly
        /// contains R, or 0 when none does.
        /// </summary>
        public short GetWorktopHeight(System.Drawing.RectangleF R)
        {
            short Result = 0;
            foreach (CItem Item in Contents)
            {
                if (Item is CWorkTop)
                {
                    System.Drawing.RectangleF ItemRange = Item.BoundingBox();
                    if (ItemRange.Contains(R))
                    {
                        return (short)((CWorkTop)Item).Thickness;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Sorts the items into three lists: worktops, cornices and all other items. With
        /// fSelection, only selected items are kept. Walls, extras and views are passed whole
        /// either way.
        /// </summary>
        public void FileWrite(DesignFile bw, bool fSelection)
        {
            bw.SetCustomer(ref mCustomer);

            // This local list hides the field of the same name, so the field is reached through
            // this.Contents below.
            System.Collections.Generic.List<CItem> Contents = new System.Collections.Generic.List<CItem>();
            System.Collections.Generic.List<CCornice> Cornices = new System.Collections.Generic.List<CCornice>();
            System.Collections.Generic.List<CWorkTop> Tops = new System.Collections.Generic.List<CWorkTop>();

            foreach (CItem Item in this.Contents)
            {
                bool fSave;
                if (fSelection)
                {
                    fSave = Item.Selected;
                }
                else
                {
                    fSave = true;
                }

                if (Item is CWorkTop)
                {
                    if (fSave)
                    {
                        Tops.Add((CWorkTop)Item);
                    }
                }
                else if (Item is CCornice)
                {
                    if (fSave)
                    {
                        Cornices.Add((CCornice)Item);
                    }
                }
                else if (fSave)
                {
                    Contents.Add(Item);
                }
            }

            bw.SetRoom(PriceGroupIndex, Flags, mCornWidth, CornHeight, PLHeight, wUnitDFL, lRailHeight, surfHeight, sDFL, mWorktopOverhang, colWalls, Contents, Tops, Cornices, colExtras, fSelection, views);


        }

        /// <summary>
        /// With AllowUnDelete, the item is first recorded in the selection's deleted list. This
        /// method does not mark the design dirty.
        /// </summary>
        public void RemoveItem(CItem r, bool AllowUnDelete = false)
        {

            if (AllowUnDelete)
            {
                modMain.Selection.AddToDeleted(r);
            }

            Contents.Remove(r);
        }

        /// <summary>
        /// Matches by reference, searching each wall's windows before its doors. It removes only
        /// the first match and marks the design dirty. When nothing matches, nothing changes and
        /// the dirty flag is left alone.
        /// </summary>
        public void RemoveWallItem(CWallItem r)
        {
            foreach (CWall Wall in colWalls)
            {
                for (int I = 0; I <= Wall.Windows.Count - 1; I++)
                {
                    if (Wall.Windows[I] == r)
                    {
                        Wall.Windows.RemoveAt(I);
                        modMain.Def.Dirty = true;
                        return;
                    }
                }

                for (int I = 0; I <= Wall.Doors.Count - 1; I++)
                {
                    if (Wall.Doors[I] == r)
                    {
                        Wall.Doors.RemoveAt(I);
                        modMain.Def.Dirty = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Collects the matches into a separate collection first, because removing from Contents
        /// during its own foreach would throw. Each match is removed with undelete allowed, after
        /// the selection and the old deleted list are cleared. Type names are matched without
        /// regard to case. An unknown type removes nothing but still regenerates the drawing and
        /// marks the design dirty.
        /// </summary>
        public void RemoveAll(string oType = "")
        {
            modMain.Draw2D.KillSelection();
            modMain.Selection.ClearDeleted();

            Microsoft.VisualBasic.Collection En = new Microsoft.VisualBasic.Collection();
            string argValue = oType;
            // An empty type removes every item that is not a room item.
            if (Operators.CompareString(argValue, "", TextCompare: true) == 0)
            {
                foreach (var item in Contents)
                {
                    if (!item.RoomItem)
                    {
                        En.Add(item);
                    }
                }
            }
            else if (Operators.CompareString(argValue, "BASE", TextCompare: true) == 0)
            {
                // BASE removes base units that are not room items, plus every hob or sink that is
                // not a base unit.
                foreach (var item in Contents)
                {
                    if (item.BaseUnit)
                    {
                        if (!item.RoomItem)
                        {
                            En.Add(item);
                        }
                    }
                    else if (item is CHobSink)
                    {
                        En.Add(item);
                    }
                }
            }
            else if (Operators.CompareString(argValue, "WALL", TextCompare: true) == 0)
            {
                foreach (var item in Contents)
                {
                    if (item.WallUnit)
                    {
                        En.Add(item);
                    }
                }
            }
            else if (Operators.CompareString(argValue, "WORKTOP", TextCompare: true) == 0)
            {
                foreach (var item in Contents)
                {
                    if (item is CWorkTop)
                    {
                        En.Add(item);
                    }
                    // Every item's Worktop flag is cleared, not only the removed worktops.
                    item.Worktop = false;
                }
            }
            else if (Operators.CompareString(argValue, "CORNICE", TextCompare: true) == 0)
            {
                foreach (var item in Contents)
                {
                    if (item is CCornice)
                    {
                        En.Add(item);
                    }
                }
            }
            else if (Operators.CompareString(argValue, "LIGHT", TextCompare: true) == 0)
            {
                foreach (var item in Contents)
                {
                    if (item is CLight)
                    {
                        En.Add(item);
                    }
                    else
                    {
                        // Items that are not lights stay, but lose their DownLight flag.
                        item.DownLight = false;
                    }
                }
            }
            else if (Operators.CompareString(argValue, "SUITE", TextCompare: true) == 0)
            {
                foreach (var CurrItem in Contents)
                {
                    if (CurrItem is CModel)
                    {
                        En.Add(CurrItem);
                    }
                }
            }

            foreach (CItem Item in En)
            {
                RemoveItem(Item, true);
            }

            modMain.Draw2D.Regen();
            modMain.Def.Dirty = true;
        }

        /// <summary>
        /// Sets only the inside points. Outside points and extents stay unset until
        /// CalculateOuterPoints and CalculateExtents run, as Init does.
        /// </summary>
        public void AddWall(double cx, double cy, double nx, double ny, double angle, double lN, double wd, float ht)
        {
            CWall Wall = new CWall();
            Wall.Init(angle, ht, wd, lN);
            Wall.setInsidePoints(0, cx, cy);
            Wall.setInsidePoints(1, nx, ny);
            colWalls.Add(Wall);
        }

        /// <summary>
        /// Builds a schedule of the Scheduled items, with base units first, then wall units, then
        /// the rest. The room's extras are passed by ref, so the schedule works on the same list.
        /// </summary>
        public CSchedule GetSchedule(string fileName)
        {
            var newSchedule = new CSchedule(fileName);

            Microsoft.VisualBasic.Collection Schedule = ScheduleCollection();
            newSchedule.Init(ref colExtras);
            foreach (var item in Schedule)
            {
                CItem item2 = (CItem)item;
                newSchedule.AddItem(item2);
            }

            return newSchedule;
        }

        /// <summary>
        /// Opens the cost schedule dialog for Costed items. Before it opens, the extras are cloned,
        /// the price group is saved, and each item's Price is copied to OldPrice. When the dialog
        /// ends without OK, all three are restored, so edits made in the dialog are undone.
        /// </summary>
        public void ShowSchedule()
        {
            modMain.deskmetrics.TrackEvent("Cost Schedule Opened");

            CSchedule colSchedule = new CSchedule();
            System.Collections.Generic.List<CScheduleEntry> fromMinimisedForm = new System.Collections.Generic.List<CScheduleEntry>();
            Microsoft.VisualBasic.Collection Schedule = ScheduleCollection(true);
            short Group = PriceGroupIndex;
            foreach (CScheduleEntry extra in colExtras)
            {
                CScheduleEntry extra2 = extra.Clone();
                fromMinimisedForm.Add(extra2);
            }

            colSchedule.Init(ref colExtras);
            foreach (var item in Schedule)
            {
                CItem item2 = (CItem)item;
                item2.OldPrice = item2.Price;
                colSchedule.Add(item2);
            }

            using (frmSchedule f = new frmSchedule())
            {
                f.Init(colSchedule);
                f.ShowDialog();
                if (!f.OK)
                {
                    // Replaces the list the dialog was given with the clones, leaving behind any
                    // entries the dialog changed.
                    colExtras = fromMinimisedForm;
                    PriceGroupIndex = Group;
                    foreach (var item3 in Schedule)
                    {
                        CItem item4 = (CItem)item3;
                        item4.Price = item4.OldPrice;
                    }
                }
            }
        }

        /// <summary>
        /// Groups the chosen items as base units, then wall units, then all others, and Contents
        /// order is kept within each group. An item that is both a base unit and a wall unit goes
        /// with the base units, because that test comes first.
        /// </summary>
        private Microsoft.VisualBasic.Collection ScheduleCollection(bool fCost = false)
        {
            Microsoft.VisualBasic.Collection Schedule = new Microsoft.VisualBasic.Collection();
            Microsoft.VisualBasic.Collection Base = new Microsoft.VisualBasic.Collection();
            Microsoft.VisualBasic.Collection Wall = new Microsoft.VisualBasic.Collection();
            Microsoft.VisualBasic.Collection Room = new Microsoft.VisualBasic.Collection();
            foreach (CItem Item in Contents)
            {
                if (fCost ? Item.Costed : Item.Scheduled)
                {
                    if (Item.BaseUnit)
                    {
                        Base.Add(Item);
                    }
                    else if (Item.WallUnit)
                    {
                        Wall.Add(Item);
                    }
                    else
                    {
                        Room.Add(Item);
                    }
                }
            }

            foreach (var item in Base)
            {
                CItem Item = (CItem)item;
                Schedule.Add(Item);
            }

            foreach (var item in Wall)
            {
                CItem Item = (CItem)item;
                Schedule.Add(Item);
            }

            foreach (var item in Room)
            {
                CItem Item = (CItem)item;
                Schedule.Add(Item);
            }

            return Schedule;
        }

        /// <summary>
        /// Sets Price on every unit or model whose UserCode equals Code, ignoring case. Neither ref
        /// argument is changed.
        /// </summary>
        public void ChangeUnitPrice(ref string Code, ref float P)
        {
            foreach (CItem item in Contents)
            {
                CItem Item = item;
                if ((Item is CModel || Item is CUnit) && Operators.CompareString(Item.UserCode, Code, TextCompare: true) == 0)
                {
                    Item.Price = P;
                }
            }
        }

        /// <summary>
        /// Starts at the centre of the extents, at the first wall's height plus 10, or at 2440 with
        /// no walls. Example: walls 2400 high give a height of 2410. Each window then overwrites
        /// the position and angle in turn, so the last window of the last wall that has any wins.
        /// Without windows, the angle keeps its old value.
        /// </summary>
        public void UpdateLightPos()
        {
            mLightPos.X = (X1 + X2) / 2;
            mLightPos.Y = 2440f;
            if (colWalls.Count > 0)
            {
                mLightPos.Y = colWalls[0].Height + 10;
            }

            mLightPos.Z = (Y1 + Y2) / 2;
            foreach (CWall wall in colWalls)
            {
                foreach (var item in wall.Windows)
                {
                    CWindow Window = item;
                    mLightPos = Window.LightPos;
                    mLightAngle = (float)wall.angle;
                }
            }
        }

        /// <summary>
        /// The VB collection is 1-based. Removing index 1 once for each original element empties it
        /// from the front.
        /// </summary>
        private void EmptyCollection(ref Microsoft.VisualBasic.Collection col)
        {
            int loopTo = col.Count;
            for (int i = 1; i <= loopTo; i++)
            {
                col.Remove(1);
            }
        }

        /// <summary>
        /// Repositions an item after its Top changes. The removal skips the deleted list, and
        /// AddUnit re-inserts the item in order and marks the design dirty.
        /// </summary>
        public void SortDatum(CItem Item)
        {
            RemoveItem(Item);
            AddUnit(Item);
        }

        /// <summary>
        /// Re-adds every item to a new list, so Contents ends up sorted by Top, with equal tops
        /// kept in their old order. Contents becomes a new list object, so anyone holding the old
        /// list no longer sees room changes.
        /// </summary>
        public void SortAll()
        {
            System.Collections.Generic.List<CItem> colMove = Contents;
            Contents = new System.Collections.Generic.List<CItem>();
            foreach (var item in colMove)
            {
                CItem Item = item;
                AddUnit(Item);
            }
        }

        public CItem FindUppermostItem(float X, float Y)
        {
            CItem Found = null;
            foreach (CItem Item in Contents)
            {
                // The operators bind as ((Visible & SLOPEC code) | is a light) && OnMe. So this
                // pass takes visible SLOPEC items, and lights whether visible or not, when they
                // are on the point. The last match wins, which is the highest item in Contents
                // order.
                if (Item.Visible & Operators.CompareString(Item.Code, "SLOPEC", TextCompare: true) == 0 | Item is CLight && Item.OnMe(X, Y))
                {
                    Found = Item;
                }
            }

            // Only when no SLOPEC item or light is hit does the search fall back to other visible
            // items, again keeping the highest.
            if (Found == null)
            {
                foreach (CItem Item in Contents)
                {
                    if (Item.Visible & !(Operators.CompareString(Item.Code, "SLOPEC", TextCompare: true) == 0) & !(Item is CLight) && Item.OnMe(X, Y))
                    {
                        Found = Item;
                    }
                }
            }

            return Found;
        }

        /// <summary>
        /// Walks Contents from the highest item down, over units and models. OnPoint or OnEdge may
        /// move a copy of the point, and OnEdge may also set P1 and P2. A hit that also contains
        /// the original point returns at once with the moved point. Otherwise the highest hit and
        /// its moved point are kept. X and Y change only when an item is found.
        /// </summary>
        public CItem FindAlignItem(ref float X, ref float Y, ref System.Drawing.PointF P1, ref System.Drawing.PointF P2, bool fPoint)
        {
            CItem Found = null;
            float PX = default, PY = default;
            bool fOn;
            for (int I = Contents.Count - 1; I >= 0; I -= 1)
            {
                CItem Item = Contents[I];
                if (Item is CUnit | Item is CModel)
                {
                    float TX = X, TY = Y;
                    if (fPoint)
                    {
                        fOn = Item.OnPoint(ref TX, ref TY);
                    }
                    else
                    {
                        fOn = Item.OnEdge(ref TX, ref TY, ref P1, ref P2);
                    }
                    if (fOn)
                    {
                        if (Item.OnMe(X, Y, true))
                        {
                            X = TX;
                            Y = TY;
                            return Item;
                        }
                        else if (Found == null)
                        {
                            PX = TX;
                            PY = TY;
                            Found = Item;
                        }
                    }
                }
            }
            if (Found != null)
            {
                X = PX;
                Y = PY;
            }
            return Found;
        }

        /// <summary>
        /// Tries walls first, then units and models in Contents order from the lowest Top, and
        /// stops at the first hit with its moved point. The walls come from modMain.Room, not from
        /// this instance.
        /// </summary>
        public bool FindAlignTarget(ref float X, ref float Y, ref System.Drawing.PointF P1, ref System.Drawing.PointF P2, bool fPoint)
        {
            foreach (CWall wall in modMain.Room.Walls)
            {
                float TX = X, TY = Y;
                bool fOn;
                if (fPoint)
                {
                    fOn = wall.OnPoint(ref TX, ref TY);
                }
                else
                {
                    fOn = wall.OnEdge(ref TX, ref TY, ref P1, ref P2);
                }
                if (fOn)
                {
                    X = TX;
                    Y = TY;
                    return true;
                }
            }
            foreach (CItem Item in Contents)
            {
                if ((Item is CUnit || Item is CModel))
                {
                    float TX = X, TY = Y;
                    bool fOn;
                    if (fPoint)
                    {
                        fOn = Item.OnPoint(ref TX, ref TY);
                    }
                    else
                    {
                        fOn = Item.OnEdge(ref TX, ref TY, ref P1, ref P2);
                    }
                    if (fOn)
                    {
                        X = TX;
                        Y = TY;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Starts from the wall extents when walls exist, then unions in every item's bounding box.
        /// With neither walls nor items, it returns an empty rectangle at (0,0).
        /// </summary>
        public System.Drawing.RectangleF BoundingBox
        {
            get
            {
                bool fFirst = true;
                System.Drawing.RectangleF Result = default;
                if (Walls.Count > 0)
                {
                    System.Drawing.PointF Loc = new System.Drawing.PointF(X1, Y1);
                    Result.Location = Loc;
                    System.Drawing.SizeF size = new System.Drawing.SizeF(X2 - X1, Y2 - Y1);
                    Result.Size = size;
                    fFirst = false;
                }
                foreach (var item in Contents)
                {
                    var Item = item;
                    if (fFirst)
                    {
                        Result = Item.BoundingBox();
                    }
                    else
                    {
                        Result = System.Drawing.RectangleF.Union(Result, Item.BoundingBox());
                    }
                    fFirst = false;
                }
                return Result;
            }
        }
    }
}
