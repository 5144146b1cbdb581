using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Xunit;

namespace LORDETRA.Tests
{
    public class View3DTests
    {
        /// <summary>
        /// The 3D options dialog opened over the running program: OK keeps the chosen size, detail
        /// and starting view in the settings (and the registry) and tells the caller to go on.
        /// </summary>
        private class OptionsRun : ProgramRun
        {
            private frm_option3D options;

            protected override bool Step(int count)
            {
                if (options == null)
                {
                    if (Open<frm_Display>() == null)
                        return false;
                    options = new frm_option3D();
                    options.Shown += (s, e) =>
                    {
                        options.optSmall.Checked = true;
                        options.trkDetail.Value = 2;
                        options.optBirdsEye.Checked = true;
                        options.cmdOK.PerformClick();
                    };
                    options.ShowDialog();
                    Assert.True(options.OK);
                    Assert.Equal(CDefaults.winsize.wsSmall, modMain.Def.Size3D);
                    Assert.Equal(2, modMain.Def.Detail3D);
                    Assert.Equal(CDefaults.InitialViewType.BirdsEye, modMain.Def.InitialView);
                    string title = My.MyProject.Application.Info.Title;
                    Assert.Equal("0", Interaction.GetSetting(title, "Settings", "Size3D", ""));
                    Assert.Equal("2", Interaction.GetSetting(title, "Settings", "Detail3D", ""));
                    Assert.Equal("1", Interaction.GetSetting(title, "Settings", "InitialView", ""));
                    // Put the defaults back for the other tests.
                    modMain.Def.Size3D = CDefaults.winsize.wsMedium;
                    modMain.Def.Detail3D = 5;
                    modMain.Def.InitialView = CDefaults.InitialViewType.EyeLevel;
                    Open<frm_Display>().Close();
                    return true;
                }
                return false;
            }
        }

        [Fact]
        public void OptionsDialogSavesTheChosenSettings()
        {
            ProgramRun.Run<OptionsRun>("/nosplash");
        }

        /// <summary>
        /// Opens the small design in the running program, presses F5, confirms the 3D options and
        /// hands the 3D window to InView once it has drawn. The design is an archive of Plan.vrk and
        /// the fixed textures and models, which then come only from the archive.
        /// </summary>
        private abstract class View3DRun : ProgramRun
        {
            public static readonly string Design = Path.Combine(Folder, "View3D.dzk");
            private bool started;
            private bool closed;
            private bool done;

            protected abstract void InView(frm_Display3D view);

            protected override bool Step(int count)
            {
                var main = Open<frm_Display>();
                if (closed)
                {
                    main.Close();
                    return true;
                }
                if (main == null || !main.Visible)
                    return false;
                if (!started)
                {
                    started = true;
                    Assert.True(modMain.LoadFile(Design));
                    // The 3D window is modal: F5 goes in after this step, so steps go on in its loop.
                    main.BeginInvoke((Action)(() =>
                    {
                        try { Key(main, Keys.F5); }
                        // Under Mono a failure here ends the program, so it is kept as the run's failure.
                        catch (Exception e) { Fail(e); }
                        closed = true;
                    }));
                    return false;
                }
                var view = Open<frm_Display3D>();
                if (view == null)
                {
                    Open<frm_option3D>()?.cmdOK.PerformClick();
                    return false;
                }
                if (!(bool)typeof(frm_Display3D).GetField("mfShown", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view))
                    return false;
                if (!done)
                {
                    done = true;
                    try { InView(view); }
                    catch (Exception e) { Fail(e); }
                    // Esc is the window's Cancel button: it closes the 3D view, or the run times out.
                    Key(view, Keys.Escape);
                }
                return false;
            }

            protected static void Key(Form form, Keys key)
            {
                // As a key press reaches a window: its command keys first, then its dialog keys.
                Message msg = Message.Create(form.Handle, 0x100, (IntPtr)(int)key, IntPtr.Zero);
                form.PreProcessMessage(ref msg);
            }

