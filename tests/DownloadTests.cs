using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using LORDETRA.IO;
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

        private static frmProgress Download(string code)
        {
            // An earlier test's Application.Exit (a refused design file) leaves a quit on this thread under Mono,
            // which would end the next modal loop at once; DoEvents takes it.
            Application.DoEvents();
            // The address as DownloadCode (frm_Display.3.cs) builds it.
            using (var dlg = new frmProgress("http://downloads.example/" + code + ".dzk"))
            {
                dlg.ShowDialog();
                return dlg;
            }
        }

        [Fact]
        public void DownloadsTheArchiveAsDzkWhoseDesignReadsItsWalls()
        {
            var dlg = Download("ROOM1");

            Assert.True(dlg.Success);
            // LoadFile opens the file as an archive only for the .dzk extension.
            Assert.Equal(".dzk", Path.GetExtension(dlg.tempFileName));
            // What LoadFile does with it: the archive's Design.vrk is read as a design.
            string design = Path.GetTempFileName();
            using (var archive = new ZipFile(dlg.tempFileName))
            using (var output = File.Create(design))
            {
                archive["Design.vrk"].Extract(output);
            }
            Assert.Equal(4, new DesignFile(design).room.GetCWalls().Count);
            File.Delete(design);
            File.Delete(dlg.tempFileName);
        }

        [Fact]
        public void CodeTheServerDoesNotHoldFails()
        {
            var dlg = Download("NOSUCH");

            Assert.False(dlg.Success);
        }
    }
}
