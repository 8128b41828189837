/*
 * Turns a ComboBox into a fixed-height, owner-drawn drop-down list whose items are drawn as plain
 * text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 选择框辅助类
    /// </summary>
    public class ComboboxHelper
    {
        public static void InitComboboxBind(ComboBox list, int itemHeight)
        {
            list.DropDownStyle = ComboBoxStyle.DropDownList;
            list.ItemHeight = itemHeight;//设置项的高度
            list.DrawMode = DrawMode.OwnerDrawFixed;
            list.DrawItem += delegate(object sender, DrawItemEventArgs e)
            {
                // An index of -1 arrives when there is no item to draw, so nothing is painted.
                if (e.Index < 0)
                    return;
                e.DrawBackground();
                e.DrawFocusRectangle();

                using (SolidBrush brush = new SolidBrush(e.ForeColor))
                {
                    // Text is drawn 3 pixels below the item's top edge, using the item's ToString
                    // and the state-dependent foreground colour.
                    e.Graphics.DrawString(list.Items[e.Index].ToString(),
                    e.Font,
                    brush,
                    e.Bounds.X,
                    e.Bounds.Y + 3);
                }
                return;
            };
        }
    }
}