            protected static COpenGL GL(frm_Display3D view)
            {
                return (COpenGL)typeof(frm_Display3D).GetField("GL", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            }

            protected static Bitmap Screen(Control control)
            {
                var bitmap = new Bitmap(control.ClientSize.Width, control.ClientSize.Height);
                using (var g = Graphics.FromImage(bitmap))
                    g.CopyFromScreen(control.PointToScreen(Point.Empty), Point.Empty, control.ClientSize);
                return bitmap;
            }

            /// <summary>The share of sampled pixels that match, by default those that are not the black background.</summary>
            protected static double Drawn(Bitmap bitmap, Func<Color, bool> match = null)
            {
                match = match ?? (c => (c.ToArgb() & 0xFFFFFF) != 0);
                int all = 0, drawn = 0;
                for (int y = 0; y < bitmap.Height; y += 8)
                    for (int x = 0; x < bitmap.Width; x += 8, all++)
                        if (match(bitmap.GetPixel(x, y)))
                            drawn++;
                return drawn / (double)all;
            }
        }

        private static void WithDesign(Action run)
        {
            using (var zip = new Ionic.Zip.ZipFile())
            {
                zip.AddFile(TestFiles.Data("Plan.vrk"), "").FileName = "Design.vrk";
                zip.AddDirectory(Path.Combine(ProgramRun.Folder, "Styles"), "Styles");
                zip.AddDirectory(Path.Combine(ProgramRun.Folder, "Models"), "Models");
                zip.Save(View3DRun.Design);
            }
            try
            {
                run();
            }
            finally
            {
                File.Delete(View3DRun.Design);
            }
        }

        private class WalkRun : View3DRun
        {
            protected override void InView(frm_Display3D view)
            {
                // The first frame, drawn now rather than at the refresh timer's first tick.
                GL(view).Update();
                using (Bitmap before = Screen(view.pic3d))
                {
                    Assert.True(Drawn(before) > 0.5, "drawn " + Drawn(before));
                    // The base unit's door front, in the design's magenta door finish as the light shades it.
                    Assert.True(Drawn(before, c => c.R > 40 && c.G < 20 && Math.Abs(c.R - c.B) < 20) > 0, "no door front");
                    CViewInfo camera = GL(view).GetViewPosition();
                    float angle = camera.AngleH;
                    Key(view, Keys.Left);
                    Assert.Equal(angle - 5, camera.AngleH);
                    using (Bitmap after = Screen(view.pic3d))
                    {
                        int changed = 0;
                        for (int y = 0; y < before.Height; y += 8)
                            for (int x = 0; x < before.Width; x += 8)
                                if (before.GetPixel(x, y) != after.GetPixel(x, y))
                                    changed++;
                        Assert.True(changed > 100, "changed " + changed);
                    }
                }

                // Space turns the view on and off; its key-up reaches no focused button.
                Key(view, Keys.Space);
                Assert.True(view.tmrAnimate.Enabled);
                view.cmdClose.Focus();
                Message up = Message.Create(view.cmdClose.Handle, 0x101, (IntPtr)(int)Keys.Space, IntPtr.Zero);
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view.cmdClose, new object[] { up });
                Assert.Equal(DialogResult.None, view.DialogResult);
                Key(view, Keys.Space);
                Assert.False(view.tmrAnimate.Enabled);
            }
        }

        /// <summary>
        /// F5 on the main window with a design loaded: the options, then the 3D window draws the
        /// room, the left arrow turns the camera 5 degrees and the picture with it, Space starts
        /// and stops the turning, and Esc closes.
        /// </summary>
        [Fact]
        public void ThreeDViewDrawsTheDesignAndTheArrowKeysMoveTheCamera()
        {
            WithDesign(() => ProgramRun.Run<WalkRun>("/nosplash"));
        }

        private class StoredViewRun : View3DRun
        {
            protected override bool Step(int count)
            {
                if (count == 0)
                {
                    var saved = new CViewInfoCenteredCamera { AngleH = 30f, AngleV = 20f };
                    var xml = new StringWriter();
                    new System.Xml.Serialization.XmlSerializer(typeof(CViewInfoCenteredCamera)).Serialize(xml, saved);
                    Interaction.SaveSetting(My.MyProject.Application.Info.Title, "Settings", "CameraPosCentre", xml.ToString());
                    modMain.Def.InitialView = CDefaults.InitialViewType.Stored;
                }
                return base.Step(count);
            }

            protected override void InView(frm_Display3D view)
            {
                try
                {
                    CViewInfo camera = GL(view).GetViewPosition();
                    Assert.Equal(30f, camera.AngleH);
                    Assert.Equal(20f, camera.AngleV);
                }
                finally
                {
                    Interaction.DeleteSetting(My.MyProject.Application.Info.Title, "Settings", "CameraPosCentre");
                    modMain.Def.InitialView = CDefaults.InitialViewType.EyeLevel;
                }
            }
        }

