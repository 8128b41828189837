/*
 * Keeps a static in-memory knowledge base that maps problem descriptions to one or more suggested
 * solutions, and stores it as "question@solution" lines in a local storage file. InitResource
 * fills it from that file, or from an embedded resource when the file is empty or missing. A
 * background loop fetches a remote version string every hour and, when it differs from the local
 * version file, merges the downloaded lines into the dictionary and rewrites the storage file from
 * the whole dictionary. GetSolution answers lookups from the shared dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace ZenveLin.NetDetect.Core
{
    public class KnowledgeHelper
    {        
        const string m_split = "@";
        const string m_solutionSplit = "|";
        const string m_streamFilePath = "formTest.test_qianru.txt";
        const string m_strStorageFileName = "m_knowledgeStorage_info.ini";
        const string m_strKnowledgeVersionFile = "m_knowledge_version_info.ini";

        /// <summary>
        /// Shared by every static method, including the background update thread.
        /// </summary>
        static Dictionary<string, string> m_dicKnowledge = new Dictionary<string, string>();
        const string m_strKnowledgeVersionPath = "http://ncp.example:8080//update//NetWorkCheck//knowledge//version.txt";
        const string m_strKnowledgeFilePath = "http://ncp.example:8080//update//NetWorkCheck//knowledge//knowledge.txt";

        /// <summary>
        /// Overwrites an existing question's solution, so the last occurrence of a duplicate
        /// question wins.
        /// </summary>
        static void Add(string question, string solution)
        {
            string temp;

            if (m_dicKnowledge.TryGetValue(question, out temp))
            {
                m_dicKnowledge[question] = solution;
                return;
            }

            m_dicKnowledge.Add(question, solution);
        }

        static bool Add(string questionSplitSolution)
        {
            string[] parts = questionSplitSolution.Split(m_split.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
                return false;

            Add(parts[0], parts[1]);
            return true;
        }

        /// <summary>
        /// Builds the same line shape that Add(string) parses, so GetList output can be read back
        /// by InitStorage.
        /// </summary>
        static string mergeStr(string question, string solution)
        {
            return string.Format("{0}{1}{2}", question, m_split, solution);
        }

        /// <summary>
        /// One stored value can carry several solutions: "a|b||c" yields "a", "b", "c".
        /// </summary>
        static string[] SplitSolution(string solution)
        {
            if (StringHelper.IsNullOrWhiteSpace(solution))
                return new string[] { };

            return solution.Split(m_solutionSplit.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        }

        static List<string> GetList()
        {
            List<string> lstStr = new List<string>();

            foreach (var pair in m_dicKnowledge)
            {
                lstStr.Add(mergeStr(pair.Key, pair.Value));
            }

            return lstStr;
        }

        /// <summary>
        /// An exact key match wins; otherwise the first key in dictionary enumeration order that
        /// contains the question, or is contained in it, is used, so "DNS timeout" matches a key
        /// "DNS".
        /// </summary>
        static string[] GetSolution(string question)
        {
            if (StringHelper.IsNullOrWhiteSpace(question))
                return new string[] { };

            string solution;

            if (m_dicKnowledge.TryGetValue(question, out solution))
                return SplitSolution(solution);

            foreach (var key in m_dicKnowledge.Keys)
            {
                if (key.IndexOf(question) >= 0 || question.IndexOf(key) >= 0)
                    return SplitSolution(m_dicKnowledge[key]);
            }

            return new string[] { };
        }

        /// <summary>
        /// Returns false when nothing was read, which lets InitResource fall back to the embedded
        /// resource.
        /// </summary>
        static bool InitStorage()
        {
            List<string> lstStr = StorageHelper.ReadLines(m_strStorageFileName);

            if (lstStr == null || lstStr.Count <= 0)
                return false;

            foreach (var str in lstStr)
            {
                Add(str);
            }

            return true;
        }

        static void AddStorage(List<string> lstStr)
        {
            StorageHelper.WriteLine(m_strStorageFileName, false, lstStr);
        }

        static void UpdateKnowledge()
        {
            string netVer = "";

            if (!IsCanUpdate(ref netVer))
                return;

            // Only equal local and remote versions stop the update; a missing local version does
            // not.
            string localVer = StorageHelper.ReadFirstLine(m_strKnowledgeVersionFile);

            if (versionHelper.IsSameVersion(localVer, netVer, "."))
                return;

            List<string> lstStr = new List<string>();
            if (!StringHelper.GetServerResponse(m_strKnowledgeFilePath, ref lstStr, 10000))
                return;

            // Downloaded entries are merged into the current dictionary rather than replacing it,
            // so local questions absent from the server are kept.
            foreach (var tmp in lstStr)
            {
                Add(tmp);
            }

            AddStorage(GetList());
        }

        static void ThreadKnowledgeUpdateCoreOperation()
        {
            string netVer = "";

            while (true)
            {
                // A failed version check adds a ten-minute wait, but UpdateKnowledge still runs
                // afterwards and repeats the check itself.
                if (!IsCanUpdate(ref netVer))
                    ThreadHelper.Sleep(10 * 60 * 1000);

                UpdateKnowledge();

                ThreadHelper.Sleep(60 * 60 * 1000);
            }
        }

        static bool IsCanUpdate(ref string netVer)
        {
            return StringHelper.GetServerResponse(m_strKnowledgeVersionPath, ref netVer, 10000);
        }

        static void ReadEmbeddedResources()
        {
            List<string> lstStr = new List<string>();

            try
            {
                // A missing resource gives a null stream, making the StreamReader constructor
                // throw; the catch below absorbs that and any read error.
                using (Stream stream = Assembly.GetExecutingAssembly().
                                                GetManifestResourceStream(m_streamFilePath))
                {
                    using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
                    {
                        string line = sr.ReadLine();

                        while (line != null)
                        {
                            Add(line);
                            // Raw lines are stored, including ones Add rejected, and lines read
                            // before a failure are still persisted.
                            lstStr.Add(line);

                            line = sr.ReadLine();
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

            if (lstStr.Count > 0)
                AddStorage(lstStr);
        }

        public static void Init()
        {
        }

        public static void ThreadInit()
        {
            ThreadHelper.Run(new ThreadStart(Init));
        }

        static void InitResource()
        {
            if (InitStorage())
                return;

            ReadEmbeddedResources();
        }

        static void ThreadKnowledgeUpdate()
        {
            ThreadHelper.Run(new ThreadStart(ThreadKnowledgeUpdateCoreOperation));
        }
    }
}
