using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace CyreLin
{
    /// <summary>
    /// 屏幕截图: the desk sees this screen scaled down to at most ViewWidth wide; GetServerX and
    /// GetServerY map a point of that view back to this screen.
    /// </summary>
    public static class ScreenCapture
    {
        const int ViewWidth = 1024;

        static Rectangle Bounds
        {
            get { return Screen.PrimaryScreen.Bounds; }
        }

        static double Scale
        {
            get { return Math.Min(1.0, (double)ViewWidth / Bounds.Width); }
        }

        public static int GetServerX(int x)
        {
            return Bounds.X + (int)(x / Scale);
        }

        public static int GetServerY(int y)
        {
            return Bounds.Y + (int)(y / Scale);
        }

        /// <summary>
        /// 截取屏幕, 返回PNG
        /// </summary>
        public static byte[] GetScreenImage()
        {
            Rectangle bounds = Bounds;
            double scale = Scale;
            using (Bitmap screen = new Bitmap(bounds.Width, bounds.Height))
            {
                using (Graphics g = Graphics.FromImage(screen))
                {
                    g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                }
                using (Bitmap view = new Bitmap(screen, (int)(bounds.Width * scale), (int)(bounds.Height * scale)))
                using (MemoryStream ms = new MemoryStream())
                {
                    view.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
        }
    }
}
