using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 服务器URL：以调用方给的值填入Setting中的URL模板，每个值都经过UTF8 URL编码
    /// 账号和学校编码取自SU（SUHelper.User、SUHelper.College）
    /// </summary>
    public class UrlHelper
    {
        /// <summary>
        /// 检测项列表的分隔符
        /// </summary>
        const string m_checkSplit = "_";

        static string User
        {
            // Null becomes "", so an absent SU value is sent as an empty parameter.
            get { return (SUHelper.User ?? "").ToUrlUTF8Encode(); }
        }

        static string SchoolCode
        {
            get { return (SUHelper.College ?? "").ToUrlUTF8Encode(); }
        }

        static string Encode(string str)
        {
            return (str ?? "").ToUrlUTF8Encode();
        }

        public static string GetListString(List<string> list, string separator)
        {
            // Null items appear as empty text between separators.
            return string.Join(separator, list);
        }

        /// <summary>
        /// 以"_"连接，空项保留位置，如 a__c
        /// </summary>
        public static string GetListCheckString(List<string> list)
        {
            return GetListString(list, m_checkSplit);
        }

        /// <summary>
        /// 二维码报障地址：学校编码、账号、本机MAC、网关MAC、目标MAC、检测项、检测日志、版本
        /// </summary>
        public static string GetQRCodeUrl(string mac, string tagGWMac, string tagMac, List<string> lstInfo, string logInfo)
        {
            // Argument order must match the template placeholders; here school comes before user,
            // unlike GetQuantityUrl.
            return string.Format(Setting.QRCode_Url, SchoolCode, User, Encode(mac), Encode(tagGWMac), Encode(tagMac),
                Encode(GetListCheckString(lstInfo)), Encode(logInfo), Encode(versionHelper.GetAssemblyFileVersion()));
        }

        /// <summary>
        /// 统计上报地址：type为ELogType的数值，content为"时间#内容"，version为SU版本
        /// </summary>
        public static string GetQuantityUrl(string type, string content, string version)
        {
            // User comes before school code here, the reverse of GetQRCodeUrl.
            return string.Format(Setting.SendLog_BaseUrl, User, SchoolCode, Encode(type), Encode(content),
                Encode(versionHelper.GetAssemblyFileVersion()), Encode(version));
        }

        public static string GetRecieveCommentUrl()
        {
            return string.Format(Setting.Request_CommentUrl, User, SchoolCode);
        }

        public static string GetSendCommentUrl(string type, string id)
        {
            return string.Format(Setting.Submit_CommentUrl, User, SchoolCode, Encode(type), Encode(id));
        }

        public static string GetSubmitUserInfoUrl(string userName, string userPhone, string userLocation)
        {
            return string.Format(Setting.Submit_UserInfo_Url, SchoolCode, User, Encode(userName), Encode(userPhone), Encode(userLocation));
        }

        public static string SendOnlineUrl()
        {
            return string.Format(Setting.SendRequest_UserOnlineUrl, User, SchoolCode);
        }

        /// <summary>
        /// 操作日志地址：su账号、sc学校编码、ct时间、tp类型数值、tt标题、dt内容
        /// </summary>
        public static string SendOperationLogUrl(string time, EOperationLogType type, string title, string content)
        {
            // The enum's int value is sent, e.g. repairLogType as 1.
            return string.Format(Setting.SendRequest_OperationLogs, User, SchoolCode, Encode(time), Encode(((int)type).ToString()), Encode(title), Encode(content));
        }
    }
}
