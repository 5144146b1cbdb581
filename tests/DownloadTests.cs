using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using Xunit;

namespace LORDETRA.Tests
{
    /// <summary>
    /// Downloads through the stand-in download server, reached as the program reaches it: through http_proxy,
    /// with the address http://downloads.example/CODE.dzk left as it is. One server serves the whole class,
    /// because the proxy setting is read once per application domain.
    /// </summary>
    public class DownloadTests : IClassFixture<DownloadTests.Site>
    {
        public class Site : IDisposable
        {
            public readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            private readonly DownloadServer.Server server;

            public Site()
            {
                Directory.CreateDirectory(Folder);
                using (var zip = new ZipFile())
                {
                    zip.AddEntry("Design.vrk", File.ReadAllBytes(TestFiles.Data("Room.vrk")));
                    zip.Save(Path.Combine(Folder, "ROOM1.dzk"));
                }
                server = new DownloadServer.Server(Folder, 0);
                new Thread(server.Run) { IsBackground = true }.Start();
                Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
            }

            public void Dispose()
            {
                server.Stop();
                Environment.SetEnvironmentVariable("http_proxy", null);
                Directory.Delete(Folder, true);
            }
        }

        /// <summary>
        /// File > Download code as the user does it: the code goes into the program's input box,
        /// frmProgress fetches the archive through the stand-in and the design is loaded; a code the
        /// server does not hold ends in the code's "Download Failed!" message and the program goes on.
        /// Args: the code, then "loads" or "fails".
        /// </summary>
        private class DownloadRun : ProgramRun
        {
            private bool clicked;
            private string message = "";

            protected override bool Step(int count)
            {
                foreach (Form form in OpenForms().Where(f => f.Modal))
                {
                    if (form.Text == "Download Using Code")
                    {
                        Controls(form).OfType<TextBox>().Single().Text = Args[0].ToLower();
                        ((Button)form.AcceptButton).PerformClick();
                    }
                    else if (form.Text == "Download Failed")
                    {
                        message = Dialogs.Text(form);
                        form.Close();
                    }
                }
                var main = Open<frm_Display>();
                if (main == null || !main.Visible || clicked)
                    return false;
                clicked = true;
                // Modal all the way, so the click returns when the download is loaded or has failed.
                main.mnuDownloadCode.PerformClick();
                if (Args[1] == "loads")
                {
                    Assert.Equal("", message);
                    Assert.Equal("Test Customer", modMain.Room.CustomerName);
                }
                else
                {
                    Assert.Contains("Download Failed!", message);
                    Assert.True(main.Visible);
                }
                main.Close();
                return true;
            }

            private static IEnumerable<Control> Controls(Control control)
            {
                return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
            }
        }

        [Fact]
        public void DownloadCodeLoadsTheDesignTheServerHolds()
        {
            ProgramRun.Run<DownloadRun>("ROOM1", "loads");
        }

        [Fact]
        public void CodeTheServerDoesNotHoldFails()
        {
            ProgramRun.Run<DownloadRun>("NOSUCH", "fails");
        }
    }
}
