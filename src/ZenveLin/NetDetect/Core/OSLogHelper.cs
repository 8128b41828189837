using System;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 操作日志所附的系统信息
    /// </summary>
    public class OSLogHelper
    {
        /// <summary>
        /// 如 (Microsoft Windows NT 10.0.19045.0)；不含"_"，操作日志以"_"分隔字段
        /// </summary>
        public static string GetOSInfo()
        {
            return string.Format("({0})", Environment.OSVersion.VersionString.Replace("_", " "));
        }
    }
}
