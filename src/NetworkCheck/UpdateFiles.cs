using System.Diagnostics;
using System.IO;
using ZenveLin.NetDetect.Core;

namespace NetworkCheck
{
    /// <summary>
    /// 版本更新：每天一次（用户确认升级时每次），启动程序目录下的更新程序
    /// </summary>
    public static class UpdateFiles
    {
        /// <summary>
        /// The daily check: it is skipped unless auto update is turned on.
        /// </summary>
        public static void NetWorkCheckUpdate()
        {
            NetWorkCheckUpdate(true);
        }

        public static void NetWorkCheckUpdate(bool isDaily)
        {
            // Passing false, when the user has confirmed, bypasses the auto update setting.
            if (isDaily && !FileHelper.IsAutoUpdate())
                return;
            string updateExe = FileHelper.GetPath(Setting.m_NetWorkCheckUpdateExeFile, false);
            // A missing updater is only logged, so startup goes on without it.
            if (!File.Exists(updateExe))
            {
                DebugHelper.WriteNetLog("update exe not found " + updateExe);
                return;
            }
            DebugHelper.WriteNetLog("start update " + updateExe);
            Process.Start(updateExe);
        }
    }
}
