using System;
using System.IO;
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
        }

        [Fact]
        public void FileWithoutTheDesignHeaderIsRefused()
        {
            string file = TestFiles.Write("Old.vrk", "OLD!<Camouflage Type=\"Design\"></Camouflage>");
            var shown = Dialogs.Dismissing(() => Assert.ThrowsAny<Exception>(() => new DesignFile(file)));
            Assert.Contains(shown, text => text.StartsWith("Conversion Error") && text.Contains("previous version"));
        }
    }
}
