using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Web;
using ZenveLin.NetDetect.WinControl;
using System.Runtime.InteropServices;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// AppPath              //应用程序路径
    /// GetPath(检测)
    /// GetFileInfo          //获取输出文件夹内所有的文件，组合成list
    /// GetTempFileName      //在temp目录下，查找文件，组合其上一级目录，查找的文件
    /// GetDirectoryName     //获取所给path的父级文件夹目录
    /// DeleteFolderFile     //删除文件夹内所有文件
    /// FileAES              //加密string,作为文件名
    /// GetImgSelectString(select文件后缀，选择所有指定后缀图片)
    /// GetNewNameByAddEndString
    /// Exist
    /// GetFileInfo
    /// GetCurrentParentPath
    /// ReadFileString
    /// GetFileInfo
    /// GetFileName
    /// GetCurrentEXE       //当前exe名称
    /// IsCanVisitFile      //当前文件状态是否可以访问
    /// IsLastLineNum       //判断最后一行是否是行数，存在，说明该文件已经被操作过（上传）
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// Flags for _lopen below: OF_READWRITE asks for read and write access and
        /// OF_SHARE_DENY_NONE places no sharing limit on other processes. Combined they are 0x42.
        /// </summary>
        public const int OF_READWRITE = 2;
        public const int OF_SHARE_DENY_NONE = 0x40;
        /// <summary>
        /// _lopen returns -1 as its handle when the open fails, and IsCanVisitFile compares against
        /// this value.
        /// </summary>
        public static readonly IntPtr HFILE_ERROR = new IntPtr(-1);
        [DllImport("kernel32.dll")]
        public static extern IntPtr _lopen(string lpPathName, int iReadWrite);
        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(IntPtr hObject);

        public static string AppPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// Names of files that finished in the current multi-file operation, with no duplicates.
        /// IsComplete compares their count against TotalCount.
        /// </summary>
        private static List<string> m_lstOperationFils = new List<string>();

        /// <summary>
        /// In-memory date of the last auto-update answer. Once it is today, IsAutoUpdate no longer
        /// reads the file.
        /// </summary>
        private static DateTime m_UpdateDatetime = DateTimeHelper.DefaultTime;

        /// <summary>
        /// 增加多文件操作时成功的文件
        /// </summary>
        /// <param name="file"></param>
        private static object m_operationObj = new object();
        /// <summary>
        /// Adds under m_operationObj so concurrent callers cannot add the same name twice. The name
        /// is stored exactly as given, including any path.
        /// </summary>
        public static void AddOperationFiles(string file)
        {
            lock (m_operationObj)
            {
                //存在，直接返回
                if (m_lstOperationFils.Contains(file))
                    return;
                m_lstOperationFils.Add(file);
            }
        }

        /// <summary>
        /// 清空多文件操作时成功的文件
        /// </summary>
        public static void OperationFilesClear()
        {
            m_lstOperationFils.Clear();
        }

        /// <summary>
        /// 返回成功文件list
        /// </summary>
        /// <returns></returns>
        public static List<string> GetOperationFiles()
        {
            return m_lstOperationFils;
        }

        /// <summary>
        /// remvoe某文件操作信息
        /// </summary>
        /// <param name="fileName"></param>
        public static void RemoveOperationFiles(string fileName)
        {
            string removeFileName;
            lock (m_operationObj)
            {
                // The directory is stripped before matching, so only entries stored as bare file
                // names can be removed here.
                removeFileName = FileHelper.GetFileName(fileName);
                //不存在，直接返回
                if (!m_lstOperationFils.Contains(removeFileName))
                    return;
                m_lstOperationFils.Remove(removeFileName);
            }
        }

        /// <summary>
        /// 初始化多文件操作总数
        /// </summary>
        public static void InitOperationFiles(int totalCount)
        {
            // Clearing the list together with setting the total makes IsComplete count from zero
            // toward totalCount.
            m_lstOperationFils.Clear();
            TotalCount = totalCount;
        }

        /// <summary>
        /// 获取当前操作成功的文件个数
        /// </summary>
        /// <returns></returns>
        public static int OperationFilesCount()
        {
            return m_lstOperationFils.Count;
        }

        /// <summary>
        /// 多文件操作总文件数
        /// </summary>
        public static int TotalCount { get; private set; }

        /// <summary>
        /// 判断是否完成
        /// </summary>
        /// <returns></returns>
        public static bool IsComplete()
        {
            // This is true when the finished count equals the total. With a total of 0 and nothing
            // added, it is already true.
            return TotalCount == m_lstOperationFils.Count;
        }

        /// <summary>
        /// 是否是多文件操作
        /// </summary>
        /// <returns></returns>
        public static bool IsMultiOperation()
        {
            // A total of 0 or 1 counts as a single-file operation.
            return TotalCount > 1;
        }

        /// <summary>
        /// 返回fileName的Path，如果fileName本身是全限定名则直接返回，否则组合成全名返回
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetPath(string fileName, bool isFullPath = false)
        {
            // A colon after the first character is taken as a drive-qualified path, e.g.
            // "C:\x.txt", and the name is returned unchanged. isFullPath skips this test.
            if (isFullPath || fileName.IndexOf(":") > 0)
                return fileName;
            else
            {
                // Leading backslashes are removed so the name joins to AppPath, e.g. "\temp\a.txt"
                // becomes AppPath + "temp\a.txt".
                if (fileName.IndexOf(@"\") == 0)
                    fileName = fileName.TrimStart(new char[] { '\\' });

                // This ensures exactly one separator between AppPath and the name, whether or not
                // AppPath already ends in a backslash.
                if (AppPath.EndsWith(@"\"))
                    return AppPath + fileName;
                else
                    return AppPath + @"\" + fileName;
            }
        }


        /// <summary>
        /// 返回文件名，不要扩展名（带路径）
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetFileNameNoExt(string fileName)
        {
            return Path.GetFileNameWithoutExtension(fileName);
        }

        /// <summary>
        /// 取得文件扩展名
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>扩展名，带"."</returns>
        public static string GetExtension(string fileName)
        {
            return Path.GetExtension(fileName);
        }

        //获取文件名,不带路径
        public static string GetFileName(string filename)
        {
            return Path.GetFileName(filename);
        }

        //删除文件
        public static void DeleteFile(string fileName)
        {
            bool isFullPath = false;
            // The existence check reports whether the name matched as given or only relative to
            // AppPath, and the delete uses the same form. A missing file is ignored.
            if (IsExist(fileName, ref isFullPath))
                File.Delete(GetPath(fileName, isFullPath));
        }

        //判断该文件是否存在
        public static bool IsExist(string fileName, ref bool isFullPath)
        {
            // The name is tried as given first, then relative to AppPath. isFullPath reports which
            // one matched and is false when neither does.
            if (!File.Exists(fileName))
            {
                string strFileName = GetPath(fileName);
                isFullPath = false;
                return File.Exists(strFileName);
            }
            isFullPath = true;
            return true;
        }

        public static string FileAES(string str)
        {
            return AES.Encrypt(str, "");
        }

        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool Exist(string fileName)
        {
            return File.Exists(fileName);
        }

        //读取带完整路径的文件内容
        public static string[] ReadFile(string fileName)
        {
            // A missing file and any read error both yield an empty array, so callers cannot tell
            // them apart.
            try
            {
                bool isFullPath = false;
                if (!IsExist(fileName, ref isFullPath))
                    return new string[0];
                else
                {
                    return File.ReadAllLines(GetPath(fileName, isFullPath), EncodingHelper.GetEncoding());
                }
            }
            catch (Exception)
            {
            }
            
            return new string[0];
        }

        public static string GetCurrentEXE()
        {
            return Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
        }

        /// <summary>
        /// 按照字符串格式读取文件，文件已当前路径作为基点
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string ReadFileString(string fileName)
        {
            bool isFullPath=false;
            // A missing file gives "". Read errors are not caught here, unlike in ReadFile.
            if (!IsExist(fileName,ref isFullPath))
                return "";
            return File.ReadAllText(GetPath(fileName, isFullPath), EncodingHelper.GetEncoding());
        }

        /// <summary>
        /// 删除文件夹所有文件
        /// </summary>
        /// <param name="folderName"></param>
        public static void DeleteFolderFile(string folderName)
        {
            // The folder is deleted with all subfolders and then recreated empty. A folder that
            // does not exist is not created.
            string strFolder = FileHelper.GetPath(folderName);
            //目录不存在，直接返回
            if (!Directory.Exists(strFolder))
                return;
            DirectoryInfo dirInfo = new DirectoryInfo(strFolder);
            dirInfo.Delete(true);
            //创建文件夹
            CreateFolder(folderName);
        }

        /// <summary>
        /// 创建文件夹（文件夹可以是单层，也可以是多层）
        /// </summary>
        /// <param name="folder"></param>
        public static void CreateFolder(string folder)
        {
            string strFolder = FileHelper.GetPath(folder);
            if (!Directory.Exists(strFolder))
            {
                Directory.CreateDirectory(strFolder);
            }
        }

        /// <summary>
        /// 取得指定路径的父路径
        /// </summary>
        /// <param name="path">文件路径深度</param>
        /// <returns></returns>
        public static string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// Returns the parent of the program folder with a trailing backslash. At a drive root the
        /// root itself is returned, e.g. "C:\" stays "C:\".
        /// </summary>
        public static string GetCurrentParentPath()
        {
            string _path = FileHelper.AppPath;
            if (_path.EndsWith(":\\"))
                return _path;
            if (_path.EndsWith(":"))
                return string.Format("{0}\\", _path);
            // The trailing separator is trimmed first because GetDirectoryName("D:\app\bin\")
            // returns "D:\app\bin" rather than "D:\app".
            string path = FileHelper.GetDirectoryName(FileHelper.AppPath.TrimEnd(new char[] { '\\', Path.DirectorySeparatorChar }));
            if (!path.EndsWith("\\"))
                return string.Format("{0}\\", path);
            return path;
        }

        public static void FileCopy(string fromFile, string toFile)
        {
            // File.Copy without overwrite throws if the target exists, so the target is deleted
            // first.
            DeleteFile(toFile);
            File.Copy(fromFile, toFile);
        }

        /// <summary>
        /// string为空或者全是空格的时候，返回""
        /// 防止flow布局中出现[对象引用未设置到一个对象的实例。]异常
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ClearString(string str)
        {
            if (!StringHelper.IsNullOrWhiteSpace(str))
                return str;
            else
                return "";
        }

        public static string ClearString(int value)
        {
            return ClearString(value.ToString());
        }

        public static string ClearString(double value)
        {
            return ClearString(value.ToString());
        }

        /// <summary>
        /// null becomes "". Other objects use ToString with no whitespace check, unlike the string
        /// overload.
        /// </summary>
        public static string ClearString(object obj)
        {
            if (obj == null)
                return "";
            else
                return obj.ToString();
        }

        /// <summary>
        /// 获取当前目录下的temp文件夹中的，文件名为fileName的在path中的磁盘路径
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="folerName"></param>
        /// <returns></returns>
        public static string GetTempFileName(string fileName, string folerName = "")
        {
            // The result is under AppPath\temp, e.g. ("a.txt", "x") gives AppPath +
            // "temp\x\a.txt".
            if (folerName == "")
                return GetPath(string.Format("{0}\\{1}", "temp", fileName));
            return GetPath(string.Format("{0}\\{1}\\{2}", "temp", folerName, fileName));
        }

        /// <summary>
        /// 获取folderName下或多或少包含fileNameKeyWord的所有文件名称，不含路径，不含后缀，返回值为list
        /// </summary>
        /// <param name="folderName"></param>
        /// <param name="fileNameKeyWord"></param>
        /// <returns></returns>
        public static List<string> GetFileInfo(string folderName, string fileNameKeyWord,string fileSuffix = ".txt")
        {
            //创建一个DirectoryInfo物件
            DirectoryInfo dir = new DirectoryInfo(GetPath(folderName));
            List<string> list = new List<string>();
            // The pattern "*key*.txt" matches names that contain the keyword anywhere before the
            // suffix. Each name then loses the suffix, e.g. "ping_key.txt" becomes "ping_key".
            foreach (var file in dir.GetFiles(string.Format("*{0}*{1}", fileNameKeyWord, fileSuffix)))
            {
                //去掉扩展名（.txt）
                var name = file.Name.Substring(0, file.Name.Length - fileSuffix.Length);
                list.Add(name);
            }
            return list;
        }

        public static bool IsAutoUpdate()
        {
            // Once a date from today is cached, this returns false without touching the file.
            if ((DateTimeHelper.IsToday(m_UpdateDatetime)))
                return false;
            string autoUpdate = "autoUpdateInfo.txt";
            var content = StorageHelper.ReadFirstLine(autoUpdate);
            DateTime date;
            // A stored date from today means the check already ran today. A missing, unparsable or
            // older date counts as due, and writing now makes later calls today return false.
            if (!StringHelper.IsNullOrWhiteSpace(content) && DateTime.TryParse(content,out date))
            {
                if (DateTimeHelper.IsToday(date))
                {
                    m_UpdateDatetime = date;
                    return false;
                }
            }
            m_UpdateDatetime = DateTime.Now;
            StorageHelper.WriteLine(autoUpdate, false, m_UpdateDatetime.ToString());
            return true;
        }

        /// <summary>
        /// 获取当前配置文件的的hostname
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetHostName(string fileName)
        {
            // A missing file and a file without a hostname line both give the same fixed default
            // name.
            bool isFullPath = false;
            if (!IsExist(fileName, ref isFullPath))
                return "Zenvelin";

            var lines = FileHelper.ReadFile(fileName);
            foreach(var line in lines)
            {
                // Only the first line containing "hostname" is examined. The word after the first
                // token containing "hostname" is returned, e.g. "hostname R1" gives "R1". If no
                // word follows, the default is returned without reading further lines.
                if (line.IndexOf("hostname") >=0)
                {
                    string[] lineItems = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < lineItems.Length; i++)
                    {
                        if (lineItems[i].IndexOf("hostname") >= 0)
                        {
                            if (i + 1 < lineItems.Length)
                                return lineItems[i + 1];
                        }
                    }
                    break;
                }
            }
            return "Zenvelin";
        }

        /// <summary>
        /// 在重命名字符串中，添加hostname内容
        /// </summary>
        public static string AddHostNameToReNameFileName(string realFileName, string renamefileName)
        {
            // The rename string comes back unchanged when the source file does not exist.
            bool isFullPath = false;
            if (!IsExist(realFileName, ref isFullPath))
                return renamefileName;
            string extension = Path.GetExtension(renamefileName);
            string renameNoExtension = renamefileName.Substring(0, renamefileName.Length - extension.Length);
            // For example, "r.txt" with hostname R1 becomes "r_hostname(R1).txt".
            return string.Format("{0}_{1}({2}){3}", renameNoExtension, "hostname", GetHostName(realFileName), extension);
        }

        public static string AddFinnalyUserNameToReNamefileName(string realFileName, string renamefileName, string finnalyUser)
        {
            string extension = Path.GetExtension(renamefileName);
            string renameNoExtension = renamefileName.Substring(0, renamefileName.Length - extension.Length);
            // For example, "r.txt" with user A becomes "r_客户名称(A).txt".
            return string.Format("{0}_{1}({2}){3}", renameNoExtension, "客户名称", finnalyUser, extension);
        }

        /// <summary>
        /// 在重命名字符串中，添加结尾内容
        /// </summary>
        public static string GetNewNameByAddEndString(string fileName, string addName,string strDelimiter)
        {
            string extension = GetExtension(fileName);
            string nameNoExtension = fileName.Substring(0, fileName.Length - extension.Length);
            // For example, ("a.txt", "x", "_") gives "a_x.txt". A name without an extension simply
            // gets the delimiter and addName appended.
            return string.Format("{0}{1}{2}{3}", nameNoExtension, strDelimiter, addName, extension);
        }

        /// <summary>
        /// 这个方法在实际测试中会出现持续返回false的情况
        /// 1.不存在文件
        /// 2.文件一直被占用
        /// 所以不能适用于所有系统，谨记，慎用
        /// 或者采用其他方式代替
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        [Obsolete("这个方法在实际测试中会出现持续返回false的情况,1.不存在文件,2.文件一直被占用,所以不能适用于所有系统，谨记，慎用,或者采用其他方式代替")]
        public static bool IsCanVisitFile(string fileName)
        {
            bool isFullPath = false;
            if (!IsExist(fileName, ref isFullPath))
                return false;
            // The open succeeds only if no other process holds the file in a way that blocks
            // read/write access. The handle is closed at once.
            IntPtr v_handle = _lopen(GetPath(fileName, isFullPath), OF_READWRITE | OF_SHARE_DENY_NONE);
            if (v_handle == HFILE_ERROR)
            {
                return false;
            }
            CloseHandle(v_handle);
            return true;
        }

        /// <summary>
        /// 通过titleId获取对于风险内容
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetFileLineContent(string fileName, string titleId)
        {
            int result;
            // titleId must be an integer. Parsing normalises it, so "007" searches for "风险ID：7".
            if (!int.TryParse(titleId, out result))
                return "";

            string[] lines = FileHelper.ReadFile(fileName);
            if (lines.Length <= 0)
                return "";

            string prefix = string.Format("风险ID：{0}", result);
            StringBuilder content = new StringBuilder();
            for (int i = 0; i < lines.Length; i++)
            {
                if (StringHelper.IsNullOrWhiteSpace(lines[i]))
                    continue;

                // The header must match exactly after trimming.
                if (lines[i].Trim() != prefix)
                    continue;

                // From the header on, lines are copied until one contains "----", with each line
                // followed by a blank line. Without such a line, copying runs to the end of the
                // file and the outer loop ends too.
                content.Append("\r\n\r\n");
                for (; i < lines.Length; i++)
                {
                    if (lines[i].IndexOf("----") >= 0)
                    {
                        return content.ToString();
                    }
                    else
                        content.AppendFormat("{0}\r\n\r\n", lines[i]);
                }
            }
            return content.ToString();
        }

        public static string GetTelnetEndSymbol(string str)
        {
            if (StringHelper.IsNullOrWhiteSpace(str))
                return "#";

            // Returns the first space-separated word containing "#", e.g. "Router1# " gives
            // "Router1#". The default is "#" when none is found.
            string[] lineItems = str.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (lineItems.Length <= 0)
                return "#";
            for (int i = 0; i < lineItems.Length; i++)
            {
                if (StringHelper.IsNullOrWhiteSpace(lineItems[i].Trim()))
                    continue;
                if (lineItems[i].IndexOf("#") >= 0)
                    return lineItems[i].Replace("\r", "").Replace("\n", "").Trim();
            }
            return "#";
        }

        public static void WriteFile(string filename, bool isAppend, string content)
        {
            // false overwrites the file. The path is used as given, not resolved against AppPath.
            using (StreamWriter sw = new StreamWriter(filename, isAppend, EncodingHelper.GetEncoding()))
            {
                sw.Write(content);
            }
        }

        public static void WriteLineFile(string filename, bool isAppend, string content)
        {
            // Write errors are swallowed, unlike in the other overloads.
            try
            {
                using (StreamWriter sw = new StreamWriter(filename, isAppend, EncodingHelper.GetEncoding()))
                {
                    sw.WriteLine(content);
                }
            }
            catch
            {
            }
        }


        public static void WriteLineFile(string filename, bool isAppend, string[] linesContent, int startIndex, int endIndex)
        {
            using (StreamWriter sw = new StreamWriter(filename, isAppend, EncodingHelper.GetEncoding()))
            {
                // Writes lines in [startIndex, endIndex), clipped to the array length, e.g. start
                // 2 and end 10 on a 5-line array writes lines 2 to 4.
                for (int i = startIndex; i < endIndex && i < linesContent.Length; i++)
                {
                    sw.WriteLine(linesContent[i]);
                }
            }
        }

        public static void WriteLineFile(string filename, bool isAppend, List<string> linesContent)
        {
            using (StreamWriter sw = new StreamWriter(filename, isAppend, EncodingHelper.GetEncoding()))
            {
                foreach (var line in linesContent)
                {
                    sw.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// 获取指定目录下指定格式的文件信息
        /// </summary>
        /// <param name="directory">目录</param>
        /// <param name="fileSearchInfo">文件 查询条件如日志：*.log</param>
        /// <returns></returns>
        public static FileInfo[] GetFileInfo(string directory, string fileSearchInfo)
        {
            DirectoryInfo dir = new DirectoryInfo(GetPath(directory));
            return dir.GetFiles(fileSearchInfo);
        }

        //是否是txt后缀名的文件
        private static bool IsRightFile(string fileName)
        {
            string extension = GetExtension(fileName);
            // The comparison is case-sensitive, so ".TXT" does not match.
            return (extension.Trim() == ".txt" || extension.Trim() == ".log");
        }

        /// <summary>
        /// 更新最后一行内容  ， sta
        /// </summary>
        /// <param name="fileName"></param>
        public static void UpdateLastLineFile(string fileName, string updateInfo)
        {
            // A last line that is a bare integer marks a file not yet uploaded. Appending ",1"
            // makes the last line stop parsing as an integer, so the file then counts as uploaded.
            if (IsAlreadyUploadFile(fileName))
                return;
            string[] lines = ReadFile(fileName);
            if (lines.Length <= 0)
                return;
            string lastLine = lines[lines.Length - 1];
            int reslut;
            if (int.TryParse(lastLine, out reslut))
            {
                // Written to the file ReadFile found: as given, else relative to AppPath.
                WriteFile(GetPath(fileName, Exist(fileName)), true, string.Format(",{0}", updateInfo));
            }
            return;
        }

        /// <summary>
        /// 在TXT的尾部增加“,1”
        /// </summary>
        /// <param name="fileName"></param>
        public static void UpdateLastLineFile(string fileName)
        {
            UpdateLastLineFile(fileName, "1");
        }

        /// <summary>
        /// 取得当前文件状态（已经上传为true，没有上传为false）
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>已经上传返回true，需要上传返回false</returns>
        public static bool IsAlreadyUploadFile(string fileName)
        {
            // Non-text files report as uploaded, so they are never marked.
            if (!IsRightFile(fileName))     //如果不是TXT、Log等文本格式的文件，直接返回True
                return true;
            return !IsLastLineNum(fileName);
        }

        /// <summary>
        /// 获取当前文件最后一行的分数（最后一行内容是分数）
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static int GetLastLineFileScore(string fileName)
        {
            if (!IsRightFile(fileName))
                return 0;
            string[] lines = ReadFile(fileName);
            if (lines.Length <= 0)
                return 0;
            string lastLine = lines[lines.Length - 1];
            // Takes the number before the first comma, e.g. "85,1" gives 85. An empty or
            // non-numeric last line gives 0.
            string[] lastLineItems = lastLine.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (lastLineItems.Length <= 0)
                return 0;
            int reslut;
            if (int.TryParse(lastLineItems[0], out reslut))
            {
                return reslut;
            }
            return 0;
        }

        /// <summary>
        /// 判断最后一行是否是行数
        /// </summary>
        /// <returns></returns>
        public static bool IsLastLineNum(string fileName)
        {
            string[] lines = ReadFile(fileName);
            if (lines.Length <= 0)
                return false;
            string lastLine = lines[lines.Length - 1];
            int reslut;
            if (int.TryParse(lastLine, out reslut))
            {
                return true;
            }
            return false;
        }


        public static string GetImgSelectString(string strName, string strformat)
        {
            // For example, ("Images", "png") gives "Images(*.png)|*.png", a file dialog filter.
            return string.Format("{0}(*.{1})|*.{1}", strName,strformat);
        }

        public static bool GetQrCodeParames(ref string location,ref string userName,ref string phone)
        { 
            //自动加载存储的位置信息
            string[] lines = FileHelper.ReadFile("networkCheck_userLocation.ini");
            // Lines are location, user name and phone, in that order. Missing lines leave the ref
            // values unchanged, and the result is true if any line was read.
            if (lines.Length >= 1)
                location = lines[0];
            if (lines.Length >= 2)
                userName = lines[1];
            if (lines.Length >= 3)
                phone = lines[2];
            return lines.Length>0;
        }

        /// <summary>
        /// 读取文件最后一行内容
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string ReadLastLineFile(string filePath)
        {
            string[] lines = ReadFile(filePath);
            if (lines.Length <= 0)
                return "";
            return lines[lines.Length - 1];
        }
    }
}
