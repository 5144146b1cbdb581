using System;
using System.IO;
using System.Linq;
using System.Text;
using LORDETRA.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LORDETRA.Tests
{
    public class DesignFileTests
    {
        [Fact]
        public void ReadsWallsDoorAndWindowAndRewritesThePlainFileEncrypted()
        {
            string file = TestFiles.Copy("Room.vrk");

            foreach (var pass in new[] { "plain", "encrypted" })
            {
                var design = new DesignFile(file);
                Assert.Equal(10, design.version.FileVersion);
                Assert.Equal("Test Customer", design.ReadTCustomer().Name);
                var walls = design.room.GetCWalls();
                Assert.Equal(4, walls.Count);
                Assert.Equal(4000, walls[0].Length, 3);
                Assert.Equal(3000f, walls[2].get_insidePointY(0));
                Assert.Single(walls[0].Windows);
                Assert.Equal(1000f, walls[0].Windows[0].distFromFl);
                Assert.Single(walls[3].Doors);
                Assert.Equal(2000f, walls[3].Doors[0].Height);
                Assert.Equal(1700f, walls[3].Doors[0].point[1].Y);
                // Reading a plain file saves it again in the encrypted form (DesignFile.Read).
                Assert.Equal("NVRe", Encoding.ASCII.GetString(File.ReadAllBytes(file), 0, 4));
            }
            // A design saved where the decimal separator is a comma opens with the same sizes.
            var comma = new DesignFile(TestFiles.Write("Comma.vrk", File.ReadAllText(TestFiles.Data("Room.vrk")).Replace("Height=\"2000\"", "Height=\"2000,5\"")));
            Assert.Equal(2000.5f, comma.room.GetCWalls()[3].Doors[0].Height);
        }

        /// <summary>
        /// Opens Args[0] as the program opens a file (modMain.LoadFile) and checks that it is refused
        /// with the message Args[1] begins with.
        /// </summary>
        private class RefusedRun : ProgramRun
        {
            private bool opened;

            protected override bool Step(int count)
            {
                var main = Open<frm_Display>();
                if (main == null || !main.Visible || opened)
                    return false;
                opened = true;
                bool loaded = true;
                var shown = Dialogs.Dismissing(() => loaded = modMain.LoadFile(Args[0]));
                Assert.False(loaded);
                Assert.Contains(shown, text => text.StartsWith(Args[1]));
                if (!main.IsDisposed)
                    main.Close();
                return true;
            }
        }

        /// <summary>
        /// In a domain of its own: the refusal calls Application.Exit, whose quit would otherwise stay
        /// on the test thread and end the next test's dialogs at once.
        /// </summary>
        public class HeaderCheck : MarshalByRefObject
        {
            public string[] Open(string file)
            {
                return Dialogs.Dismissing(() => new DesignFile(file)).ToArray();
            }
        }

        [Fact]
        public void FileWithoutTheDesignHeaderOrWithAnotherFileVersionIsRefused()
        {
            // Without the NVR header the file is taken for one of an earlier version, which only the
            // convertor (absent here) could open; the reader then ends the program.
            AppDomain domain = AppDomain.CreateDomain("Header", null, new AppDomainSetup { ApplicationBase = ProgramRun.Folder });
            try
            {
                var check = (HeaderCheck)domain.CreateInstanceAndUnwrap(typeof(HeaderCheck).Assembly.FullName, typeof(HeaderCheck).FullName);
                Assert.Contains(check.Open(TestFiles.Write("Old.vrk", "OLD!<Camouflage Type=\"Design\"></Camouflage>")), text => text.StartsWith("Conversion Error\nAn attempt has been made to open a file created by a previous version"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
            foreach (string version in new[] { "5", "11" })
            {
                string design = File.ReadAllText(TestFiles.Data("Room.vrk")).Replace("FileVersion=\"10\"", "FileVersion=\"" + version + "\"");
                ProgramRun.Run<RefusedRun>(TestFiles.Write("Version.vrk", design), "Open File\nVersion 0.0 file cannot be opened");
            }
            // A design header of an unknown format is refused before anything is read, as a file of no version.
            ProgramRun.Run<RefusedRun>(TestFiles.Write("Unknown.vrk", "NVRx<Camouflage Type=\"Design\"></Camouflage>"), "Open File\nVersion 0.0 file cannot be opened");
        }
    }
}
