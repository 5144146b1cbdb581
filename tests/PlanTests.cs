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
                string[] result = Args[0] == "draw" ? new Draw2D(modMain.Draw2D, main.display.ClientSize).Results() : new[] { loaded.ToString() }.Concat(shown).ToArray();
                AppDomain.CurrentDomain.SetData("result", result);
                main.Close();
                return true;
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
                    foreach (var probe in new[] { new PointF(-50, 1000), new PointF(2000, 300), new PointF(1000, 2900), new PointF(3300, 300), new PointF(1000, 1500), new PointF(1000, 2510) })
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
                Assert.Equal("items CUnit:BASE600,CWorkTop:Worktop,CUnit:WALL500,CCornice:Cornice", r[1]);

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
