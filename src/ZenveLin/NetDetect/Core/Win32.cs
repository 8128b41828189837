using System;
using System.Runtime.InteropServices;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// user32 的窗体拖动接口：ReleaseCapture 后发送 WM_SYSCOMMAND (SC_MOVE + HTCAPTION)，无边框窗体即可拖动。
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// Call ReleaseCapture before SendMessage so the window, not the clicked control, takes the
        /// mouse for the move.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
    }
}
