/*
 * Base for borderless child windows centred on their parent. InitFormBaseLoad applies the style,
 * clips the corners and adds a close icon, and both the clip and the icon position use the form
 * size at the moment of the call. When a subclass has subscribed to OnCloseFormHandler, the close
 * icon raises that event and leaves closing to the subscriber. With no subscriber, it calls Close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenveLin.NetDetect.Core;
using System.Drawing.Drawing2D;

namespace NetworkCheck
{
    public partial class SubLeftFormBase : Form
    {
        #region 接口 关闭窗口
       /// <summary>
       /// Protected, so only subclasses can subscribe, and a subscriber fully replaces the default
       /// Close.
       /// </summary>
       protected delegate void ICloseFormHandler();
        protected event ICloseFormHandler OnCloseFormHandler;

        #endregion

        #region 界面初始化事件
        /// <summary>
        /// InitCloseButton runs last, after InitFormUI has removed the border, because its position
        /// depends on Size.
        /// </summary>
        public virtual void InitFormBaseLoad()
        {
            InitFormUI();//初始化界面UI
            InitFormRegion();//设置form轮廓为圆角
            InitCloseButton();
        }

        //设置form轮廓为圆角
        public virtual void InitFormRegion()
        {
            // This is the same 3-pixel corner chamfer as the main form: with Width 250 the
            // top-edge points sit at x=3 and x=247.
            int Radius = 3;  //定义圆角大小
            int Width = this.Width;
            int Height = this.Height;
            Point p1 = new Point(Radius, 0);
            Point p2 = new Point(Width - Radius, 0);
            Point p3 = new Point(Width, Radius);
            Point p4 = new Point(Width, Height - Radius);
            Point p5 = new Point(Width - Radius, Height);
            Point p6 = new Point(Radius, Height);
            Point p7 = new Point(0, Height - Radius);
            Point p8 = new Point(0, Radius);
            GraphicsPath oPath = new GraphicsPath();//定义一条关联的线条系列（点集）
            Point[] Points =
            {
                p1,p2,p3,p4,p5,p6,p7,p8
            };
            oPath.AddPolygon(Points);
            this.Region = new Region(oPath);
        }

        //选择窗口右上角的关闭按钮
        public virtual void InitCloseButton()
        {

            PictureBox ltclose = new PictureBox();
            ltclose.Size = NetworkCheck.Properties.Resources.shut1.Size;
            ltclose.BackColor = System.Drawing.Color.Transparent;
            ltclose.Size = NetworkCheck.Properties.Resources.shut1.Size;
            // This uses the outer Size.Width, which equals the client width only once the border
            // is gone.
            ltclose.Left = Size.Width - NetworkCheck.Properties.Resources.shut1.Size.Width;
            ltclose.Top = -2;
            ltclose.AutoSize = true;
            ltclose.Image = NetworkCheck.Properties.Resources.shut1;
            ltclose.Name = "PictureBox" + Convert.ToString(1);
            ltclose.Click += (obj, arg) =>
            {

                // When there is a subscriber the form is not closed here, so the handler must
                // close or hide it itself.
                if (OnCloseFormHandler != null)
                    OnCloseFormHandler();
                else
                    Close();
            };
            ltclose.MouseEnter += (sender, e) =>
            {
                ((PictureBox)sender).Image = NetworkCheck.Properties.Resources.shut2;
            };
            ltclose.MouseLeave += (sender, e) =>
            {
                ((PictureBox)sender).Image = NetworkCheck.Properties.Resources.shut1;
            };
            this.Controls.Add(ltclose);
        }

        //设置FORM整体
        public virtual void InitFormUI()
        {
            //添加窗体自定义 窗口样式等信息
            FormBorderStyle = FormBorderStyle.None;
            //设置窗口位置 出现正中心                   
            StartPosition = FormStartPosition.CenterParent;
            //开启重画缓冲
            this.DoubleBuffered = true;
            //设置背景图片以平铺
            this.BackgroundImageLayout = ImageLayout.Tile;
            // Refresh repaints at once so the new style and tiled background show immediately.
            this.Refresh();
        }
        public virtual void InitBackGroundImage(string imgPath)
        {
            // FromFile throws if the path is missing or the file is not an image.
            this.BackgroundImage = System.Drawing.Image.FromFile(imgPath);
        }
        #endregion 界面初始化事件

    }
}
