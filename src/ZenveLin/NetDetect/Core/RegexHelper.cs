/*
 * Static string checks: regex matching with a caller's pattern, an IPv4-shaped test and a numeric
 * mobile-number test.
 */
using System.Text.RegularExpressions;

namespace ZenveLin.NetDetect.Core
{
    public class RegexHelper
    {
        public static bool IsMatch(string str, string regTxt)
        {
            // A new Regex is built, and compiled, on every call.
            Regex regex = new Regex(regTxt, RegexOptions.Compiled | RegexOptions.IgnoreCase);
            return regex.IsMatch(str);
        }

        /// <summary>
        /// 判断字符串是否含有ip地址
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsContainsIP(string str)
        {
            Regex regex = new Regex(@"\d+\.\d+\.\d+\.\d+", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            return regex.IsMatch(str);
        }

        /// <summary>
        /// 是否为移动电话号 一些运营商特有的规则
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsMathPhone(string str)
        {
            if (str.Length != 11) return false;

            long number = 0L;
            // Needs 11 characters that parse to at least 13000000000: "13000000000" passes,
            // "12999999999" fails.
            if (!long.TryParse(str, out number)) return false;
            else return number >= 13000000000;
        }
    }
}
