/*
 * Manages an executable kept in two subfolders of the application folder. The UnCustom folder
 * holds a fallback copy and the Custom folder holds the working copy, named from the m_fileName
 * prefix and optionally renamed with "_" plus a school name. GetPath resolves relative names
 * against the base directory, and every path helper builds on it. ChangeCustomFileName renames the
 * unsuffixed Custom copy, ClearCustomFolderFile empties Custom and recopies the fallback, and
 * IsCustom reports whether Custom holds any file whose name contains the prefix. A short text can
 * also be attached to a file, either as its Comments summary property through FileProperyHelper or
 * written raw over its leading bytes.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ZenveLin.NetDetect.Core
{
    public class CustomHelper
    {
        /// <summary>
        /// 非定制目录
        /// </summary>
        const string m_unCustomFoler = "UnCustom";
        /// <summary>
        /// 定制目录
        /// </summary>
        const string m_customFolder = "Custom";
        /// <summary>
        /// 文件名称
        /// </summary>
        const string m_fileName = "小锐医生";
        /// <summary>
        /// 文件分隔符
        /// </summary>
        const string m_fileSplit = "_";

        /// <summary>
        /// 当前执行目录
        /// </summary>
        static string AppPath
        {
            // BaseDirectory is the folder the application loaded from; it may or may not end in a
            // backslash, which GetPath checks before joining.
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }
        /// <summary>
        /// 获得定制文件名
        /// </summary>
        /// <param name="schoolName"></param>
        /// <returns></returns>
        public static string GetCustomName(string schoolName)
        {
            // Example: schoolName "A" yields the prefix followed by "_A". string.Format renders a
            // null schoolName as empty, giving the prefix plus "_".
            return string.Format("{0}{1}{2}", m_fileName, m_fileSplit, schoolName);
        }
        /// <summary>
        /// 转换成完整路径
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="isFullPath"></param>
        /// <returns></returns>
        public static string GetPath(string fileName, bool isFullPath = false)
        {
            // A colon after the first character, as in "C:\x", marks the name as absolute and
            // returns it unchanged; IndexOf must be above 0, so a colon at index 0 does not count.
            // A null fileName throws here.
            if (isFullPath || (fileName.IndexOf(":") > 0))
            {
                return fileName;
            }
            // Only a name that starts with a backslash is trimmed, and all of its leading
            // backslashes are removed so the result stays under AppPath.
            if (fileName.IndexOf(@"\") == 0)
            {
                fileName = fileName.TrimStart('\\');
            }
            if (AppPath.EndsWith(@"\"))
            {
                return string.Format("{0}{1}", AppPath, fileName);
            }
            // In this verbatim format string "\\" is two characters, so two backslashes are placed
            // between the base directory and the name.
            return string.Format(@"{0}\\{1}", AppPath, fileName);
        }
        /// <summary>
        /// 文件个数一定大于0，并且有一个文件包含[小锐医生]关键字
        /// </summary>
        /// <returns></returns>
        public static bool IsCustom()
        {
            // The folder must exist, and a file name must contain the prefix; an empty or missing
            // folder gives false.
            string folder = GetPath(m_customFolder);
            if (!IsCustomFolder(folder))
            {
                return false;
            }
            DirectoryInfo dir = new DirectoryInfo(folder);
            foreach (FileInfo fileInfo in dir.GetFiles())
            {
                // The match is a culture-sensitive, case-sensitive substring test anywhere in the
                // name. Both the unsuffixed file and a renamed one such as prefix_A.exe qualify,
                // whatever their extension.
                if (fileInfo.Name.IndexOf(m_fileName) >= 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 修改定制文件名称
        /// </summary>
        /// <param name="schoolName"></param>
        /// <returns></returns>
        public static bool ChangeCustomFileName(string schoolName)
        {
            try
            {
                // Example: schoolName "A" moves Custom\prefix.exe to Custom\prefix_A.exe. The
                // source is always the unsuffixed name, so a second rename fails unless that file
                // was restored, for example by ClearCustomFolderFile. A missing source or an
                // existing target makes File.Move throw, which is caught here and reported as
                // false.
                string newName = GetCustomName(schoolName);
                string newFileName = GetCustomFileName(newName);
                File.Move(GetCustomFileName(""), newFileName);
                System.Threading.Thread.Sleep(100);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Custom目录没有文件的话，复制UnCustom里的exe文件过去
        /// </summary>
        public static void CopyFileToCustomFolder()
        {
            // File.Copy is called without overwrite, so it throws if the unsuffixed file already
            // exists or the Custom folder is missing. Unlike ChangeCustomFileName, the exception
            // reaches the caller.
            string sourceFile = GetUnCustomFileName();
            string destFile = GetCustomFileName();
            File.Copy(sourceFile, destFile);
            System.Threading.Thread.Sleep(100);
        }
        /// <summary>
        /// 清除定制文件夹里的文件
        /// </summary>
        public static void ClearCustomFolderFile()
        {
            // A missing Custom folder means nothing is deleted or copied. Otherwise every file,
            // but no subfolder, is deleted before the copy, so the folder's only file afterwards
            // is the unsuffixed executable.
            string folder = GetCustomFolder();
            if (!Directory.Exists(folder))
            {
                return;
            }
            DirectoryInfo dir = new DirectoryInfo(folder);
            foreach (FileInfo file in dir.GetFiles())
            {
                file.Delete();
            }
            CopyFileToCustomFolder();
        }
        /// <summary>
        /// 定制文件
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        public static bool IsCustomFolder(string folder)
        {
            // Directory.Exists returns false rather than throwing for a missing path or one that
            // names a file.
            string filePath = GetPath(folder);
            return Directory.Exists(filePath);
        }
        /// <summary>
        /// 定制目录
        /// </summary>
        /// <returns></returns>
        public static string GetCustomFolder()
        {
            return GetPath(m_customFolder);
        }
        /// <summary>
        /// 非定制文件名，如果没定制文件，但又定制过的话，将这个文件复制到定制文件夹目录下
        /// </summary>
        /// <returns></returns>
        public static string GetUnCustomFileName()
        {
            // This builds the relative "UnCustom\prefix.exe", which GetPath then resolves under
            // the base directory.
            return GetPath(string.Format(@"{0}\{1}.exe", m_unCustomFoler, m_fileName));
        }
        /// <summary>
        /// 定制文件名
        /// </summary>
        /// <param name="newName"></param>
        /// <returns></returns>
        public static string GetCustomFileName(string newName = "")
        {
            // The default empty newName selects the unsuffixed prefix. A non-empty newName,
            // usually from GetCustomName, replaces the whole base name, and ".exe" is always
            // appended.
            return GetPath(string.Format(@"{0}\{1}.exe", m_customFolder, newName == "" ? m_fileName : newName));
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public static bool SetFileProperty(string filename, string content)
        {
            try
            {
                // Any failure is shown in a message box and reported as false instead of being
                // thrown.
                FileProperyHelper.SetProperty(GetPath(filename), content, SummaryPropId.Comments);
                return true;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                return false;
            }
        }
        /// <summary>
        /// 获取文件属性
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string GetFileProperty(string filename)
        {
            try
            {
                // Every failure returns an empty string, so an empty result can mean either no
                // comment or an error.
                return FileProperyHelper.GetProperty(GetPath(filename), SummaryPropId.Comments);
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 设置文件属性，以二进制方法
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public static bool SetFileBinaryProperty(string filename, string content)
        {
            try
            {
                // The bytes are written in place from offset 0 and are ASCII, so non-ASCII
                // characters become '?'. "MZ" keeps the file's first two bytes, and the trailing
                // zero marks where the reader stops. Bytes after the written length are left as
                // they were. At most 60 bytes fit: offset 60 holds where the PE header starts.
                string contnet = string.Format("MZ{0}\0", content);//指定开头，以及注释，方便BinaryReader读取
                byte[] myByte = System.Text.Encoding.ASCII.GetBytes(contnet);
                // Example: content "abc" becomes "MZabc\0", which is 6 bytes. 60 bytes minus "MZ"
                // and the terminator leaves room for 57 content characters.
                if (myByte.Length > 60)
                    throw new ArgumentException("属性内容不能超过57个字符");
                // filename is not passed through GetPath, so a relative name resolves against the
                // process's current directory. FileMode.Open requires the file to exist already.
                using (FileStream fs = new FileStream(filename, FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
                {
                    using (BinaryWriter w = new BinaryWriter(fs))
                    {
                        // 将byte[]数组写入文件中
                        w.Write(myByte, 0, myByte.Length);
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                return false;
            }
        }
        /// <summary>
        /// 获取文件属性，以二进制方法
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string GetFileBinaryProperty(string filename)
        {
            byte[] bytesPro = new byte[500];
            // Up to 500 bytes are read. When the file is shorter, the unread tail stays zero and
            // also ends the scan below.
            using (FileStream fs = new FileStream(filename, FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
            {
                using (BinaryReader reader = new BinaryReader(fs))
                {
                    reader.Read(bytesPro, 0, bytesPro.Length);
                }
            }
            List<byte> list = new List<byte>();
            //从2开始，跳过MZ
            for (int i = 2; i < bytesPro.Length; i++)
            {
                // Example: a file starting "MZabc\0" yields "abc". With no zero in bytes 2 to 499,
                // all 498 bytes are returned, and bytes above 127 decode as '?'.
                if (bytesPro[i] == 0)
                {
                    break;
                }
                list.Add(bytesPro[i]);
            }
            return Encoding.ASCII.GetString(list.ToArray());
        }

        public static string GetRealSetupPath(string path)
        {
            if (path == null || path == "" || path.Length <= 0)
            {
                return "";
            }
            DirectoryInfo dir = new DirectoryInfo(path);
            if (!dir.Exists)
            {
                return "";
            }
            dir.GetFiles();
            return "";
        }
    }
}
