/*
 * Locates the folder holding SupplicantResult.ini, watches that file for changes and hands its
 * contents to SUHelper. The folder is the executable's parent when that path ends in the
 * m_SuFolder name; otherwise it is the Path registry value, cached in m_SuPath after the first
 * non-blank read. StartWatch stores one static handler, and every change event calls it with an
 * empty string. The Read methods build the same file path and swallow all exceptions, so a failure
 * leaves SUHelper unread instead of propagating.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace ZenveLin.NetDetect.Core
{
    public class FileWatchLogicHelper
    {
        private const string m_SuFolder = "Zenvelin Supplicant";
        private static string m_SuPath = "";

        /// <summary>
        /// Shared by all callers; each StartWatch call replaces the previous handler.
        /// </summary>
        private static IFileWatchLogicHandler m_handler;

        #region 获取路径

        private static RegistryKey GetSURegKey()
        {
            var local_mechine = Registry.LocalMachine;
            var key_soft_ware = local_mechine.OpenSubKey("SOFTWARE");
            if (key_soft_ware == null) return null;
            var key_zenvelin = key_soft_ware.OpenSubKey("锐捷网络");
            key_soft_ware.Close();
            if (key_zenvelin == null) return null;
            // Disposing the parent key does not close the returned subkey; the caller must close
            // it, as GetSURegPath does.
            using (key_zenvelin) return key_zenvelin.OpenSubKey(m_SuFolder);
        }

        /// <summary>
        /// 获取注册表配置路径
        /// </summary>
        /// <param name="defaultPath"></param>
        /// <returns></returns>
        private static string GetSURegPath(string defaultPath = "")
        {
            try
            {
                //预防注册表经常出现问题
                if (!StringHelper.IsNullOrWhiteSpace(m_SuPath))
                {
                    return m_SuPath;
                }
                var reg_su = GetSURegKey();
                if (reg_su == null) return defaultPath;
                var reg_su_path = reg_su.GetValue("Path");
                reg_su.Close();
                // When the registry value is missing, a non-blank defaultPath is cached in its
                // place and returned on later calls as well.
                m_SuPath = reg_su_path == null ? defaultPath : reg_su_path.ToString();
                return m_SuPath;
            }
            catch (Exception)
            {
            }
            return defaultPath;
        }

        /// <summary>
        /// 获取安装路径（监听的文件夹）
        /// </summary>
        /// <returns></returns>
        public static string GetFileWatchPath()
        {
            //优先获取安装文件
            var file_path = FileHelper.GetCurrentParentPath();
            // Normalize to a trailing separator so the suffix test and the later file-name
            // concatenation both work.
            file_path = GetRealPath(file_path);
            // Example: "D:\Tools\Zenvelin Supplicant\" matches and is used directly, so the
            // registry is skipped.
            if (file_path.EndsWith(string.Format("{0}\\", m_SuFolder)))
            {
                return file_path;
            }
            //未找到则获取注册表
            return GetRealPath(GetSURegPath(file_path));
        }

        private static string GetRealPath(string path)
        {
            // Example: "C:\A" becomes "C:\A\", while "C:\A\" is unchanged; on Mono "/a/b\" becomes "/a/b/".
            return string.Format("{0}{1}", path.TrimEnd('\\', Path.DirectorySeparatorChar), Path.DirectorySeparatorChar);
        }

        #endregion

        /// <summary>
        /// 开启监听
        /// </summary>
        /// <param name="callbackHandler"></param>
        public static void StartWatch(IFileWatchLogicHandler callbackHandler)
        {
            // Set before the watcher starts, so the first change event already finds the handler.
            m_handler = callbackHandler;
            var watch_helper = new FileWatchHelper(GetFileWatchPath(), "SupplicantResult.ini",
                WatchCallBackHandler);
            watch_helper.StartWatch();
        }

        private static void WatchCallBackHandler(object sender, FileSystemEventArgs e)
        {
            // The event details are dropped; the handler only learns that the file changed and has
            // to re-read it, for example via ReadWatchFiles.
            if (m_handler != null) m_handler("");
        }

        /// <summary>
        /// 读取配置文件
        /// </summary>
        /// <returns></returns>
        public static string ReadWatchFiles()
        {
            try
            {
                // Skipped entirely when Setting.IsSUVersion is false.
                if (!Setting.IsSUVersion) return "";
                var file_path = string.Format("{0}{1}", GetFileWatchPath(), "SupplicantResult.ini");
                bool isFullPath = false;
                // isFullPath is needed for the ref signature and is not used afterwards.
                if (!FileHelper.IsExist(file_path, ref isFullPath)) return "";
                // The overload returns an empty string on every path, so callers get results only
                // through SUHelper.
                return ReadWatchFiles(file_path);
            }
            catch (Exception)
            {
            }
            return "";
        }

        public static string ReadWatchFilesCollege()
        {
            string file_path = "";
            try
            {
                file_path = string.Format("{0}{1}", GetFileWatchPath(), "SupplicantResult.ini");
                SUHelper.ReadCollege(file_path);
            }
            catch (Exception)
            {
            }
            // Returned even when ReadCollege threw; it is empty only if building the path failed.
            // ReadWatchFilesBaseInfo reuses it.
            return file_path;
        }

        private static void ReadWatchFilesUser(string filePath)
        {
            try
            {
                SUHelper.ReadUser(filePath);
            }
            catch (Exception)
            {
            }
        }

        public static void ReadWatchFilesUser()
        {
            try
            {
                var file_path = string.Format("{0}{1}", GetFileWatchPath(), "SupplicantResult.ini");
                SUHelper.ReadUser(file_path);
            }
            catch (Exception)
            {
            }
        }

        public static void ReadWatchFilesBaseInfo()
        {
            // College data is read first, then user data from the same path, so the path is looked
            // up only once.
            var file_path = ReadWatchFilesCollege();
            ReadWatchFilesUser(file_path);
        }

        /// <summary>
        /// 读取配置文件
        /// </summary>
        /// <returns></returns>
        public static string ReadWatchFiles(string path)
        {
            try
            {
                SUHelper.ReadFile(path);
            }
            catch (Exception)
            {
            }
            return "";
        }
    }
}
