/*
 * Tests DotMatrix by sampling the centre pixel of each dot cell in a bitmap and comparing it with
 * the expected foreground or background colour. The tests cover setting and clearing dots,
 * importing a bitmap, restyling colours and size, resizing, and Create's LCD rendering.
 */
using System;
using System.Drawing;
using Xunit;

namespace Tests
{
    public class DotMatrixTests
    {
        // 检查每个点的颜色：lit 中的点为前景色，其余为背景色
        private static void AssertDots(Bitmap bmp, int step, Color fore, Color back, params Point[] lit)
        {
            // With step 1 every pixel is checked, so ExportBmp is expected to give one pixel per
            // dot; step/2 puts the sample in the cell centre.
            for (int i = 0; i < bmp.Width / step; i++)
            {
                for (int j = 0; j < bmp.Height / step; j++)
                {
                    Color c = Array.IndexOf(lit, new Point(i, j)) >= 0 ? fore : back;
                    Assert.Equal(c.ToArgb(), bmp.GetPixel(i * step + step / 2, j * step + step / 2).ToArgb());
                }
            }
        }

        [Fact]
        public void SetAndClearDots()
        {
            DotMatrix.DotMatrix dm = new DotMatrix.DotMatrix(4, 2, 3, 1);
            // Going by the expected lit dots, the one-argument form maps pixels to dots with a
            // 4-pixel pitch. For example (5,1) lights dot (1,0), (100,100) is clamped to corner
            // dot (3,1), and ClearDot(9,2) clears (2,0). The false form takes dot indices
            // directly.
            dm.SetDot(new Point(5, 1));
            dm.SetDot(new Point(100, 100));
            dm.SetDot(new Point(0, 1), false);
            dm.SetDot(new Point(2, 0), false);
            dm.ClearDot(new Point(9, 2));
            AssertDots(dm.ExportBmp(), 1, Color.GreenYellow, Color.Black, new Point(1, 0), new Point(3, 1), new Point(0, 1));
        }

        [Fact]
        public void ImportAndExport()
        {
            Bitmap src = new Bitmap(3, 2);
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    src.SetPixel(i, j, Color.White);
                }
            }
            src.SetPixel(0, 0, Color.Red);
            src.SetPixel(2, 1, Color.Black);
            // Only the red and black pixels are expected to light; the near-white 250,250,250
            // pixel stays unlit like pure white.
            src.SetPixel(1, 0, Color.FromArgb(250, 250, 250));

            DotMatrix.DotMatrix dm = new DotMatrix.DotMatrix(3, 2, 3, 1, Color.Yellow, Color.White, Color.Gray);
            dm.ImportBmp(src);
            AssertDots(dm.ExportBmp(), 1, Color.Yellow, Color.White, new Point(0, 0), new Point(2, 1));
            // Changing DotSize must keep the same dots lit.
            dm.DotSize = 5;
            AssertDots(dm.ExportBmp(), 1, Color.Yellow, Color.White, new Point(0, 0), new Point(2, 1));

            Bitmap lcd = DotMatrix.DotMatrix.Create(src);
            // A 3x2 source yields 15x10, so each dot is 5 pixels and the sample step below is 5.
            Assert.Equal(new Size(15, 10), lcd.Size);
            // Create lights the opposite set from ImportBmp: every dot except the red and black
            // ones, including the near-white pixel.
            AssertDots(lcd, 5, Color.GreenYellow, Color.Black,
                new Point(1, 0), new Point(2, 0), new Point(0, 1), new Point(1, 1));
        }

        [Fact]
        public void RestyleKeepsLitDots()
        {
            DotMatrix.DotMatrix dm = new DotMatrix.DotMatrix(4, 2, 3, 1);
            dm.SetDot(new Point(1, 1), false);
            // Changing either colour after dots are set must repaint without losing the lit dot.
            dm.DotBackColor = Color.Blue;
            AssertDots(dm.ExportBmp(), 1, Color.GreenYellow, Color.Blue, new Point(1, 1));
            dm.DotForeColor = Color.Red;
            AssertDots(dm.ExportBmp(), 1, Color.Red, Color.Blue, new Point(1, 1));

            dm = new DotMatrix.DotMatrix(4, 2, 3, 1, Color.Black, Color.White, Color.Gray);
            dm.SetDot(new Point(1, 1), false);
            dm.DotSize = 4;
            AssertDots(dm.ExportBmp(), 1, Color.Black, Color.White, new Point(1, 1));

            dm.ClearAllDotMatrix();
            dm.DotBackColor = Color.Blue;
            // After ClearAllDotMatrix no dot is lit, even with the new background colour.
            AssertDots(dm.ExportBmp(), 1, Color.Black, Color.Blue);

            dm.SetDot(new Point(0, 0), false);
            // Resizing to 3x3 is expected to leave no dot lit, including the one set just before.
            dm.SetWidthAndHeight(3, 3);
            dm.DotBackColor = Color.Green;
            AssertDots(dm.ExportBmp(), 1, Color.Black, Color.Green);
        }
    }
}
