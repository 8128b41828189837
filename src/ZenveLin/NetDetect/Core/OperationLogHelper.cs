/*
 * Keeps a deduplicated, file-backed queue of operation log entries and uploads it. Add builds one
 * underscore-joined line, adds OS information to its content, and stores the line once, both in
 * the file and in an in-memory dictionary keyed by the whole line. Send reloads the dictionary
 * from the file and posts each entry over HTTP. It then rewrites the file so it holds only the
 * entries whose upload failed.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace ZenveLin.NetDetect.Core
{
    public class OperationLogHelper
    {
        private const string m_fileName = "m_operation_log_save.ini";
        /// <summary>
        /// Keys are whole stored lines and values are their parsed form; a line that fails to parse
        /// is never added, so Send never sends it.
        /// </summary>
        private static Dictionary<string, OperationLogClass> m_dicLog = new Dictionary<string, OperationLogClass>();


        /// <summary>
        /// Skips keys already present and lines that GetLog rejects.
        /// </summary>
        private static void AddDic(string key)
        {
            OperationLogClass ls;
            if (m_dicLog.TryGetValue(key, out ls))
            {
                return;
            }
            OperationLogClass log = GetLog(key);
            if (log == null)
            {
                return;
            }
            m_dicLog.Add(key, log);
        }

        private static OperationLogClass GetLog(string str)
        {
            // Fields are time_type_title_content. Empty fields are dropped, which shifts later
            // fields forward. The fourth part keeps the rest of the line, underscores included.
            string[] fields = str.Split(new char[]{ '_' }, 4, StringSplitOptions.RemoveEmptyEntries);
            // For "t1_2_Ttl_a_b" the split gives t1, 2, Ttl and a_b; "t1__Ttl_c" loses its empty
            // field, yields three parts and is rejected.
            if (fields == null || fields.Length < 4)
            {
                return null;
            }

            short type = 0;
            if (!short.TryParse(fields[1], out type) || type >= (short)EOperationLogType.Stop)
            {
                return null;
            }
            return new OperationLogClass()
            {
                time = fields[0],
                type = (EOperationLogType)type,
                title = fields[2],
                content = fields[3],
            };
        }

        private static bool IsDicExist(string key)
        {
            OperationLogClass ls;
            return m_dicLog.TryGetValue(key, out ls);
        }

        public static bool Add(string time, EOperationLogType type, string title, string content)
        {

            if (StringHelper.IsNullOrWhiteSpace(title) || StringHelper.IsNullOrWhiteSpace(content))
            {
                return false;
            }
            

            // OS information is appended before the line is built, so it becomes part of the
            // deduplication key.
            content = string.Format("{0}{1}", content, OSLogHelper.GetOSInfo());


            // Time and title must not contain '_', since GetLog splits on it and only the content
            // field keeps underscores.
            string m_total = string.Format("{0}_{1}_{2}_{3}", time, (int)type, title, content);

            SaveCoreOperation(m_total);

            // Returns true even when SaveCoreOperation skipped the line as a duplicate.
            return true;
        }


        private static bool SaveCoreOperation(string m_total)
        {
            if (IsDicExist(m_total))
            {
                return false;
            }
            AddDic(m_total);
            // Appends the line even when AddDic rejected it as unparseable.
            StorageHelper.WriteLine(m_fileName, true, m_total);
            return true;
        }

        private static void Init()
        {
            // Clearing first makes the dictionary mirror the file's current lines.
            m_dicLog.Clear();
            List<string> strlst = StorageHelper.ReadLines(m_fileName);

            foreach (string str in strlst)
            {
                AddDic(str);
            }
        }

        private static void Clear(List<string> strlst)
        {
            // Empties the file; Init then reloads an empty dictionary, so the failed lines are
            // re-saved from nothing.
            StorageHelper.WriteLine(m_fileName, false, "");
            Init();
            foreach (string str in strlst)
            {
                SaveCoreOperation(str);
            }

        }

        public static void Send()
        {

            // Reloads from the file so entries left over from earlier runs are sent as well.
            Init();

            List<string> m_unsentLst = new List<string>();
            foreach (string key in m_dicLog.Keys)
            {
                OperationLogClass log;
                if (!m_dicLog.TryGetValue(key, out log))
                {
                    continue;
                }
                string m_content = "";
                // Each entry gets its own request with a 10000 timeout argument; failures are
                // collected, not retried.
                if (!StringHelper.HttpSendCoreOperation(UrlHelper.SendOperationLogUrl(log.time, log.type, log.title, log.content)
                    , ref m_content, "", 10000))
                {
                    m_unsentLst.Add(key);
                }
            }
            // Sent entries are dropped, and failed ones are written back for the next Send.
            Clear(m_unsentLst);
        }

        public class OperationLogClass
        {
            public string time;
            public EOperationLogType type;
            public string title;
            public string content;
        }



    }
}
