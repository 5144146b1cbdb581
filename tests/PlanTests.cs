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
        /// Works inside the program's own domain after its Main has set up Def, Draw2D and the
        /// selection. While frm_Display has no designer its construction ends Main with
        /// NotImplementedException; the plan is then shown on a display of the test's own, set up
        /// as frm_Display_Load does with Draw2D.Init. Once the main window can be built, the
        /// work runs inside the started program on its first tick and closes it afterwards.
        /// </summary>
        public class PlanRun : MarshalByRefObject
        {
            private Func<PlanRun, string[]> work;
            private string[] result;
            private Exception failure;

            public string[] Run(string task, string file)
            {
                work = run => run.Do(task, file);
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    Perform();
                    modMain.FMain.Close();
                };
                timer.Start();
                try
                {
                    AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(ProgramRun.Folder, "LORDETRA.exe"), new[] { "plan" });
                }
                catch (NotImplementedException)
                {
                    // frm_Display's designer part is not written yet (issue 3).
                }
                timer.Dispose();
                if (result == null && failure == null)
                {
                    var display = new PictureBox { Width = 800, Height = 600 };
                    modMain.Draw2D.Init(new HScrollBar(), new VScrollBar(), display);
                    // Without the main window there is no cursor to set: mark the select cursor
                    // as loaded, as the window's first SetCursor would leave it.
                    typeof(drawClass2D).GetField("mCursorName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(modMain.Draw2D, "Select.cur");
                    Perform();
                }
                if (failure != null)
                    throw new Exception(failure.ToString());
                return result;
            }

            private void Perform()
            {
                try
                {
                    result = work(this);
                }
                catch (Exception e)
                {
                    failure = e;
                }
            }

            private string[] Do(string task, string file)
            {
                if (task == "load")
                {
                    bool loaded = false;
                    var texts = new List<string>();
                    // Mono's message box draws its text itself, so it is read from the box's
                    // string fields while the box is open.
                    var timer = new Timer { Interval = 50 };
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal))
                        {
                            texts.AddRange(form.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                                .Where(f => f.FieldType == typeof(string)).Select(f => form.Text + ": " + f.GetValue(form)));
                        }
                    };
                    timer.Start();
                    var shown = Dialogs.Dismissing(() => loaded = modMain.LoadFile(file));
                    timer.Dispose();
                    return new[] { loaded.ToString() }.Concat(shown).Concat(texts).ToArray();
                }

                bool drawn = false;
                var messages = Dialogs.Dismissing(() => drawn = modMain.LoadFile(file));
                Assert.True(drawn, string.Join("\n", messages));
                Draw2D draw = new Draw2D(modMain.Draw2D);
                return draw.Results();
            }
        }

        /// <summary>
        /// Draws the loaded plan on a bitmap the size of the display and reports what it shows.
        /// </summary>
        private class Draw2D
        {
            private readonly drawClass2D draw;

            public Draw2D(drawClass2D draw)
            {
                this.draw = draw;
            }

            public string[] Results()
            {
                var results = new List<string>();
                RectangleF box = modMain.Room.BoundingBox;
                PointF topLeft = Pixel(box.Left, box.Top);
                PointF bottomRight = Pixel(box.Right, box.Bottom);
                results.Add("box " + topLeft.X + " " + topLeft.Y + " " + bottomRight.X + " " + bottomRight.Y);
                results.Add("items " + string.Join(",", modMain.Room.Contents.Select(i => i.GetType().Name + ":" + i.UserCode)));
                using (var bmp = new Bitmap(800, 600))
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
            var setup = new AppDomainSetup { ApplicationBase = ProgramRun.Folder };
            AppDomain domain = AppDomain.CreateDomain("PlanRun", null, setup);
            try
            {
                var run = (PlanRun)domain.CreateInstanceAndUnwrap(typeof(PlanRun).Assembly.FullName, typeof(PlanRun).FullName);
                return run.Run(task, file);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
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

                // Zoom All: the room's box lies inside the 800 x 600 display and fills one side of
                // it but for the margin.
                float[] box = r[0].Split(' ').Skip(1).Select(float.Parse).ToArray();
                Assert.True(box[0] > 0 && box[1] > 0 && box[2] < 800 && box[3] < 600, r[0]);
                Assert.True(box[2] - box[0] > 500 || box[3] - box[1] > 400, r[0]);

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
            Assert.Contains(r, text => text.StartsWith("Open File: Error while processing Plans.def : file = \\Nowhere"));

            r = Run("load", TestFiles.Write("Text.dzk", "This is not a design."));
            Assert.Equal("False", r[0]);
            Assert.Contains(r, text => text.Contains(": Error opening file..."));
        }
    }
}
