using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZenveLin.NetDetect.Core;

namespace NetworkCheck
{
    /// <summary>
    /// 主窗体四周的阴影层，随主窗体移动和显示隐藏
    /// </summary>
    public class BaseUIEffect : Form
    {
        private const int m_shadowWidth = 6;
        private readonly Form m_owner;

        public BaseUIEffect(Form owner)
        {
            m_owner = owner;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            //四周半透明，中间透明（不遮挡主窗体）
            Bitmap shadow = new Bitmap(owner.Width + m_shadowWidth * 2, owner.Height + m_shadowWidth * 2);
            using (Graphics g = Graphics.FromImage(shadow))
            {
                g.Clear(Color.FromArgb(60, 0, 0, 0));
                // SourceCopy replaces pixels instead of blending, so the transparent fill clears
                // the centre; blending a transparent brush would change nothing.
                g.CompositingMode = CompositingMode.SourceCopy;
                g.FillRectangle(Brushes.Transparent, m_shadowWidth, m_shadowWidth, owner.Width, owner.Height);
            }
            FormStyleHelper.CreateTransparent(this, shadow);
            owner.LocationChanged += (sender, e) => { FollowOwner(); };
            owner.VisibleChanged += (sender, e) => { Visible = owner.Visible; };
            FollowOwner();
        }

        private void FollowOwner()
        {
            // The shadow sits m_shadowWidth pixels up and to the left, so it surrounds the owner
            // evenly.
            Location = new Point(m_owner.Left - m_shadowWidth, m_owner.Top - m_shadowWidth);
        }
    }
}
