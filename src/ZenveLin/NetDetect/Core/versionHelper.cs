using System;
using System.Reflection;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 版本帮助类
    /// </summary>
    public class versionHelper
    {
        const int m_timeout = 10000;

        /// <summary>
        /// 本程序的文件版本，如 1.0.0.0
        /// </summary>
        public static string GetAssemblyFileVersion()
        {
            AssemblyFileVersionAttribute attribute = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(
                typeof(versionHelper).Assembly, typeof(AssemblyFileVersionAttribute));
            // Falls back to the assembly version when the file-version attribute is absent.
            return attribute == null ? typeof(versionHelper).Assembly.GetName().Version.ToString() : attribute.Version;
        }

        /// <summary>
        /// 逐段比较版本号，数字段按数值比较（1.0 与 1.0.0 相同），缺少的段视为0
        /// </summary>
        public static bool IsSameVersion(string localVersion, string netVersion, string split)
        {
            // Empty segments from doubled separators are dropped, so 1..2 equals 1.2.
            string[] local = (localVersion ?? "").Trim().Split(split.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string[] net = (netVersion ?? "").Trim().Split(split.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Runs to the longer length: 1.0 vs 1.0.0 pads the third as 0 and matches; 1.02 vs 1.2
            // also match.
            for (int i = 0; i < local.Length || i < net.Length; i++)
            {
                string l = i < local.Length ? local[i].Trim() : "0";
                string n = i < net.Length ? net[i].Trim() : "0";
                int li, ni;
                // Non-numeric segments compare exactly and case-sensitively, so 1.0a and 1.0A
                // differ.
                if (int.TryParse(l, out li) && int.TryParse(n, out ni))
                {
                    if (li != ni)
                        return false;
                }
                else if (l != n)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 向更新服务器查询最新版本并与本程序比较
        /// 帮助台（Setting.GetUpdateServer_Url）给出更新服务器地址，其下 version.txt 为最新版本号
        /// </summary>
        /// <param name="isError">查询失败为true</param>
        /// <param name="version">服务器上的最新版本</param>
        /// <returns>与本程序版本相同</returns>
        public static bool IsSameVersion(ref bool isError, ref string version)
        {
            // Stays true on every early return; set false only once both requests succeed.
            isError = true;
            string updateUrl = "";
            if (!StringHelper.GetServerResponse(Setting.GetUpdateServer_Url, ref updateUrl, m_timeout) || StringHelper.IsNullOrWhiteSpace(updateUrl))
                return false;

            string netVersion = "";
            // Ensures exactly one slash before the version file name.
            if (!updateUrl.EndsWith("/"))
                updateUrl += "/";
            if (!StringHelper.GetServerResponse(updateUrl + Setting.strVersionFile, ref netVersion, m_timeout) || StringHelper.IsNullOrWhiteSpace(netVersion))
                return false;

            isError = false;
            version = netVersion;
            // Compared on ".", so the server text must use the same dotted form.
            return IsSameVersion(GetAssemblyFileVersion(), netVersion, ".");
        }

        /// <summary>
        /// 帮助台服务器能否访问（Setting.Check_ConnectUrl）
        /// </summary>
        public static bool IsInternetConnection()
        {
            string result = "";
            return StringHelper.HttpSendCoreOperation(Setting.Check_ConnectUrl, ref result, "", m_timeout);
        }
    }
}
