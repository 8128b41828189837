/*
 * Binds Windows network-status functions from wininet.dll and sensapi.dll through P/Invoke. It
 * exposes a single check, IsNetworkAvailable, built on InternetGetConnectedState, of which only
 * the boolean result is used.
 */
using System.Runtime.InteropServices;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 操作系统DLL,主要用于检测网络是否正常
    /// </summary>
    public class DLLHelper
    {
        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetGetConnectedState(out int lpdwFlags, int dwReserved);

        [DllImport("wininet.dll")]
        private static extern bool InternetCheckConnection(string lpszUrl, int dwFlags, int dwReserved);

        [DllImport("sensapi.dll")]
        private static extern bool IsNetworkAlive(out int connectionDescription);

        /// <summary>
        /// 判断本机网线是否接上
        /// </summary>
        /// <returns></returns>
        public static bool IsNetworkAvailable()
        {
            int flags;
            // InternetGetConnectedState requires the reserved argument to be zero; the
            // connection-type flags it writes are discarded.
            return InternetGetConnectedState(out flags, 0);
        }
    }
}
