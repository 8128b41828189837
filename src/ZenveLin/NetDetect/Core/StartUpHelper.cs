using System;
using System.Diagnostics;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 程序的启动方式
    /// </summary>
    public class StartUpHelper
    {
        /// <summary>
        /// 开机启动（注册表Run项和启动快捷方式）所带的参数
        /// </summary>
        const string m_startUpParam = "startup";

        /// <summary>
        /// Evaluated once when the class is first used, so later updater starts or exits do not
        /// change it.
        /// </summary>
        static readonly bool m_isAutoUpdate = IsUpdaterRunning();

        /// <summary>
        /// 开机自启动：命令行带 startup 参数
        /// </summary>
        public static bool IsStartUP
        {
            get
            {
                string[] args = Environment.GetCommandLineArgs();
                // Starts at 1 because index 0 is the program path.
                for (int i = 1; i < args.Length; i++)
                {
                    // Trimmed and case-insensitive, so " STARTUP" also matches.
                    if (string.Equals(args[i].Trim(), m_startUpParam, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 由自动更新程序启动：首次读取时更新程序（AutoUpdate）仍在运行
        /// </summary>
        public static bool IsAutoUpdate
        {
            get { return m_isAutoUpdate; }
        }

        static bool IsUpdaterRunning()
        {
            try
            {
                return Process.GetProcessesByName(Setting.m_AutoUpdateProcessName).Length > 0;
            }
            catch (Exception)
            {
                // If process enumeration fails, the start is treated as not from the updater.
                return false;
            }
        }
    }
}
