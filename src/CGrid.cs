/*
 * Draws evenly spaced, semi-transparent grey grid lines over a rectangle, aligned to a movable
 * origin. Spacing is read from modMain.Def in the constructor and written back by Save. Draw does
 * nothing in the viewer, and skips drawing when either spacing is under four pixel sizes,
 * recording that in TooSmall.
 */
using System;
using System.Drawing;
using Microsoft.VisualBasic;

namespace LORDETRA
{
    internal class CGrid
    {

        public bool Visible;
        public short SpacingX;
        public short SpacingY;
        public int OriginX;
        public int OriginY;
        /// <summary>
        /// Updated on each Draw outside the viewer, even while the grid is hidden.
        /// </summary>
        public bool TooSmall;

        public CGrid()
        {
            Visible = true;
            SpacingX = modMain.Def.GridX;
            SpacingY = modMain.Def.GridY;
            OriginX = 0;
            OriginY = 0;
            TooSmall = false;
        }
        private bool WarnGridSize()
        {
            // Spacing divided by PixelSize is the on-screen gap; below 4 on either axis the grid
            // is too dense to draw.
            if (SpacingX / modMain.Draw2D.PixelSize() < 4.0f | SpacingY / modMain.Draw2D.PixelSize() < 4.0f)
            {
                TooSmall = true;
                return true;
            }
            TooSmall = false;
            return false;
        }

        public void Move(float X, float Y)
        {
            // Math.Round sends halves to the even integer, so 2.5 becomes 2.
            OriginX = (int)Math.Round((double)X);
            OriginY = (int)Math.Round((double)Y);
        }

        public void Draw(Graphics g, float L, float T, float W, float H)
        {
            if (!modMain.IsViewer())
            {
                if (WarnGridSize())
                {
                    return;
                }

                if (!Visible)
                {
                    return;
                }

                Pen p = new Pen(Color.FromArgb(64, 128, 128, 128));
                // First line strictly after L in step with the origin: origin 0, spacing 100, L
                // 250 gives Int(2.5)=2 and X1 300; L -250 gives Int(-2.5)=-3 and X1 -200.
                float X1 = OriginX + SpacingX + Conversion.Int((L - OriginX) / SpacingX) * SpacingX;
                float Y2 = OriginY + SpacingY + Conversion.Int((T - OriginY) / SpacingY) * SpacingY;
                float X = X1;
                // Lines run from X1 to X1 plus W, each across T to T+H; the horizontal lines below
                // work the same way.
                float endValue = X1 + W;
                float stepValue = SpacingX;
                float X12 = endValue;
                float X2 = X;
                var loopTo = X12;
                for (X = X2; X <= loopTo; X += stepValue)
                    g.DrawLine(p, X, T, X, T + H);
                float Y1 = Y2;
                float endValue1 = Y2 + H;
                float stepValue1 = SpacingY;
                float Y12 = endValue1;
                float Y22 = Y1;
                var loopTo1 = Y12;
                for (Y1 = Y22; Y1 <= loopTo1; Y1 += stepValue1)
                    g.DrawLine(p, L, Y1, L + W, Y1);
                p.Dispose();
            }
        }

        public void Save()
        {
            modMain.Def.GridX = SpacingX;
            modMain.Def.GridY = SpacingY;
        }
    }
}
