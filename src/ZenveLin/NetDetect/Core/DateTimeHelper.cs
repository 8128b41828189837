using System;

namespace ZenveLin.NetDetect.Core
{
    public class DateTimeHelper
    {
        /// <summary>
        /// 未设置时间的标志
        /// </summary>
        public static readonly DateTime DefaultTime = DateTime.MinValue;

        /// <summary>
        /// 当前时间，如 2024-05-01 08:30:00，可由DateTime.TryParse读回
        /// </summary>
        public static string GetDateTimeNowString()
        {
            // 24-hour time with fixed-width fields, so the strings also sort as text.
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 当前时间带毫秒，如 2024-05-01 08:30:00.123
        /// </summary>
        public static string GetDateTimeNowStringWithMS()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        /// <summary>
        /// Compares only the local calendar date and ignores the time of day.
        /// </summary>
        public static bool IsToday(DateTime time)
        {
            return time.Date == DateTime.Today;
        }
    }
}
