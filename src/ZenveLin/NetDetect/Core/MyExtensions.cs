/*
 * String, date and control helpers: address normalisation, UTF-8 URL encoding and decoding,
 * removal of line breaks and log separators, moving a time of day onto today, and a recursive
 * control search by name.
 */
using System;
using System.Web;
using System.Windows.Forms;

namespace ZenveLin.NetDetect.Core
{
    public static class MyExtensions
    {
        /// <summary>
        /// Trim runs after the replacements: "00-1a:2b " becomes "001A2B".
        /// </summary>
        public static string ReplaceMac(this string address)
        {
            return address.Replace("-", "").Replace(":", "").Trim().ToUpper();
        }

        public static string ToBlankLower(this string str)
        {
            return str.Trim().ToLower();
        }

        public static string ToUrlUTF8Encode(this string str)
        {
            return HttpUtility.UrlEncode(str, System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// HttpUtility.UrlDecode without an encoding argument decodes as UTF-8, matching
        /// ToUrlUTF8Encode.
        /// </summary>
        public static string ToUrlUTF8DeCode(this string str)
        {
            return HttpUtility.UrlDecode(str);
        }

        public static string ReplaceRN(this string str)
        {
            return str.Replace("\r", "").Replace("\n", "");
        }

        /// <summary>
        /// Keeps hour, minute and second of dtime on today's date; milliseconds are dropped and the
        /// result's Kind is Unspecified.
        /// </summary>
        public static DateTime ToNowTime(this DateTime dtime)
        {
            DateTime stime = DateTime.Now;
            return new DateTime(stime.Year, stime.Month, stime.Day, dtime.Hour, dtime.Minute, dtime.Second);
        }

        public static string ReplaceLogStr(this string str)//替换日志的
        {
            return str.Replace("#", "_").Replace("|", ",");
        }

        /// <summary>
        /// Depth-first: each child is compared, then its subtree, before the next sibling. The
        /// first match is returned; the starting control itself is never compared, and null means
        /// no match.
        /// </summary>
        public static Control FindControl(this Control control, string controlName)
        {
            foreach (Control c in control.Controls)
            {
                if (c.Name == controlName)
                    return c;
                else
                {
                    if (c.Controls.Count > 0)
                    {
                        Control cFind = FindControl(c, controlName);
                        if (cFind != null)
                            return cFind;
                    }
                }
            }
            return null;
        }
    }


}
