using System.Linq;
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
    }
}
