/*
 * Shapes a borderless form to a bitmap. Pixels with alpha above 10 become the window region, and
 * the bitmap becomes the background at its own size.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 窗体样式辅助类
    /// </summary>
    public class FormStyleHelper
    {
        /// <summary>
        /// 创建绘制图片
        /// </summary>
        /// <param name="form">窗体</param>
        /// <param name="img">绘制的图片</param>
        public static void CreateTransparent(Form form, Bitmap img)
        {
            GraphicsPath path = GetNoneTransparentRegion(img, 10);
            form.Region = new Region(path);
            form.BackgroundImage = img;
            form.BackgroundImageLayout = ImageLayout.Zoom;
            form.FormBorderStyle = FormBorderStyle.None;
            // Sizing the form to the image keeps the region, which is built in image pixel
            // coordinates, lined up with the drawn background.
            form.Width = img.Width;
            form.Height = img.Height;
        }
        
        /// <summary>
        /// 获取非透明区域
        /// </summary>
        /// <param name="img">绘制图片</param>
        /// <param name="alpha">透明度阈值</param>
        /// <returns></returns>
        private static GraphicsPath GetNoneTransparentRegion(Bitmap img, byte alpha)
        {
            int height = img.Height;
            int width = img.Width;

            int left, right;

            GraphicsPath region = new GraphicsPath();
            for (int i = 0; i < height; ++i)
            {
                for (int j = 0; j < width; j++)
                {
                    // Each pass skips transparent pixels, then walks one opaque run; the for
                    // loop's j++ then steps past the transparent pixel that ended the run.
                    // Example: row alphas 0,255,255,0,255 add rectangles at x 1 with width 2 and
                    // at x 4 with width 1.
                    while (j < width && img.GetPixel(j, i).A <= alpha)
                    {
                        j++;
                    }
                    left = j;

                    while (j < width && img.GetPixel(j, i).A > alpha)
                    {
                        j++;
                    }
                    right = j;

                    // A trailing transparent stretch leaves left equal to right, and this test
                    // rejects it so no empty rectangle is added.
                    if (img.GetPixel(j - 1, i).A > alpha)
                        region.AddRectangle(new Rectangle(left, i, right - left, 1));
                }
            }

            return region;
        }
    }
}