        /// <summary>
        /// With the starting view set to Stored, the 3D window opens at the angles of a centred
        /// camera position stored under the key and in the form that S saves it.
        /// </summary>
        [Fact]
        public void StoredStartingViewOpensAtTheSavedCameraAngles()
        {
            WithDesign(() => ProgramRun.Run<StoredViewRun>("/nosplash"));
        }

        private class EnhanceRun : View3DRun
        {
            protected override void InView(frm_Display3D view)
            {
                view.cmdEnhance.PerformClick();
                // C:\test.bmp names the file test.bmp in a folder "C:" of the working folder here.
                using (var image = new Bitmap(new MemoryStream(File.ReadAllBytes(Path.Combine("C:", "test.bmp")))))
                {
                    Assert.Equal(view.pic3d.ClientSize, image.Size);
                    Assert.True(Drawn(image) > 0.5, "drawn " + Drawn(image));
                }
            }
        }

        /// <summary>
        /// Enhance renders the view again into a bitmap of the view's size, with the room in it,
        /// and keeps its copy as C:\test.bmp.
        /// </summary>
        [Fact]
        public void EnhanceRendersAnImageOfTheViewsSize()
        {
            bool made = !Directory.Exists("C:");
            Directory.CreateDirectory("C:");
            try
            {
                WithDesign(() => ProgramRun.Run<EnhanceRun>("/nosplash"));
            }
            finally
            {
                File.Delete(Path.Combine("C:", "test.bmp"));
                if (made)
                    Directory.Delete("C:");
            }
        }

        private static CPolygon Wall(float x0, float x1, float y0, float y1, short flags, short spacingX, short spacingY)
        {
            var face = new CPolygon();
            face.AddPoint(x0, y0, 0);
            face.AddPoint(x1, y0, 0);
            face.AddPoint(x1, y1, 0);
            face.AddPoint(x0, y1, 0);
            face.Texture = "\\tile_w";
            face.Graphic = "";
            face.Flags = flags;
            face.SpacingX = spacingX;
            face.SpacingY = spacingY;
            face.CalcData();
            return face;
        }

        /// <summary>
        /// Texture coordinates of a wall face: a wall (tiling A) runs from its own corner at its
        /// spacing, tiles (B) fit a whole number across the face, the wall tiling of tile strips
        /// (C) counts up from the floor, and no spacing stretches the texture once across.
        /// </summary>
        [Fact]
        public void TextureCoordinatesFollowTheFacesTiling()
        {
            var wall = Wall(1000, 4000, 0, 2400, 1030, 300, 300).TextureCoords;
            Assert.Equal(new[] { 0.0, 10.0, 10.0, 0.0 }, wall.Select(t => System.Math.Round(t.X, 3)));
            Assert.Equal(new[] { 0.0, 0.0, 8.0, 8.0 }, wall.Select(t => System.Math.Round(t.Y, 3)));

            var tiles = Wall(0, 1000, 0, 600, 8, 300, 300).TextureCoords;
            Assert.Equal(3.0, tiles[1].X, 3);
            Assert.Equal(2.0, tiles[2].Y, 3);

            var strip = Wall(0, 900, 1050, 1650, CPolygon.Flag.Wall | CPolygon.Flag.Tile, 300, 300).TextureCoords;
            Assert.Equal(3.0, strip[1].X, 3);
            Assert.Equal(3.5, strip[0].Y, 3);
            Assert.Equal(5.5, strip[2].Y, 3);

            var stretched = Wall(0, 1234, 0, 567, 4, 0, 0).TextureCoords;
            Assert.Equal(new[] { 0.0, 1.0, 1.0, 0.0 }, stretched.Select(t => t.X));
            Assert.Equal(new[] { 0.0, 0.0, 1.0, 1.0 }, stretched.Select(t => t.Y));

            // A triangle with a face graphic takes the graphic like a four-cornered face.
            var triangle = new CPolygon();
            triangle.AddPoint(0, 0, 0);
            triangle.AddPoint(600, 0, 0);
            triangle.AddPoint(0, 600, 0);
            triangle.Graphic = "\\Door";
            triangle.CalcData();
            Assert.Equal(1.0, triangle.GraphicCoords[1].X, 3);
        }
    }
}
