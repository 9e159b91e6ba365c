/*
 * Simulates a dot-matrix display with two bitmaps kept in step. bmp is the enlarged picture, each
 * dot a dotSize square on a grid with pitch dotSize + lineWidth. bmp2 holds one pixel per dot:
 * White for lit, Black for unlit. Draw rebuilds both with every dot unlit, and ReDraw repaints bmp
 * from bmp2 after a colour or size change. The dot-level methods update bmp2 and paint the
 * matching cell of bmp, mapping screen points to dots by dividing by the pitch.
 */
using System;
using System.Drawing;
namespace DotMatrix
{
    public class DotMatrix
    {
        public DotMatrix(int width, int height, int dotSize, int lineWidth, Color dotForeColor, Color dotBackColor, Color lineColor)
        {
            this.width = width;
            this.height = height;

            this.dotSize = dotSize;
            this.lineWidth = lineWidth;

            this.dotForeColor = dotForeColor;
            this.dotBackColor = dotBackColor;
            this.lineColor = lineColor;

            // Both bitmaps exist only after Draw, so every constructor path goes through it before
            // any other member is used.
            Draw();
        }
        public DotMatrix(int width, int height, int dotSize, int lineWidth)
            : this(width, height, dotSize, lineWidth, Color.GreenYellow, Color.Black, Color.White)
        { }
        /// <summary>
        /// The defaults give 128 x 32 dots with pitch 6, so bmp is 768 x 192 pixels.
        /// </summary>
        public DotMatrix()
            : this(128, 32, 5, 1)
        {
        }

        /// <summary>
        /// Calls Draw, so resizing discards all lit dots rather than keeping them.
        /// </summary>
        public void SetWidthAndHeight(int width, int height)
        {
            this.width = width;
            this.height = height;
            Draw();
        }

        public int Width
        {
            get { return width; }
            private set
            {
                width = value;
            }
        }
        public int Height
        {
            get { return height; }
            private set
            {
                height = value;
            }
        }
        public Bitmap Bmp
        {
            get { return bmp; }
            private set
            {
                bmp = value;
            }
        }
        public Bitmap Bmp2
        {
            get { return bmp2; }
            private set
            {
                bmp2 = value;
            }
        }
        public Color DotForeColor
        {
            get { return dotForeColor; }
            set
            {
                dotForeColor = value;
                // ReDraw reads which dots are lit from bmp2 and repaints them in the new colour.
                ReDraw();
            }
        }
        public Color DotBackColor
        {
            get { return dotBackColor; }
            set
            {
                dotBackColor = value;
                ReDraw();
            }
        }
        public int DotSize
        {
            get { return dotSize; }
            set
            {
                // Changes the pitch and therefore the size of bmp; bmp2 and the lit dots are
                // unchanged.
                dotSize = value;
                ReDraw();
            }
        }

        private Bitmap bmp;
        /// <summary>
        /// One pixel per dot; ReDraw treats any value other than Black as lit.
        /// </summary>
        private Bitmap bmp2;

        private int width;
        private int height;

        private int dotSize;
        private int lineWidth;

        private Color dotForeColor;
        private Color dotBackColor;
        /// <summary>
        /// Fills the whole of bmp first, so it shows in the lineWidth gaps to the right of and
        /// below each dot.
        /// </summary>
        private Color lineColor;



