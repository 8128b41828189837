/*
 * Reads and writes INI-style key values through the kernel32 profile-string functions, creating an
 * empty file first when the path does not exist.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZenveLin.NetDetect.Core
{
    [Serializable]
    public class IniFileHelper
    {
        [System.Runtime.InteropServices.DllImportAttribute("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [System.Runtime.InteropServices.DllImportAttribute("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public static void IniWriteValue(string Section, string Key, string Value, string filePath)
        {
            // Creates the missing file and waits 100 ms before calling the API. The same step runs
            // before reads, so reading a missing path leaves an empty file behind.
            if (!System.IO.File.Exists(filePath))
            {
                System.IO.File.Create(filePath).Dispose();
                ThreadHelper.Sleep(100);
            }
            WritePrivateProfileString(Section, Key, Value, filePath);
        }

        public static string IniReadValue(string Section, string Key, string filePath)
        {
            if (!System.IO.File.Exists(filePath))
            {
                System.IO.File.Create(filePath).Dispose();
                ThreadHelper.Sleep(100);
            }
            // Uses a 500-character buffer with an empty default, so a missing key returns an empty
            // string and a longer value comes back cut short.
            StringBuilder temp = new StringBuilder(500);
            GetPrivateProfileString(Section, Key, "", temp, 500, filePath);
            return temp.ToString();
        }
    }
}
