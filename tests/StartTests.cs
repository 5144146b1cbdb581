using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Xunit;

namespace LORDETRA.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The start as Main joins it, with an argument (no splash) and no bundled design: the main
        /// window shows the viewer's menus and toolbar around the plan area, View > Zoom All reaches
        /// the toolbar's ZoomAll button, and File > Exit ends the program.
        /// </summary>
        private class StartRun : ProgramRun
        {
            private bool exited;

            protected override bool Step(int count)
            {
                var main = Open<frm_Display>();
                if (exited || main == null || !main.Visible)
                    return false;

                Assert.Equal(new[] { "mnuFile", "mnuView", "mnuHelp" }, Shown(main.MainMenu1.Items));
                Assert.Equal(new[] { "mnuDownloadCode", "mnuFileExit" }, Shown(main.mnuFile.DropDownItems));
                Assert.Equal(new[] { "mnuViewZoomAll", "mnuView3D" }, Shown(main.mnuView.DropDownItems));
                Assert.Equal(new[] { "mnuHelpAbout" }, Shown(main.mnuHelp.DropDownItems));
                Assert.False(main.mnuEdit.Available);
                Assert.Empty(main.display.Controls.OfType<ClientBrandingControl>());
                Assert.False(main.mnuTools.Available);
                var buttons = main.ToolBar1.Buttons.Cast<ToolBarButton>().Where(b => b.Visible && b.Style != ToolBarButtonStyle.Separator);
                Assert.Equal(new[] { "Open", "ZoomAll", "Zoom", "Select", "View3D" }, buttons.Select(b => (string)b.Tag));

                // The plan area lies between the toolbar and the status bar, its scroll bars on the
                // right and at the bottom.
                Assert.Equal(main.ToolBar1.Bottom, main.contentSplit.Top);
                Assert.Equal(main.StatusStrip.Top, main.contentSplit.Bottom);
                Assert.Equal(main.ClientSize.Width, main.contentSplit.Width);
                Assert.Equal(main.display.Right, main.scrR.Left);
                Assert.Equal(main.display.Bottom, main.scrB.Top);
                Assert.Equal(main.contentSplit.ClientSize.Width, main.scrR.Right);
                Assert.Equal(main.contentSplit.ClientSize.Height, main.scrB.Bottom);

                // Zoom All centres the scroll bars on the room.
                main.mnuViewZoomAll.PerformClick();
                Assert.Equal((main.scrB.Minimum + main.scrB.Maximum) / 2, main.scrB.Value);
                Assert.Equal((main.scrR.Minimum + main.scrR.Maximum) / 2, main.scrR.Value);

                // The run ends when the program does; if Exit left it running, the run times out.
                exited = true;
                main.mnuFileExit.PerformClick();
                return false;
            }

            private static string[] Shown(ToolStripItemCollection items)
            {
                return items.OfType<ToolStripMenuItem>().Where(i => i.Available).Select(i => i.Name).ToArray();
            }
        }

        [Fact]
        public void MainWindowShowsTheViewersMenusAndToolbarAndExitEndsTheProgram()
        {
            ProgramRun.Run<StartRun>("x");
        }

        private class AboutRun : ProgramRun
        {
            private bool clicked, seen;

            protected override bool Step(int count)
            {
                var about = Open<frmAbout>();
                if (about != null)
                {
                    Assert.Equal("VRKitchen.merged", about.lblTitle.Text);
                    Assert.Equal("Version " + modMain.VersionName(), about.lblVersion.Text);
                    Assert.NotNull(about.picLogo.Image);
                    seen = true;
                    about.cmdOK.PerformClick();
                    return false;
                }
                var main = Open<frm_Display>();
                if (main == null || !main.Visible || clicked)
                    return false;
                // The dialog is modal: the click returns once it is closed.
                clicked = true;
                main.mnuHelpAbout.PerformClick();
                Assert.True(seen);
                main.Close();
                return true;
            }
        }

        [Fact]
        public void HelpAboutShowsTheTitleAndVersion()
        {
            ProgramRun.Run<AboutRun>();
        }

        /// <summary>
        /// A Branding.dll beside the program holds Branding.resources; the plan then shows the
        /// client's name and details. (AppPath is the process's folder, so this runs the program
        /// as a process of its own.)
        /// </summary>
        [Fact]
        public void BrandingDllBesideTheProgramShowsTheClientOnThePlan()
        {
            string resources = Path.Combine(Path.GetTempPath(), "Branding.resources");
            using (var logo = new MemoryStream())
            using (var writer = new ResourceWriter(resources))
            {
                new Bitmap(8, 4).Save(logo, System.Drawing.Imaging.ImageFormat.Png);
                writer.AddResource("ClientLogo", logo.ToArray());
                writer.AddResource("ClientName", "Test Kitchens");
                writer.AddResource("ClientInfo", "01234 567890");
            }
            string dll = Path.Combine(ProgramRun.Folder, "Branding.dll");
            var options = new CompilerParameters { OutputAssembly = dll };
            options.EmbeddedResources.Add(resources);
            var built = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(options, "class Branding { }");
            Assert.Empty(built.Errors);
            try
            {
                using (var desktop = new Desktop("x"))
                {
                    desktop.Window("^Test Kitchens$");
                    desktop.Window("^01234 567890$");
                }
            }
            finally
            {
                File.Delete(dll);
            }
        }

        /// <summary>
        /// The program as a process of its own, used through X as a person would (xdotool). The
        /// splash shows only when the program has no command line, which a test host always has.
        /// </summary>
        private sealed class Desktop : IDisposable
        {
            private readonly Process program;

            public Desktop(string args = "")
            {
                program = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(ProgramRun.Folder, "LORDETRA.exe") + "\" " + args) { UseShellExecute = false });
            }

            /// <summary>
            /// A window destroyed while xdotool walks the window tree ends that search with
            /// BadWindow and no window, so the search runs again until a window is found or the 30
            /// seconds are up.
            /// </summary>
            public string Window(string name)
            {
                string found = "";
                for (var clock = Stopwatch.StartNew(); string.IsNullOrEmpty(found) && clock.Elapsed.TotalSeconds < 30;)
                    found = Xdotool("search --sync --onlyvisible --name \"" + name + "\"", (int)Math.Ceiling(30 - clock.Elapsed.TotalSeconds));
                Assert.False(string.IsNullOrEmpty(found), "no window " + name);
                return found.Split('\n')[0];
            }

            public void Click(string button)
            {
                Xdotool("mousemove --window " + Window("^" + button + "$") + " 5 5 click 1");
            }

            public void Enter(string text)
            {
                Xdotool("type --delay 5 \"" + text + "\"");
                Xdotool("key Return");
            }

            public bool Ended()
            {
                return program.WaitForExit(20000) && program.ExitCode == 0;
            }

            private static string Xdotool(string args, int seconds = 30)
            {
                using (var xdotool = Process.Start(new ProcessStartInfo("timeout", seconds + " xdotool " + args) { UseShellExecute = false, RedirectStandardOutput = true }))
                {
                    string output = xdotool.StandardOutput.ReadToEnd().Trim();
                    xdotool.WaitForExit();
                    return output;
                }
            }

            public void Dispose()
            {
                if (!program.HasExited)
                    program.Kill();
            }
        }

        private static string Archive(string name)
        {
            string dzk = Path.Combine(Path.GetTempPath(), name);
            using (var zip = new Ionic.Zip.ZipFile())
            {
                zip.AddEntry("Design.vrk", File.ReadAllBytes(TestFiles.Data("Room.vrk")));
                zip.Save(dzk);
            }
            return dzk;
        }

        [Fact]
        public void SplashExitEndsTheProgram()
        {
            using (var desktop = new Desktop())
            {
                desktop.Click("Exit");
                Assert.True(desktop.Ended());
            }
        }

        /// <summary>
        /// Load downloaded takes the archive the user picks; Load existing opens the file dialog of
        /// the main window. Either way the design is loaded and its name is in the caption.
        /// </summary>
        [Fact]
        public void SplashLoadsTheDesignTheUserPicks()
        {
            foreach (string choice in new[] { "Load downloaded design", "Load existing design" })
            {
                string name = Guid.NewGuid().ToString("N") + ".dzk";
                string dzk = Archive(name);
                using (var desktop = new Desktop())
                {
                    desktop.Click(choice);
                    desktop.Window("^Files of type:$");
                    desktop.Enter(dzk);
                    desktop.Window(@"^VRKitchen\.merged 9\.6\.0 \[" + name + @"\]$");
                }
                File.Delete(dzk);
            }
        }
    }
}
