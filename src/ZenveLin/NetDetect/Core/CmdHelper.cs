using System;
using System.Diagnostics;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 执行系统命令(arp,ping,netsh,ipconfig,taskkill...)
    /// </summary>
    public class CmdHelper
    {
        /// <summary>
        /// 从 arp -a 的输出中取网关的 MAC 地址,没有时为空
        /// </summary>
        public static string ArpCommand(string ip, string cmd)
        {
            foreach (string line in Excute(cmd).Split('\n'))
            {
                // "  192.168.1.1           00-11-22-33-44-55     动态"
                string[] items = line.Split(new char[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length >= 2 && items[0] == ip)
                {
                    return items[1];
                }
            }
            return "";
        }

        /// <summary>
        /// 退出时结束升级程序
        /// </summary>
        public static void KillToolProcess()
        {
            // /F forces the process to end.
            Excute(string.Format("taskkill /F /IM {0}.exe", Setting.m_AutoUpdateProcessName));
        }

        internal static string Excute(string cmd)
        {
            int exitCode;
            return Excute(cmd, out exitCode);
        }

        /// <summary>
        /// 第一个词是程序名,其余为参数;程序不能启动时 exitCode 为 -1,返回空
        /// </summary>
        internal static string Excute(string cmd, out int exitCode)
        {
            exitCode = -1;
            // Split only at the first space, so the program name cannot contain spaces, and quotes
            // are not removed.
            string[] parts = cmd.Trim().Split(new char[] { ' ' }, 2);
            try
            {
                ProcessStartInfo info = new ProcessStartInfo(parts[0], parts.Length > 1 ? parts[1] : "");
                info.UseShellExecute = false;
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                using (Process process = Process.Start(info))
                {
                    // Output is read to the end before waiting; otherwise a full output pipe could
                    // block the child and both would hang.
                    string result = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    exitCode = process.ExitCode;
                    return result;
                }
            }
            catch (Exception)
            {
                // A failure to start gives an empty result and leaves exitCode at -1.
                return "";
            }
        }
    }
}
