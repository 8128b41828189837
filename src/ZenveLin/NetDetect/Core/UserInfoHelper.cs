using System;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 学校编码是否有效，以及界面底部的版权文字
    /// 本机的学校编码取SU的College，没有时取局域网内其他客户端告知的编码（UDPHelper保存的文件）
    /// 编码须是SchoolInfoHelper中某个学校的编码（不分大小写）
    /// </summary>
    public class UserInfoHelper
    {
        /// <summary>
        /// UDPHelper保存局域网学校编码的文件
        /// </summary>
        const string m_UDPCollegeFile = "m_UDPHelper_user_College.ini";

        static string GetSchoolCode()
        {
            // SU's own code wins; the LAN-shared file is used only when SU gives none.
            if (!StringHelper.IsNullOrWhiteSpace(SUHelper.College))
                return SUHelper.College.Trim();
            return StorageHelper.ReadFirstLine(m_UDPCollegeFile).Trim();
        }

        /// <summary>
        /// 编码对应的学校名，不认识时为null
        /// </summary>
        static string GetSchoolName(string code)
        {
            if (StringHelper.IsNullOrWhiteSpace(code))
                return null;
            // The dictionary maps name to code, so the match is on Value and the Key is returned.
            foreach (var school in SchoolInfoHelper.m_dicSchoolInfo)
            {
                // Case-insensitive, but code is not trimmed here; GetSchoolCode trims it first.
                if (string.Equals(school.Value, code, StringComparison.OrdinalIgnoreCase))
                    return school.Key;
            }
            return null;
        }

        public static bool IsInvalidSchoolCode
        {
            get { return GetSchoolName(GetSchoolCode()) == null; }
        }

        /// <summary>
        /// code 是否本机自己的学校编码（局域网广播时本机也会收到自己的应答）
        /// </summary>
        public static bool IsSchoolCode(string code)
        {
            // An empty or whitespace code never matches, even when SU's College is also empty.
            return !StringHelper.IsNullOrWhiteSpace(code) && string.Equals(code.Trim(), (SUHelper.College ?? "").Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 底部版权文字：学校名信息服务部©2014，学校未知时为 学校网络中心©2014
        /// </summary>
        public static string GetSchoolCopyRight()
        {
            string name = GetSchoolName(GetSchoolCode());
            if (name == null)
                return "学校网络中心©2014";
            return string.Format("{0}信息服务部©2014", name);
        }
    }
}