        /// <summary>
        /// Renders a picture as an enlarged dot matrix with 4-pixel dots and 1-pixel gaps,
        /// thresholding each pixel between the default foreground and background colours.
        /// </summary>
        public static Bitmap Create(Bitmap bmp)
        {
            DotMatrix dm = new DotMatrix(bmp.Width, bmp.Height, 4, 1);
            dm.ImportBmp(bmp);
            return dm.Bmp;
        }
        /// <summary>
        /// 将当前LCD显示内容转化至位图
        /// </summary>
        private void Draw()
        {
            // Each cell is dotSize + lineWidth pixels; with 5 and 1, a 128-dot row is 768 pixels
            // wide.
            bmp = new Bitmap(width * (dotSize + lineWidth), height * (dotSize + lineWidth));
            bmp2 = new Bitmap(width, height);

            Graphics g = Graphics.FromImage(bmp);
            g.FillRectangle(new SolidBrush(lineColor), new Rectangle(0, 0, bmp.Width, bmp.Height));//背景颜色
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    bmp2.SetPixel(i, j, Color.Black);
                    g.FillRectangle(new SolidBrush(dotBackColor), new Rectangle(i * (dotSize + lineWidth), j * (dotSize + lineWidth), dotSize, dotSize));
                }
            }
        }
        private void ReDraw()
        {
            bmp = new Bitmap(width * (dotSize + lineWidth), height * (dotSize + lineWidth));

            Graphics g = Graphics.FromImage(bmp);
            g.FillRectangle(new SolidBrush(lineColor), new Rectangle(0, 0, bmp.Width, bmp.Height));//背景颜色
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    Brush b;
                    Color color = bmp2.GetPixel(i, j);
                    // Compares ARGB values, because Color equality also compares the known-colour
                    // identity, which a pixel read from a bitmap lacks.
                    if (color.ToArgb() == Color.Black.ToArgb())
                    {
                        b = new SolidBrush(dotBackColor);
                    }
                    else
                    {
                        b = new SolidBrush(dotForeColor);
                    }
                    g.FillRectangle(b, new Rectangle(i * (dotSize + lineWidth), j * (dotSize + lineWidth), dotSize, dotSize));
                }
            }
        }
        /// <summary>
        /// 获取指定坐标对应的点阵坐标
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public Point GetDotLocation(Point p)
        {
            Point p1 = new Point();
            // Floor division by the pitch: with dotSize 5 and lineWidth 1, point (13, 7) maps to
            // dot (2, 1); a point in a gap belongs to the dot to its left or above.
            p1.X = (int)Math.Floor((double)p.X / (dotSize + lineWidth));
            p1.Y = (int)Math.Floor((double)p.Y / (dotSize + lineWidth));
            // Only coordinates at or beyond the far edge are clamped to the last dot.
            if (p1.X >= width)
            {
                p1.X = width - 1;
            }
            if (p1.Y >= height)
            {
                p1.Y = height - 1;
            }
            return p1;
        }
        /// <summary>
        /// 绘制点阵
        /// </summary>
        /// <param name="p">点坐标</param>
        /// <param name="c">点颜色</param>
        private void DrawDot(Point p, Color c, bool isConvert = true)
        {
            Point dotPoint;
            // When isConvert is false, p is already a dot coordinate and is used without mapping.
            if (isConvert)
            {
                dotPoint = GetDotLocation(p);
            }
            else
            {
                dotPoint = p;
            }
            // Any colour other than the foreground is recorded as unlit in bmp2, even though the
            // cell is painted in the given colour.
            if (c == DotForeColor)
            {
                bmp2.SetPixel(dotPoint.X, dotPoint.Y, Color.White);
            }
            else
            {
                bmp2.SetPixel(dotPoint.X, dotPoint.Y, Color.Black);
            }
            Graphics g = Graphics.FromImage(bmp);
            g.FillRectangle(new SolidBrush(c), new Rectangle(dotPoint.X * (dotSize + lineWidth), dotPoint.Y * (dotSize + lineWidth), dotSize, dotSize));
        }
        /// <summary>
        /// 设置点
        /// </summary>
        /// <param name="p"></param>
        public void SetDot(Point p, bool isConvert = true)
        {
            DrawDot(p, dotForeColor, isConvert);
        }
        /// <summary>
        /// 清除点
        /// </summary>
        /// <param name="p"></param>
        public void ClearDot(Point p, bool isConvert = true)
        {
            DrawDot(p, dotBackColor, isConvert);
        }
        /// <summary>
        /// 导入位图到点阵
        /// </summary>
        /// <param name="bmp"></param>
        public void ImportBmp(Bitmap bmp)
        {
            Color c;
            Brush b;
            Graphics g = Graphics.FromImage(this.bmp);
            // Gray levels are compared rather than full colours, so brightness alone decides lit
            // or unlit.
            byte foreGray = ConvertGray(dotForeColor), backGray = ConvertGray(dotBackColor);
            // Only the overlap of the image and the grid is visited; dots outside it keep their
            // previous state.
            for (int i = 0; i < width && i < bmp.Width; i++)
            {
                for (int j = 0; j < height && j < bmp.Height; j++)
                {
                    c = bmp.GetPixel(i, j);
                    byte gray = ConvertGray(c);
                    //灰度更接近前景色的为点亮
                    if (Math.Abs(gray - foreGray) < Math.Abs(gray - backGray))
                    {
                        // With GreenYellow on Black, foreGray is 206 and backGray 0; gray 120 is
                        // lit, while gray 103 is equidistant and stays unlit because the test is
                        // strict.
                        b = new SolidBrush(dotForeColor);
                        bmp2.SetPixel(i, j, Color.White);
                    }
                    else
                    {
                        b = new SolidBrush(dotBackColor);
                        bmp2.SetPixel(i, j, Color.Black);
                    }
                    g.FillRectangle(b, new Rectangle(i * (dotSize + lineWidth), j * (dotSize + lineWidth), dotSize, dotSize));
                }
            }
        }
        /// <summary>
        /// 将点阵数据导至位图
        /// </summary>
        public Bitmap ExportBmp()
        {
            Bitmap bmp = new Bitmap(width, height);
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    // Samples the centre of each dot in bmp (offset 2 for dotSize 5), so the
                    // result holds the foreground and background colours as drawn, not bmp2's
                    // White and Black.
                    Color color = this.bmp.GetPixel(i * (dotSize + lineWidth) + dotSize / 2, j * (dotSize + lineWidth) + dotSize / 2);
                    bmp.SetPixel(i, j, color);
                }
            }
            return bmp;
        }
        public void ClearAllDotMatrix()
        {
            // Unlike Draw, this keeps the current bitmaps and size and only repaints every dot
            // unlit.
            Graphics g = Graphics.FromImage(bmp);
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    bmp2.SetPixel(i, j, Color.Black);
                    g.FillRectangle(new SolidBrush(dotBackColor), new Rectangle(i * (dotSize + lineWidth), j * (dotSize + lineWidth), dotSize, dotSize));
                }
            }
        }
        private static byte ConvertGray(Color c)
        {
            // The weights sum to 1, so the result stays within 0 to 255; the cast truncates, so
            // GreenYellow (173, 255, 47) gives 206.
            return ((byte)(0.299 * c.R + 0.587 * c.G + 0.114 * c.B));
        }
    }
    //变化方向
    public enum Direction
    {
        反向,
        正向
    }
    //扫描方式
    public enum Modulo
    {
        逐列,
        逐行,
        列行,
        行列
    }
    //阴阳码
    public enum CodeType
    {
        阴码,
        阳码
    }
    //数据格式
    public enum OutFormat
    {
        十六进制,
        十进制
    }
}
