using System.Linq;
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
        }
    }
}
