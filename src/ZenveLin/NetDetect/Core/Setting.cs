/*
 * Holds the application's shared settings as static members: file and folder names, day-name
 * lookups, prompt texts and server URL templates that callers fill with string.Format. Most
 * members are consts. The rest are static fields set during type initialization. LANURLInfo has a
 * setter, and m_dicWeek, m_dicWeekDefaultDay and every URL template are public, non-readonly
 * statics that any code can reassign. The version flags read through to SettingVersionControl, so
 * they follow whatever was last assigned there.
 */
using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core 
{
    public class Setting 
    {
        #region 常量定义

        public const string xmlRoot = "root";
        public const string strPeriod = "period";
        public const string strStartTime = "startTime";
        public const string strEndTime = "endTime";
        public const string strIsStart = "isStart";
        public const string strDevType = "devType";
        public const string strNetAssess = "netAssess.xml";
        public const string strResourceAssess = "resourceAssess.xml";
        public const string UpdateVersionInstruction = "VersionInstruction";
        /// <summary>
        /// An int count of seconds, unlike the string constants around it.
        /// </summary>
        public const int VersionInstructionTimeDelaySeconds = 2;

        public const string SetUpConfigName = "setup.ini";

        /// <summary>
        /// 学校编码校验所用的常量字符串
        /// </summary>
        public const string SchoolCodeKey = "<SCHOOL_CODE_KEY>";

        public const string strFtpConfigPath = "zenvelin.ini";
        public const string strFtpConfigAddress_Ext = "203.0.113.140";
        public const string strFtpConfigAddress = "portal.example";
        public const string strFtpConfigUserName = "<FTP_USER>";
        public const string strFtpConfigPassword = "<FTP_PASSWORD>";
        public const string strBatchExcelPath = "batchConfig.xlsx";
        public const string strBatchExcelExtendPath = "batchConfig.xls";
        /// <summary>
        /// Text forms of true and false; string comparisons against "Y" and "N" are case-sensitive
        /// unless a caller chooses otherwise.
        /// </summary>
        public const string strTrue = "Y";
        public const string strFalse = "N";
        /// <summary>
        /// User-facing prompt saying fields marked * are required and the rest are optional.
        /// </summary>
        public const string strBlankNullTips = "提示：带*项为必填，其他可选，请根据设备情况正确填写登入信息";
        public const string strTitleTips = "提示";
        public const string strSuccessTips = "操作成功";
        public const string strTmpFolder = "temp";
        public const string strWorkPlaceFolder = "workspace";
        public const string strCommonFileSuffix = "txt";
        public const string strTempFilePrefix = "JOBID";
        public const string strComParisonCheckFolder = "UpgradeCheck";
        public const string strComparisonCheckFiles = "CheckResult.txt";
        public const string strTempProgress = "progress.txt";
        public const string strTxtTotalItem = "TotalItem.txt";
        /// <summary>
        /// Despite the str prefix this is an int, a ten-minute age limit.
        /// </summary>
        public const int strLocalAssessExpiredTimeMinute = 10;
        public const string strTempProblemItem = "ProblemItem.txt";
        public const string strTxtTmpConfig = "Config.txt";
        public const string strTxtTmpConfigTotalCount = "TotalCount";
        /// <summary>
        /// Four title keywords that classify result items; any of them can fill the {0} of
        /// strTxtKeyWordSearchInfo.
        /// </summary>
        public const string strTxtTrueTitleKeyWord = "无风险";
        public const string strTxtRiskTitleKeyWord = "有风险";
        public const string strTxtproblemTitleKeyWord = "有问题";
        public const string strTxtUncomTitleKeyWord = "待确认";
        /// <summary>
        /// Format template for a file-name wildcard. string.Format with strTxtRiskTitleKeyWord
        /// gives "*---有风险---*.txt", which matches any .txt name containing that keyword between
        /// three dashes.
        /// </summary>
        public const string strTxtKeyWordSearchInfo = "*---{0}---*.txt";

        /// <summary>
        /// Report labels, each ending in a full-width colon so a value can be appended directly.
        /// </summary>
        public const string strWordReportID = "风险ID：";
        public const string strWordReportDetails = "风险描述：";
        public const string strWordReportDealwith = "处理建议：";

        public const string strTempRiskItem = "RiskItem.txt";
        public const string strTempUncomfirmItem = "UncomfirmItem.txt";
        /// <summary>
        /// Ready-made wildcard patterns rather than templates. Because * absorbs extra characters,
        /// the two-dash form also matches names written with three dashes, such as those
        /// strTxtKeyWordSearchInfo finds.
        /// </summary>
        public const string strTempProblemItemDetail = "*--有问题--*.txt";
        public const string strTempRiskItemDetail = "*--有风险--*.txt";
        /// <summary>
        /// Its keyword differs from strTxtUncomTitleKeyWord, so it matches different file names
        /// than a search built from that keyword.
        /// </summary>
        public const string strTempUncomfirmItemDetail = "*--请在环境中检查命令--*.txt";


        public const string strVersionFile = "version.txt";
        public const string strRuleVersonFile = "RuleVersion.txt";
        public const string strRuleUpdateXmlFile = "RuleUpdate.xml";
        //SU 助手下载 MSI 的目录名称
        public const string SUDoctorFolderName = "DownloadSoftware";

        /// <summary>
        /// Maps Chinese day labels to numbers: Monday to Saturday become 1 to 6 and Sunday becomes
        /// 0, the numbering of System.DayOfWeek. 每天 (every day) maps to m_everyDayIndex. For
        /// example, m_dicWeek["周日"] is 0, equal to (int)DayOfWeek.Sunday. An unknown label throws
        /// KeyNotFoundException through the indexer.
        /// </summary>
        public static Dictionary<string, int> m_dicWeek = new Dictionary<string, int> { 
             { "周一", 1 }
            ,{ "周二", 2 }
            ,{ "周三", 3 }
            ,{ "周四", 4 }
            ,{ "周五", 5 }
            ,{ "周六", 6 }
            ,{ "周日", 0 }
            ,{ "每天", m_everyDayIndex }
        };

        /// <summary>
        /// Must remain a key of m_dicWeek; it maps to 1.
        /// </summary>
        public static string m_dicWeekDefaultDay = "周一";

        /// <summary>
        /// Each base URL ends with a slash, so a file name can be appended without adding a
        /// separator.
        /// </summary>
        public const string m_UpdateBaseUrl1 = "http://203.0.113.138:87/NetworkCheckUpdate/";
        public const string m_UpdateBaseUrl2 = "http://203.0.113.138:87/NetworkCheckUpdate/";
        public const string m_UpdateBaseUrl3 = "http://appserver.example:8076/NetworkCheckUpdate/";
        public const string m_UpdateBaseUrl4 = "http://portal.example:8080/update/NetWorkCheck/";

        
        /// <summary>
        /// The file name of the updater; m_AutoUpdateProcessName is the same name without the .exe
        /// extension.
        /// </summary>
        public const string m_NetWorkCheckUpdateExeFile = "AutoUpdate.exe";

        public const string m_NetWorkCheckTodayIsUpdateFileInI = "NetWorkCheckIsUpdateToday.ini";

        /// <summary>
        /// Process names are stored without an extension.
        /// </summary>
        public const string m_SUProcessName = "8021x";


        public const string m_AutoUpdateProcessName = "AutoUpdate";

        public const string m_NetworkCheckProcessName = "NetworkCheck";
        public const string m_NetworkCheckSUParams = "after";
        /// <summary>
        /// 按月检查时，每隔1月的每月第几天进行检查
        /// </summary>
        public const int strAutoUpdateDayOfMonth = 1;

        /// <summary>
        /// A single-character separator for joining or splitting stored lists; for example,
        /// splitting "a;b" yields two items.
        /// </summary>
        public const string strDelimiter = ";";

        /// <summary>
        /// 99 lies outside the 0 to 6 weekday range, so it cannot collide with a real day. Being
        /// const, it already has its value when m_dicWeek is initialized, even though it is
        /// declared after it.
        /// </summary>
        public const int m_everyDayIndex = 99;

        /// <summary>
        /// Key name for the host name; strHostNameDefaultValue is used when no value is given.
        /// </summary>
        public const string strHostName = "hostname";

        public const string strFinnalyName = "客户名称";

        public const string strHostNameDefaultValue = "Zenvelin";

        /// <summary>
        /// Upper bound, in seconds, for waiting on a telnet session.
        /// </summary>
        public const int NumWaittelnetMaxSeconds = 30;

        /// <summary>
        /// Both values are lower case. "dut" is a prefix of "dut_center", so a prefix test with
        /// strCoreEquipPreLower also accepts the center name.
        /// </summary>
        public const string strCoreEquipLower = "dut_center";

        public const string strCoreEquipPreLower = "dut";

        /// <summary>
        /// Twenty '#' characters, the marker text expected on the first line.
        /// </summary>
        public const string strNetAssessFirstLineString = "####################";

        /// <summary>
        /// 学校名,客户名的自动补足文件名
        /// </summary>
        public const string m_user_ini = "user.ini";
        /// <summary>
        /// Names of the ini files that hold auto-complete values, in the same way as m_user_ini.
        /// </summary>
        public const string m_phone_ini = "phone.ini";
        public const string m_buyser_ini = "buyser.ini";
        public const string m_customtype_ini = "customerType.ini";

        /// <summary>
        /// 用来存储该软件是SU版还是独立版
        /// </summary>
        public static string m_NetWorkCheckUpdateTag {
            // SettingVersionControl's setter stores only SU or Alone, so galmera or any other
            // input reads back here as Alone.
            get { return SettingVersionControl.Version; }
        }

        /// <summary>
        /// The string == is an ordinal, case-sensitive comparison, so only exactly "SU" makes this
        /// true.
        /// </summary>
        public static bool IsSUVersion
        {
            get { return m_NetWorkCheckUpdateTag == VersionType.SU; }
        }

        public const string m_RegistryName = "ZenvelinNetDetect";

        /// <summary>
        /// 关于中的 版本更新记录 文件名
        /// </summary>
        public const string m_AboutVerInfo = "AboutVerInfo.txt";

        /// <summary>
        /// 校验客户端的exe文件名(FrameCheck.exe)
        /// </summary>
        public const string m_FrameCheckEXEName = "FrameCheck.exe";
        public const byte m_ArrayOffset = 2;
        public const byte m_ArraySet = 1;

        /// <summary>
        /// 规则库文件
        /// </summary>
        public const string m_RuleFile = "PlatformRuleBase.prl";

        /// <summary>
        /// 网关设备规则
        /// </summary>
        public const string R_Gate_eg = "Gate_eg.ini";

        /// <summary>
        /// 高端交换机设备规则
        /// </summary>
        public const string R_High_sw = "High_sw.ini";

        /// <summary>
        /// 低端交换机设备规则
        /// </summary>
        public const string R_Low_sw = "Low_sw.ini";

        /// <summary>
        /// 路由器设备规则
        /// </summary>
        public const string R_Router_rsr = "Router_rsr.ini";

        /// <summary>
        /// AC设备规则
        /// </summary>
        public const string R_Wlan_ac = "Wlan_ac.ini";

        /// <summary>
        /// 获取能跳转到局域网URL的IP地址文件
        /// </summary>
        public const string m_userIPAddressIni = "networkCheck_User_IPAddress.ini";

        /// <summary>
        /// 获取能跳转到局域网URL的mac地址文件
        /// </summary>
        public const string m_userMacAddressIni = "networkCheck_User_MacAddress.ini";

        /// <summary>
        /// 获取能跳转到局域网URL的网关地址文件
        /// </summary>
        public const string m_userGateWayAddressIni = "networkCheck_User_GateWayAddress.ini";

        /// <summary>
        /// 获取能跳转到局域网URL的DNS地址文件
        /// </summary>
        public const string m_userDnsAddressIni = "networkCheck_User_DnsAddress.ini";

        /// <summary>
        /// 局域网URL跳转中的用户姓名文件参数
        /// </summary>
        public const string U_UserName = "networkCheck_userName.ini";

        /// <summary>
        /// 局域网URL跳转中的用户手机号文件参数
        /// </summary>
        public const string U_UserPhone = "networkCheck_phone.ini";

        /// <summary>
        /// 局域网URL跳转中的用户学校参数
        /// </summary>
        public const string U_UserSchool = "networkCheck_userSchool.ini";


        /// <summary>
        /// 局域网URL跳转中的用户位置参数
        /// </summary>
        public const string U_UserLocation = "networkCheck_userLocation.ini";

        /// <summary>
        /// 局域网URL跳转中的用户邮箱参数
        /// </summary>
        public const string U_UserEmail = "networkCheck_userEmail.ini";


        /// <summary>
        /// Separator for floor values; for example, splitting "A#B" on it yields "A" and "B".
        /// </summary>
        public const string m_FloorSplitFlag = "#";

        /// <summary>
        /// SU返回认证成功标志
        /// </summary>
        public const string m_SuSuccessTips = "认证成功";

        /// <summary>
        /// 首页留言是否完成的 固定文件名
        /// </summary>
        public const string S_UserInfo_Statics_ini = "S_UserInfo_Statics.ini";

        /// <summary>
        /// 二维码是否完成的 固定文件名
        /// </summary>
        public const string S_QRCode_Statics_ini = "S_QRCode_Statics.ini";

        /// <summary>
        /// 网络教学延迟时间上报文件 固定文件名
        /// </summary>
        public const string S_NetWorkCheckDelay_Info_Save_File_ini = "S_NetWorkCheckDelay_Info_Save_File.ini";

        /// <summary>
        /// FileWatch文件名，固定
        /// </summary>
        public const string F_FileWatchFileName = "SupplicantResult.ini";

        /// <summary>
        /// 预先获取的SU配置文件名，固定
        /// </summary>
        public const string F_SUConfig = "SuConfig.txt";
        /// <summary>
        /// 预先获取的安装版SU配置文件名，固定
        /// </summary>
        public const string F_SUSetUPConfig = "SetupConfig.ini";

        /// <summary>
        /// 异常发送地址 保存文件名
        /// </summary>
        public const string F_Exception_Log_Url = "F_Exception_Log_Url.ini";

        /// <summary>
        /// 服务器基地址，用于拼接各服务URL及检测是否连上Internet
        /// </summary>
        private const string m_BaseServerUrl = "http://www.helpdesk.example/";

        /// <summary>
        /// 网络可用反馈码
        /// </summary>
        public const string m_NetWorkIsAvailableCode = "0";

        #endregion

        #region 赋值属性
        /// <summary>
        /// Starts empty rather than null, so readers that never see a set value get "".
        /// </summary>
        private static string m_LANURLInfo = string.Empty;

        /// <summary>
        /// A plain get and set with no validation or locking; any string, including null, can be
        /// stored.
        /// </summary>
        public static string LANURLInfo
        {
            get { return m_LANURLInfo; }
            set { m_LANURLInfo = value; }
        }

        #endregion

        /// <summary>
        /// The URL templates below are built once, at type initialization, from m_BaseServerUrl.
        /// Their numbered placeholders must each get an argument from string.Format. This one takes
        /// a single value, the school code.
        /// </summary>
        public static string Broken_Time_URL = m_BaseServerUrl + "helper/SUHelper.ashx?method=GetIdleTime&SchoolCode={0}";
        /// <summary>
        /// Needs five arguments, {0} to {4}.
        /// </summary>
        public static string Submit_UserInfo_Url = m_BaseServerUrl + "helper/SUHelper.ashx?method=UpdateErrorRecordUser&0={0}&1={1}&2={2}&3={3}&4={4}";
        /// <summary>
        /// Needs eleven arguments, {0} to {10}.
        /// </summary>
        public static string Submit_SuTimeStat_Url = m_BaseServerUrl + "helper/LogHandle.ashx?method=sendSuLoginTimeInfo&0={0}&1={1}&2={2}&3={3}&4={4}&5={5}&6={6}&7={7}&8={8}&9={9}&10={10}";
        /// <summary>
        /// Needs 29 arguments, {0} to {28}. Supplying fewer makes string.Format throw
        /// FormatException, and extra ones are ignored.
        /// </summary>
        public static string Submit_NetTestStat_Url = m_BaseServerUrl + "helper/LogHandle.ashx?method=sendNetTestInfo&0={0}&1={1}&2={2}&3={3}&4={4}&5={5}&6={6}&7={7}&8={8}&9={9}&10={10}&11={11}&12={12}&13={13}&14={14}&15={15}&16={16}&17={17}&18={18}&19={19}&20={20}&21={21}&22={22}&23={23}&24={24}&25={25}&26={26}&27={27}&28={28}";
        /// <summary>
        /// Needs thirteen arguments, {0} to {12}.
        /// </summary>
        public static string Submit_LOLCheckInfo_Url = m_BaseServerUrl + "helper/LogHandle.ashx?method=sendLOLCheckInfo&0={0}&1={1}&2={2}&3={3}&4={4}&5={5}&6={6}&7={7}&8={8}&9={9}&10={10}&11={11}&12={12}";
        public static string GetTestUrl_Url = m_BaseServerUrl + "helper/LogHandle.ashx?method=GetUrlsInfo&0={0}";
        /// <summary>
        /// string.Format on text without placeholders returns it unchanged, so GetUpdateServer_Url
        /// and GetTip_Url are fixed URLs.
        /// </summary>
        public static string GetUpdateServer_Url = string.Format(m_BaseServerUrl + "helper/LogHandle.ashx?method=GetUpdateUrl");
        public static string GetTip_Url = string.Format(m_BaseServerUrl + "helper/LogHandle.ashx?method=GetTipUrl");
        public static string GetUserInfo_Url = m_BaseServerUrl + "helper/LogHandle.ashx?method=GetUserInfo&0={0}&1={1}";
        public static string GetUserDefineInfo_Url = m_BaseServerUrl + "helper/LogHandle.ashx?method=GetUserDefineInfo&0={0}";
        public static string GetHouseInfo_Url = m_BaseServerUrl + "helper/LogHandle.ashx?method=GetHouseInfo&0={0}";
        /// <summary>
        /// Needs eight arguments, {0} to {7}.
        /// </summary>
        public static string SubmitWifiReport_Url = m_BaseServerUrl + "helper/LogHandle.ashx?method=SubmitWifiReport&0={0}&1={1}&2={2}&3={3}&4={4}&5={5}&6={6}&7={7}";
        /// <summary>
        /// The template does no escaping, so a value containing &amp; or = changes the query unless
        /// it is encoded before formatting.
        /// </summary>
        public static string Exception_url = m_BaseServerUrl + "helper/SUHelper.ashx?method=RecordErrorLog&url={0}&errorInfo={1}&time={2}";
        /// <summary>
        /// Fixed page under the base URL, which the base URL's comment says is used to check
        /// whether the Internet is reachable.
        /// </summary>
        public static string Check_ConnectUrl = string.Format("{0}text.html", m_BaseServerUrl);
        /// <summary>
        /// Needs eight arguments, {0} to {7}, and points at a .aspx page rather than the .ashx
        /// handlers.
        /// </summary>
        public static string QRCode_Url = m_BaseServerUrl + "SUHelper/SUControl.aspx?action=SubmitErrorRecord&0={0}&1={1}&2={2}&3={3}&4={4}&5={5}&6={6}&7={7}";

        /// <summary>
        /// Uses named query parameters; the six values are filled in the order of the placeholders.
        /// </summary>
        public static string SendLog_BaseUrl = m_BaseServerUrl + "helper/SUHelper.ashx?method=AddRecordLog&suAccountNO={0}&schoolCode={1}&type={2}&time={3}&ver={4}&suver={5}";

        public static string Request_CommentUrl = m_BaseServerUrl + "helper/SUHelper.ashx?method=IsReviews2&suAccountNO={0}&schoolCode={1}";

        public static string Submit_CommentUrl = m_BaseServerUrl + "helper/SUHelper.ashx?method=Reviews&suAccountNO={0}&schoolCode={1}&type={2}&id={3}";

        public static string SendRequest_UserOnlineUrl = m_BaseServerUrl + "helper/SUHelper.ashx?method=userOnline&suAccountNO={0}&schoolCode={1}";

        public static string SendRequest_ErrorCheckLogs = m_BaseServerUrl + "helper/SUHelper.ashx?method=AddCheckLog&0={0}&1={1}&2={2}&3={3}&4={4}&5={5}";

        /// <summary>
        /// Six arguments, filled in the order su, sc, ct, tp, tt, dt.
        /// </summary>
        public static string SendRequest_OperationLogs = m_BaseServerUrl + "helper/SUHelper.ashx?method=OperationLog&su={0}&sc={1}&ct={2}&tp={3}&tt={4}&dt={5}";

        /// <summary>
        /// Needs three arguments: id, code and ver.
        /// </summary>
        public static string SendRequestUserInfos_Url = m_BaseServerUrl + "helper/SUHelper.ashx?method=IPSchoolCode&id={0}&code={1}&ver={2}";

        /// <summary>
        /// File name for the locally saved user comment; m_CommentSendFaileInfo names the file for
        /// records that failed to send.
        /// </summary>
        public const string m_CommnetFileName = "m_UserCommentSaveInfo.ini";

        /// <summary>
        /// 发送失败的记录
        /// </summary>
        public const string m_CommentSendFaileInfo = "m_CommentSendFaileInfo.ini";

        /// <summary>
        /// 加密文件的码表
        /// </summary>
        public const string m_FileEncodeStr = "qwertyuiopasdfghjklzxcvbnmQWERTYUIOPASDFGHJKLZXCVBNM1234567890~!@#$%^&*()_+";



    }
}
