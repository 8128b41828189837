/*
 * Builds a closed GraphicsPath over rect whose corners are rounded according to style. The caller
 * owns and disposes the returned path. radius is the side of each arc's bounding square, so the
 * visible curve radius is radius / 2. With correction, the right and bottom edges move in by one
 * pixel so a pen outline stays inside rect.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZenveLin.NetDetect.Core
{
    public static class GraphicsPathHelper
    {
        public static GraphicsPath CreatePath(Rectangle rect, int radius, RoundStyle style, bool correction)
        {
            var path = new GraphicsPath();
            // Example: rect (0,0,100,40), radius 10, correction true puts the top-right arc box at
            // x 89 and the bottom-right box at (89,29).
            var rectBorder = correction ? 1 : 0;
            // GraphicsPath joins consecutive segments with straight lines, so only rounded corners
            // need arcs and square corners come from those joins. An unmatched style adds nothing.
            switch (style)
            {
                case RoundStyle.None:
                    path.AddRectangle(rect);
                    break;
                case RoundStyle.All:
                    // Arcs go clockwise: 180→270 top-left, 270→0 top-right, 0→90 bottom-right,
                    // 90→180 bottom-left.
                    path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    path.AddArc(rect.Right - radius - rectBorder, rect.Y, radius, radius, 270, 90);
                    path.AddArc(rect.Right - radius - rectBorder, rect.Bottom - radius - rectBorder, radius, radius, 0, 90);
                    path.AddArc(rect.X, rect.Bottom - radius - rectBorder, radius, radius, 90, 90);
                    break;
                case RoundStyle.Left:
                    path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    // The right edge is drawn downward, so the join to the next arc forms the
                    // bottom edge.
                    path.AddLine(rect.Right - rectBorder, rect.Y, rect.Right - rectBorder, rect.Bottom - rectBorder);
                    path.AddArc(rect.X, rect.Bottom - radius - rectBorder, radius, radius, 90, 90);
                    break;
                case RoundStyle.Right:
                    path.AddArc(rect.Right - radius - rectBorder, rect.Y, radius, radius, 270, 90);
                    path.AddArc(rect.Right - radius - rectBorder, rect.Bottom - radius - rectBorder, radius, radius, 0, 90);
                    path.AddLine(rect.X, rect.Bottom - rectBorder, rect.X, rect.Y);
                    break;
                case RoundStyle.Top:
                    path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    path.AddArc(rect.Right - radius - rectBorder, rect.Y, radius, radius, 270, 90);
                    path.AddLine(rect.Right - rectBorder, rect.Bottom - rectBorder, rect.X, rect.Bottom - rectBorder);
                    break;
                case RoundStyle.Bottom:
                    path.AddArc(rect.Right - radius - rectBorder, rect.Bottom - radius - rectBorder, radius, radius, 0, 90);
                    path.AddArc(rect.X, rect.Bottom - radius - rectBorder, radius, radius, 90, 90);
                    path.AddLine(rect.X, rect.Y, rect.Right - rectBorder, rect.Y);
                    break;
                case RoundStyle.BottomLeft:
                    path.AddArc(rect.X, rect.Bottom - radius - rectBorder, radius, radius, 90, 90);
                    path.AddLine(rect.X, rect.Y, rect.Right - rectBorder, rect.Y);
                    path.AddLine(rect.Right - rectBorder, rect.Y, rect.Right - rectBorder, rect.Bottom - rectBorder);
                    break;
                case RoundStyle.BottomRight:
                    path.AddArc(rect.Right - radius - rectBorder, rect.Bottom - radius - rectBorder, radius, radius, 0, 90);
                    path.AddLine(rect.X, rect.Bottom - rectBorder, rect.X, rect.Y);
                    path.AddLine(rect.X, rect.Y, rect.Right - rectBorder, rect.Y);
                    break;
            }
            // Joins the last point to the first, which supplies the one remaining edge.
            path.CloseFigure();
            return path;
        }
    }
}
