using System.Drawing;
using System.Windows.Forms;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 图片按钮：正常、鼠标悬停（、按下）时显示不同的图片
    /// </summary>
    public static class ButtonHelper
    {
        /// <summary>
        /// Each call adds new handlers, so calling it twice on one button stacks them.
        /// </summary>
        public static void EnterLeaveEffect(Button button, Bitmap normal, Bitmap hover)
        {
            button.BackgroundImage = normal;
            button.MouseEnter += (sender, e) => { button.BackgroundImage = hover; };
            button.MouseLeave += (sender, e) => { button.BackgroundImage = normal; };
        }

        public static void InitPictureBox(PictureBox pic, Bitmap normal, Bitmap hover, string tips = "", ToolTip toolTip = null)
        {
            pic.BackgroundImage = normal;
            pic.Cursor = Cursors.Hand;
            pic.MouseEnter += (sender, e) => { pic.BackgroundImage = hover; };
            pic.MouseLeave += (sender, e) => { pic.BackgroundImage = normal; };
            if (!StringHelper.IsNullOrWhiteSpace(tips))
            {
                (toolTip ?? new ToolTip()).SetToolTip(pic, tips);
            }
        }

        /// <summary>
        /// 窗体右上角的三态图片按钮
        /// </summary>
        public static PictureBox TriPicBox(Size parentSize, Bitmap normal, Bitmap hover, Bitmap down)
        {
            PictureBox pic = new PictureBox();
            pic.BackColor = Color.Transparent;
            pic.Size = normal.Size;
            // Right-aligned in the parent. For example, a parent width of 700 and an image width
            // of 30 give Left 670.
            pic.Left = parentSize.Width - normal.Width;
            pic.Top = 0;
            // Uses Image rather than BackgroundImage, unlike the other two helpers.
            pic.Image = normal;
            pic.MouseEnter += (sender, e) => { pic.Image = hover; };
            pic.MouseLeave += (sender, e) => { pic.Image = normal; };
            pic.MouseDown += (sender, e) => { pic.Image = down; };
            // Release returns to hover, since the pointer is usually still over it. MouseLeave
            // then restores normal.
            pic.MouseUp += (sender, e) => { pic.Image = hover; };
            return pic;
        }
    }
}
