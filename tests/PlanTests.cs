using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LORDETRA.Tests
{
    public class PlanTests
    {
        /// <summary>
        /// Opens Args[1] in the started program through modMain.LoadFile, as the program opens a
        /// design, then does Args[0]: "draw" draws the plan onto a bitmap, "load" reports the refusal.
        /// The results come back through the application domain's data.
        /// </summary>
        private class PlanRun : ProgramRun
        {
            private bool opened;

            protected override bool Step(int count)
            {
                var main = Open<frm_Display>();
                if (main == null || !main.Visible || opened)
                    return false;
                opened = true;
                bool loaded = false;
                var shown = Dialogs.Dismissing(() => loaded = modMain.LoadFile(Args[1]));
                string[] result;
                if (Args[0] == "navigate")
                    result = Navigate(main);
                else if (Args[0] == "click")
                    result = new[] { Click(main, 2110, 380), Click(main, 2150, 420) };
                else if (Args[0] == "legs")
                    result = Legs();
                else if (Args[0] == "draw")
                    result = new Draw2D(modMain.Draw2D, main.display.ClientSize).Results();
                else
                    result = new[] { loaded.ToString() }.Concat(shown).ToArray();
                AppDomain.CurrentDomain.SetData("result", result);
                main.Close();
                return true;
            }

            /// <summary>
            /// Uses the plan as the user does, through the display's and the toolbar's own events:
            /// hover and click select, a box drag, then the Zoom tool and a scroll.
            /// </summary>
            private static string[] Navigate(frm_Display main)
            {
                var results = new List<string>();
                drawClass2D draw = modMain.Draw2D;
                Action<string, MouseButtons, float, float> mouse = (action, button, x, y) => Mouse(main, action, button, x, y);

                mouse("Move", MouseButtons.None, 2000, 300);
                results.Add("hover " + main.ToolTip1.GetToolTip(main.display));
                mouse("Down", MouseButtons.Left, 2000, 300);
                mouse("Up", MouseButtons.Left, 2000, 300);
                results.Add("click " + string.Join(",", modMain.Room.Contents.Where(i => i.Selected).Select(i => i.UserCode)));
                // A box from the empty floor round the wall unit at the back wall.
                mouse("Down", MouseButtons.Left, 500, 2600);
                mouse("Move", MouseButtons.Left, 1500, 3050);
                mouse("Up", MouseButtons.Left, 1500, 3050);
                results.Add("box " + string.Join(",", modMain.Room.Contents.Where(i => i.Selected).Select(i => i.UserCode)));

                float fit = draw.mag;
                // A click on the toolbar's Zoom button.
                Rectangle zoom = main.ToolBar1.Buttons.Cast<ToolBarButton>().First(b => (string)b.Tag == "Zoom").Rectangle;
                foreach (string action in new[] { "Down", "Up" })
                    typeof(Control).GetMethod("OnMouse" + action, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(main.ToolBar1, new object[] { new MouseEventArgs(MouseButtons.Left, 1, zoom.X + zoom.Width / 2, zoom.Y + zoom.Height / 2, 0) });
                mouse("Down", MouseButtons.Left, 1000, 1000);
                mouse("Up", MouseButtons.Left, 1000, 1000);
                results.Add("zoom in " + draw.mag / fit);
                mouse("Down", MouseButtons.Right, 1000, 1000);
                mouse("Up", MouseButtons.Right, 1000, 1000);
                results.Add("zoom out " + draw.mag / fit);

                float shift = draw.xShift;
                main.scrB.Value += 10;
                typeof(ScrollBar).GetMethod("OnScroll", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(main.scrB, new object[] { new ScrollEventArgs(ScrollEventType.EndScroll, main.scrB.Value) });
                results.Add("scroll " + (shift - draw.xShift) * draw.mag);
                return results.ToArray();
            }

            /// <summary>
            /// Builds the room's 3D scene as the 3D view does; for each leg, whether it stands within
            /// a unit's plan outline.
            /// </summary>
            private static string[] Legs()
            {
                modMain.Scene = new CScene();
                modMain.FaceBuilder = new CFaceBuilder();
                modMain.Room.Create3D();
                return modMain.Scene.Legs.Cast<CPoint>().Select(p => modMain.Room.Contents.Cast<CItem>().Any(i => i is CUnit && i.OnMe(p.X, p.Z)).ToString()).ToArray();
            }

            /// <summary>Moves to a plan point and clicks it; returns what is then selected.</summary>
            private static string Click(frm_Display main, float x, float y)
            {
                foreach (string action in new[] { "Move", "Down", "Up" })
                    Mouse(main, action, action == "Move" ? MouseButtons.None : MouseButtons.Left, x, y);
                return string.Join(",", modMain.Room.Contents.Where(i => i.Selected).Select(i => i.UserCode));
            }

            private static void Mouse(frm_Display main, string action, MouseButtons button, float x, float y)
            {
                drawClass2D draw = modMain.Draw2D;
                typeof(Control).GetMethod("OnMouse" + action, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(main.display, new object[] { new MouseEventArgs(button, 1, (int)((x + draw.xShift) * draw.mag), (int)((y + draw.yShift) * draw.mag), 0) });
            }
        }

        /// <summary>
        /// Draws the loaded plan on a bitmap the size of the display and reports what it shows.
        /// </summary>
        private class Draw2D
        {
            private readonly drawClass2D draw;
            private readonly Size size;

            public Draw2D(drawClass2D draw, Size size)
            {
                this.draw = draw;
                this.size = size;
            }

            public string[] Results()
            {
                var results = new List<string>();
                RectangleF box = modMain.Room.BoundingBox;
                PointF topLeft = Pixel(box.Left, box.Top);
                PointF bottomRight = Pixel(box.Right, box.Bottom);
                results.Add("box " + topLeft.X + " " + topLeft.Y + " " + bottomRight.X + " " + bottomRight.Y + " " + size.Width + " " + size.Height);
                results.Add("items " + string.Join(",", modMain.Room.Contents.Select(i => i.GetType().Name + ":" + i.UserCode)));
                using (var bmp = new Bitmap(size.Width, size.Height))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.LightGreen);
                        PartsList parts = null;
                        draw.Draw(g, false, true, true, ref parts);
                    }
                    foreach (var probe in new[] { new PointF(-50, 1000), new PointF(2000, 300), new PointF(1000, 2900), new PointF(3300, 300), new PointF(1000, 1500), new PointF(1000, 2510), new PointF(2800, 1650) })
                    {
                        PointF p = Pixel(probe.X, probe.Y);
                        Color c = bmp.GetPixel((int)p.X, (int)p.Y);
                        results.Add(probe.X + "," + probe.Y + " " + c.R + "," + c.G + "," + c.B);
                    }
                }
                return results.ToArray();
            }

            private PointF Pixel(float x, float y)
            {
                return new PointF((x + draw.xShift) * draw.mag, (y + draw.yShift) * draw.mag);
            }
        }

        private static string[] Run(string task, string file)
        {
            return (string[])ProgramRun.Run<PlanRun>(task, file);
        }

        private static string Archive(string vrk)
        {
            string dzk = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dzk");
            using (var zip = new Ionic.Zip.ZipFile())
            {
                zip.AddEntry("Design.vrk", File.ReadAllBytes(vrk));
                zip.Save(dzk);
            }
            return dzk;
        }

        [Fact]
        public void DesignLoadsAndItsPlanIsDrawnWhereTheDesignPutsIt()
        {
            foreach (string file in new[] { TestFiles.Copy("Plan.vrk"), Archive(TestFiles.Data("Plan.vrk")) })
            {
                string[] r = Run("draw", file);
                Assert.Equal("items CUnit:BASE600,CUnit:BC1000,CUnit:CP,CWorkTop:Worktop,CUnit:WALL500,CCornice:Cornice", r[1]);

                // Zoom All: the room's box lies inside the display and fills one side of it but for
                // the margin.
                float[] box = r[0].Split(' ').Skip(1).Select(float.Parse).ToArray();
                Assert.True(box[0] > 0 && box[1] > 0 && box[2] < box[4] && box[3] < box[5], r[0]);
                Assert.True(box[2] - box[0] > 0.6 * box[4] || box[3] - box[1] > 0.6 * box[5], r[0]);

                Assert.Equal("-50,1000 105,105,105", r[2]);   // the left wall
                Assert.Equal("2000,300 255,255,255", r[3]);   // the base unit under the window
                Assert.Equal("1000,2900 255,255,255", r[4]);  // the wall unit turned to the back wall
                Assert.Equal("3300,300 255,255,255", r[5]);   // the worktop
                Assert.Equal("1000,1500 144,238,144", r[6]);  // the empty floor
                Assert.Equal("1000,2510 255,255,255", r[7]);  // the cornice
            }
            // A view marker turned a quarter turn is drawn turned.
            string marker = File.ReadAllText(TestFiles.Data("Plan.vrk")).Replace("<Unit RecNo=\"2\"", "<Unit RecNo=\"5\" Code=\"MARK\" UserCode=\"MARK\" Description=\"Marker\" Width=\"400\" Depth=\"600\" Height=\"2200\" ExtraDim=\"0\" Price=\"0\" Flags=\"2621440\" File1=\"\\OBJ\\AER\" Face1=\"\" Face2=\"\" DoorStyleIndex=\"0\" ExtraDim2=\"0\" ExtraDim3=\"-1\" TapOption=\"0\" ShowerOption=\"0\" CentreX=\"2800\" CentreY=\"1500\" Datum=\"0\" UnitOrientation=\"90\" OptionFlags=\"0\"><Finishes><Finish Colour=\"0\" Texture=\"\" SpacingX=\"0\" SpacingY=\"0\" Reflects=\"0\" Rotated=\"0\" BrickTile=\"0\" id=\"Finish\" /></Finishes></Unit><Unit RecNo=\"2\"");
            Assert.Equal("2800,1650 255,160,122", Run("draw", TestFiles.Write("Marker.vrk", marker))[8]);
        }

        [Fact]
        public void PlanItemsAreSelectedAndThePlanZoomsAndScrolls()
        {
            string[] r = Run("navigate", TestFiles.Copy("Plan.vrk"));
            Assert.Equal(new[] { "hover BASE600", "click BASE600", "box WALL500", "zoom in 2", "zoom out 1" }, r.Take(5));
            Assert.NotEqual("scroll 0", r[5]);
        }

        /// <summary>
        /// The base unit made a convex quadrant unit, its corner at the back wall: a click on its
        /// quarter-round door front selects it, a click just outside the curve does not.
        /// </summary>
        [Fact]
        public void QuadrantUnitIsSelectedWithinItsCurvedFrontOnly()
        {
            string[] r = Run("click", TestFiles.Write("Quadrant.vrk", Quadrant(File.ReadAllText(TestFiles.Data("Plan.vrk")))));
            Assert.Equal(new[] { "BASE600", "" }, r);
        }

        /// <summary>A quadrant unit on legs stands on three, at its carcass's corners within its outline.</summary>
        [Fact]
        public void QuadrantUnitOnLegsStandsOnThemWithinItsOutline()
        {
            string design = File.ReadAllText(TestFiles.Data("Plan.vrk")).Replace("Flags=\"1\" File1=\"\\tallUnit", "Flags=\"67108865\" File1=\"\\tallUnit");
            string[] r = Run("legs", TestFiles.Write("QuadrantLegs.vrk", Quadrant(design)));
            Assert.Equal(new[] { "True", "True", "True" }, r);
        }

        /// <summary>The sample design with its base unit made a convex quadrant unit.</summary>
        private static string Quadrant(string design)
        {
            return design.Replace("File1=\"\\tallUnit\" Face1=\"\\Plain\" Face2=\"\" DoorStyleIndex=\"0\" ExtraDim2=\"0\" ExtraDim3=\"-1\" TapOption=\"0\" ShowerOption=\"0\" CentreX=\"2000\"", "File1=\"\\Quadrant\" Face1=\"\\Plain\" Face2=\"\" DoorStyleIndex=\"0\" ExtraDim2=\"0\" ExtraDim3=\"1\" TapOption=\"0\" ShowerOption=\"0\" CentreX=\"2000\"");
        }

        [Fact]
        public void UnitMissingFromPlansAndFileThatIsNoDesignAreRefused()
        {
            string design = File.ReadAllText(TestFiles.Data("Plan.vrk")).Replace("File1=\"\\tallUnit\" Face1=\"\\Plain\" Face2=\"\" DoorStyleIndex=\"0\" ExtraDim2=\"0\" ExtraDim3=\"-1\" TapOption=\"0\" ShowerOption=\"0\" CentreX=\"2000\"", "File1=\"\\Nowhere\" Face1=\"\\Plain\" Face2=\"\" DoorStyleIndex=\"0\" ExtraDim2=\"0\" ExtraDim3=\"-1\" TapOption=\"0\" ShowerOption=\"0\" CentreX=\"2000\"");
            string[] r = Run("load", TestFiles.Write("Nowhere.vrk", design));
            Assert.Equal("False", r[0]);
            Assert.Contains(r, text => text.StartsWith("Open File\nError while processing Plans.def : file = \\Nowhere"));

            r = Run("load", TestFiles.Write("Text.dzk", "This is not a design."));
            Assert.Equal("False", r[0]);
            Assert.Contains(r, text => text.Contains("\nError opening file..."));
        }
    }
}
