using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 程序的小数据文件，保存在程序目录下（FileHelper.GetPath）
    /// 文件不存在时读到的是空内容
    /// </summary>
    public class StorageHelper
    {
        /// <summary>
        /// One lock for every file, so reads and writes through this class never overlap.
        /// </summary>
        static object m_storageObj = new object();

        /// <summary>
        /// 读取第一行，没有时返回""
        /// </summary>
        public static string ReadFirstLine(string fileName)
        {
            string[] lines = ReadAllLines(fileName);
            // An empty file gives "".
            return lines.Length > 0 ? lines[0] : "";
        }

        public static List<string> ReadLines(string fileName)
        {
            // A fresh list, so callers can change it freely.
            return new List<string>(ReadAllLines(fileName));
        }

        /// <summary>
        /// 读取全部内容，没有时返回""
        /// </summary>
        public static string ReadFiles(string fileName)
        {
            lock (m_storageObj)
            {
                try
                {
                    // Any read failure returns "" instead of throwing.
                    return FileHelper.ReadFileString(FileHelper.GetPath(fileName));
                }
                catch
                {
                    return "";
                }
            }
        }

        public static void WriteLine(string fileName, bool isAppend, string line)
        {
            lock (m_storageObj)
            {
                FileHelper.WriteLineFile(FileHelper.GetPath(fileName), isAppend, line);
            }
        }

        public static void WriteLine(string fileName, bool isAppend, List<string> lines)
        {
            lock (m_storageObj)
            {
                try
                {
                    // Write errors are swallowed here; the single-line overload lets them
                    // propagate.
                    FileHelper.WriteLineFile(FileHelper.GetPath(fileName), isAppend, lines);
                }
                catch
                {
                }
            }
        }

        static string[] ReadAllLines(string fileName)
        {
            lock (m_storageObj)
            {
                return FileHelper.ReadFile(FileHelper.GetPath(fileName));
            }
        }
    }
}
