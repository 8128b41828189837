/*
 * Chooses which diagnostic window to show and hands it to the main form. It also runs the
 * follow-up work once the network is back. StartCheckNetWork tries SU results and a ping first,
 * then a full check, whose results StartForm turns into a QR code URL plus an IP/GW/MAC/DNS log.
 * FormLockHelper works as a shared gate: auto-closing windows are refused while it is held, and
 * paths that give up release it. Last valid IP, gateway, MAC and DNS values are kept in ini files
 * to stand in for blank or invalid readings. SendHandlerAsyn then sends statistics, triggers the
 * comment pop-up and minimises the form.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using NetworkCheck;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// ui界面,逻辑控制类
    /// </summary>
    public class FormControlHelper
    {
        /// <summary>
        /// Last QR URL shown; StartCheckNetWork reopens it after a failed SU check, and
        /// ClearQRCodeUrl empties it once the network is back.
        /// </summary>
        private static string m_QRCodeUrl = "";

        private static string m_QRErrorInfo = "";

        public static string QRCodeUrl { get { return m_QRCodeUrl; } }

        public static string QRErrorInfo { get { return m_QRErrorInfo; } }

        public static void ClearQRCodeUrl()
        {
            m_QRCodeUrl = "";
            m_QRErrorInfo = "";
        }

        public static void SetQRCodeUrl(string url, string errorInfo)
        {
            m_QRCodeUrl = url;
            m_QRErrorInfo = errorInfo;
        }

        /// <summary>
        /// 显示二维码窗体
        /// </summary>
        /// <returns></returns>
        public static bool ShowQRCodeForm()
        {
            // No window while SU reports disconnected; otherwise the loading window is shown and
            // true is returned.
            if (SUHelper.IsDisconnect)
                return false;

            DebugHelper.WriteNetLog("ShowQRCodeForm");
            StartLoadingForm();

            return true;
        }

        public static bool StartCheckNetWork()
        {
            NetworkCheck.FileWatchLogicHandler.InitIniFileInfo();
            // On SU builds a failed SU check shows its description text if there is one, otherwise
            // reopens the stored QR URL. Both pass isAutoClose false, so they show even when the
            // lock is held.
            if (Setting.IsSUVersion)
            {
                if (!SUHelper.IsCheckSuccess && !StringHelper.IsNullOrWhiteSpace(SUHelper.Description))
                {
                    StartForm(SUHelper.Description, false, false);
                    return false;
                }
                else if (!SUHelper.IsCheckSuccess && !StringHelper.IsNullOrWhiteSpace(QRCodeUrl))
                {
                    StartQRForm(QRCodeUrl, QRErrorInfo, false);
                    return false;
                }
            }

            // The full check runs only when the ping test fails; a true result from the handler
            // means a problem was found and a window is shown. Returns true when nothing was
            // shown.
            if (!PingLogicHelper.StartNetWorkCheckResult())
            {
                List<string> lstInfo = new List<string>();
                List<string> errorInfo = new List<string>();
                string detailMsg = "";
                // Clears the previous error text before the new check fills it.
                NetworkCheck.Program.SetCheckErrorResult("");
                if (NetWorkCheckHelper.NetWorkCheckThreadHandler(lstInfo, ref detailMsg, ref errorInfo, false, false))
                {
                    StartForm(lstInfo, detailMsg, errorInfo, false, false);
                    return false;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Records isAutoClose for AutoCloseMainForm, restores the main form and embeds the window.
        /// An exception releases the lock so a later window can still be shown.
        /// </summary>
        private static void TransferForm(Form form,bool isAutoClose=true,bool isNetTestForm=false)
        {
            try
            {
                //如果锁没有加上去，可以直接加上
                //确保form 顶层显示
                if (FormLockHelper.IsLock == false)
                {
                    FormLockHelper.Lock();
                }
               
                DebugHelper.WriteNetLog("TransferForm show " + form.Text);
                // Last shown window wins: AutoCloseMainForm reads this after the connection
                // returns.
                IsAutoCloseFormWhenConnection = isAutoClose;
                NetworkCheck.Program.MainForm.MinimizedToNormal();
                
                NetworkCheck.Program.AddMainControl(form,isNetTestForm);
            }
            catch (Exception)
            {
                FormLockHelper.Release();
            }
        }


        /// <summary>
        /// Minimises the main form and releases both the form lock and the network lock so a new
        /// check can show a window.
        /// </summary>
        public static void ReleaseMainControl()
        {
            //关闭窗体的时候,释放锁，保证当前窗体退出
            NetworkCheck.Program.MainForm.NormalToMinimized(false, true);
            FormLockHelper.Release();
            NetWorkLockHelper.Release();
        }

        /// <summary>
        /// 显示二维码窗体
        /// </summary>
        /// <param name="info"></param>
        /// <param name="isAutoClose"></param>
        /// <param name="isCheckValid"></param>
        public static void StartForm(string info, bool isAutoClose = true, bool isCheckValid = true)
        {
            // The single message serves as both the check list and the error list.
            List<string> lstInfo = new List<string>() { info };
            StartForm(lstInfo, "", lstInfo, isAutoClose, isCheckValid);
        }

        /// <summary>
        /// HasNewFeature selects CheckForm or NetTestForm; both pass isAutoClose false, so the main
        /// form is not minimised automatically after reconnection.
        /// </summary>
        public static void StartLoadingForm(bool isJustshowTips = false)
        {
            if (NetworkCheck.FuncWindow.NetTestHelper.HasNewFeature == false)
            {

                NetworkCheck.FuncWindow.CheckForm form = new NetworkCheck.FuncWindow.CheckForm(isJustshowTips);
                TransferForm(form, false);
            }
            else
            {
                NetworkCheck.FuncWindow.NetTestForm form = NetworkCheck.FuncWindow.NetTestForm.CreateForm(isJustshowTips);
                TransferForm(form, false, true);
            }
        }

        /// <summary>
        /// 如果用户信息无效,则弹出用户信息窗体
        /// </summary>
        /// <returns></returns>
        private static bool IsInvalidSchoolCodeControl()
        {
            // When the school code is invalid, both locks are released before the school tips
            // window opens, so later checks are not blocked.
            if (UserInfoHelper.IsInvalidSchoolCode)
            {
                //释放锁
                FormLockHelper.Release();
                NetWorkLockHelper.Release();
                
                NetworkCheck.FuncWindow.FormHelper.ShowSchoolTipsForm();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 打开二维码窗体
        /// </summary>
        /// <param name="lstInfo"></param>
        /// <param name="strDetails"></param>
        /// <param name="errorInfo"></param>
        public static bool StartForm(List<string> lstInfo,string strDetails="",List<string> errorInfo = null, bool isAutoClose=true, bool isCheckValid=true)
        {
            // Auto-closing requests are refused while the lock is held, while isAutoClose false
            // always proceeds. Returns true even if the transfer threw, after releasing the lock.
            if (isAutoClose == true && FormLockHelper.IsLock == true)
                return false;

            FormLockHelper.Lock();
            try
            {
                TranferToQRCodeForm(lstInfo,strDetails,errorInfo,isAutoClose);
            }
            catch (System.Exception)
            {
                FormLockHelper.Release();
            }

            return true;
        }

        public static bool StartQRForm(string qrcodeUrl,string errorInfo,bool isAutoClose = true)
        {
            if (isAutoClose == true && FormLockHelper.IsLock == true)
                return false;

            FormLockHelper.Lock();
            try
            {
                TranferToQRCodeFormCoreOperation(qrcodeUrl, "", errorInfo,isAutoClose);
            }
            catch (System.Exception)
            {
                FormLockHelper.Release();
            }

            return true;
        }
        

        private static void TranferToQRCodeForm(List<string> lstInfo,string strDetails="", List<string> errorInfo = null, bool isAutoClose = true)
        {
            // An empty list, or a first entry of "0" while the network is available, means nothing
            // to show; the lock taken by StartForm is released here.
            if (isAutoClose == true && FormControlHelper.IsResetNetWorkCheck(lstInfo) == true)
            {
                //释放锁
                FormLockHelper.Release();
                return;
            }
            string strMac = "";
            string strTagMac = "";
            string strTagGWMac = "";
            string logInfo = GetLogRecordInfo(lstInfo, strDetails);
           
            string strUrl = UrlHelper.GetQRCodeUrl(strMac, strTagGWMac, strTagMac, lstInfo,logInfo);
            // A URL over 420 characters is rebuilt without the log part; the window still receives
            // the full logInfo.
            if (strUrl.Length > 420)
            {
                strUrl = UrlHelper.GetQRCodeUrl(strMac, strTagGWMac, strTagMac, lstInfo, "");
            }
            
            string strErrorInfo = SetQRErrorResult(errorInfo);

            TranferToQRCodeFormCoreOperation(strUrl,logInfo, strErrorInfo,isAutoClose, strDetails);
        }

        private static string SetQRErrorResult(List<string> errorInfo)
        {
            string strErrorInfo = "";
            if (errorInfo != null)
            {
                // The error strings are joined with "或者" ("or") and stored as the program's check
                // error result.
                strErrorInfo = UrlHelper.GetListString(errorInfo, "或者");
                NetworkCheck.Program.SetCheckErrorResult(strErrorInfo);
            }

            return strErrorInfo;
        }

        private static void TranferToQRCodeFormCoreOperation(string url,string info, string errorInfo,bool isAutoClose = true, string strLogdetails="")
        {
            // An invalid school code shows the tips window instead, and the QR URL is not stored.
            if (IsInvalidSchoolCodeControl() == true)
               return;

            SetQRCodeUrl(url, errorInfo);

            NetworkCheck.FuncWindow.Check.QRCodeForm form = new NetworkCheck.FuncWindow.Check.QRCodeForm(url, info, errorInfo, strLogdetails);
            FileClientHelper.WriteLog("弹出二维码窗体 " + info + " 待机:" + PowerHelper.SuspendTime+" 唤醒:"+ PowerHelper.ResumeTime);
            TransferForm(form,isAutoClose);
            
        }

        /// <summary>
        /// Returns "IP:{0}^GW:{1}^MAC:{2}^DNS:{3}" from the current adapters, with saved values
        /// standing in for blank or invalid ones. As a side effect it updates the ini files through
        /// GetRealCheckData.
        /// </summary>
        public static string GetLogRecordInfo(string m_checkLogInfo,string strDetails)
        {
            string strIp = "";
            string strGw = "";
            string strMac = "";
            string strDns = "";
            GetRealCheckDataString(ref strIp, ref strGw,ref strMac, ref strDns);

            return string.Format("IP:{0}^GW:{1}^MAC:{2}^DNS:{3}", new string[] { strIp, strGw, strMac,strDns });
            
        }

        /// <summary>
        /// Each part is followed by '^' and blank parts become empty. For example ("a", null, "b")
        /// gives "a^^b^".
        /// </summary>
        public static string GetDetailsCheckLogInfo(string logInfo,string detailInfo,string errorInfo)
        {
            System.Text.StringBuilder strBuild = new System.Text.StringBuilder();
            strBuild.AppendFormat("{0}^", (StringHelper.IsNullOrWhiteSpace(logInfo) ? "" : logInfo));
            strBuild.AppendFormat("{0}^", (StringHelper.IsNullOrWhiteSpace(detailInfo) ? "" : detailInfo));
            strBuild.AppendFormat("{0}^", (StringHelper.IsNullOrWhiteSpace(errorInfo) ? "" : errorInfo));

            return strBuild.ToString();
        }

        /// <summary>
        /// Called for its side effect of refreshing the saved address files; the returned string is
        /// discarded.
        /// </summary>
        public static void InitRealCheckDataForNetWorkInfo()
        {
            GetLogRecordInfo("", "");
        }

        static bool m_IsInitRealCheckDataForNetWorkCheckInfo = false;

        /// <summary>
        /// Refreshes the saved addresses once per run; the flag is a plain static field and is not
        /// locked.
        /// </summary>
        public static void InitRealCheckDataForNetWorkInfoStateControl()
        {
            if (m_IsInitRealCheckDataForNetWorkCheckInfo == true)
                return;

            m_IsInitRealCheckDataForNetWorkCheckInfo = true;
            InitRealCheckDataForNetWorkInfo();
        }

        /// <summary>
        /// Gathers every adapter's addresses. An adapter with no IP, gateway or DNS adds an empty
        /// entry so the lists stay aligned per adapter, and each list is then joined by
        /// UrlHelper.GetListCheckString.
        /// </summary>
        private static void GetRealCheckDataString(ref string ip,ref string gateway,ref string mac,ref string dns)
        {
            List<NetworkInfoClass> lstNetWorkInfo = new List<NetworkInfoClass>();
            NetWorkInfoHelper.GetTotalInfo(ref lstNetWorkInfo);
            
            List<string> ipLst = new List<string>();
            List<string> gatewayLst = new List<string>();
            List<string> macLst = new List<string>();
            List<string> dnsLst = new List<string>();

            foreach (var item in lstNetWorkInfo)
            {
                AddListDataInfo(ipLst, item.ipAddress);
                AddListDataInfo(gatewayLst, item.gatewayAddress);
                macLst.Add(item.macAddress);
                AddListDataInfo(dnsLst, item.dnsAddress);
            }

            string currentIp = UrlHelper.GetListCheckString(ipLst);
            string currentGateway = UrlHelper.GetListCheckString(gatewayLst);
            string currentMac = UrlHelper.GetListCheckString(macLst);
            string currentDns = UrlHelper.GetListCheckString(dnsLst);
            
          
              
            // With isShowOld true, blank or invalid current values are replaced by the last saved
            // ones.
            bool isShowOld = true;
            ip = GetRealCheckData(currentIp, "networkCheck_User_IPAddress.ini", isShowOld, isCheckIp:true);
            gateway = GetRealCheckData(currentGateway, "networkCheck_User_GateWayAddress.ini", isShowOld, isCheckIp:true);
            mac = GetRealCheckData(currentMac, "networkCheck_User_MacAddress.ini", isShowOld);
            dns = GetRealCheckData(currentDns, "networkCheck_User_DnsAddress.ini", isShowOld, isCheckIp: true);
        }

        private static void AddListDataInfo(List<string> baseLst, List<string> dataLst)
        {
            if (dataLst == null || dataLst.Count <= 0)
            {
                baseLst.Add("");
                return;
            }

            baseLst.AddRange(dataLst);
        }

        /// <summary>
        /// 获取真实有效的数据
        /// </summary>
        /// <param name="savefilename"></param>
        /// <param name="currentData"></param>
        /// <param name="isShowOld"></param>
        /// <returns></returns>
        private static string GetRealCheckData(string currentData, string savefilename, bool isShowOld = false, bool isCheckIp = false)
        {
            string bestData = StorageHelper.ReadFirstLine(savefilename);

            if (StringHelper.IsNullOrWhiteSpace(currentData))
            {
                if (!isShowOld) return "";
                return bestData;
            }

            if (isCheckIp==true)
            {
                string [] ipList = currentData.Split(new char[] {'_'}, StringSplitOptions.RemoveEmptyEntries);
                bool isErrorIp = true;
                foreach (string item in ipList)
                {
                    if (!item.StartsWith(NetWorkInfoHelper.C_ErrorStartIpAddress))
                    {
                        isErrorIp = false;
                        break;
                    }
                }

                if (isErrorIp == true)
                {
                    if (!isShowOld) return "";
                    return bestData;
                }
            }

            // Writes only on change, so repeated checks with the same addresses do not rewrite the
            // file.
            if (currentData != bestData)
            {
                StorageHelper.WriteLine(savefilename, false, currentData);
            }
            return currentData;
        }

        /// <summary>
        /// True (no window needed) for a null or empty list, or when the first result is "0" and
        /// the network is available.
        /// </summary>
        public static bool IsResetNetWorkCheck(List<string> lstInfo)
        {
            if (lstInfo == null || lstInfo.Count <= 0)
                return true;

            if (lstInfo[0]=="0" && NetWorkInfoHelper.IsNetworkAvailable())
            {
                return true;
            }

            return false;
        }

        #region 内部业务

        public static string GetLogRecordInfo(List<string> listCheck,string strDetails)
        {
            return GetLogRecordInfo(GetStrCheckLogInfo(listCheck),strDetails);
        }

        private static string GetStrCheckLogInfo(List<string> lstInfo)
        {
            return UrlHelper.GetListCheckString(lstInfo);
        }

        /// <summary>
        /// Blank log info does nothing. Otherwise it queues a statistics record and writes the
        /// comment marker, which a later PopUpForm uses to offer the comment pop-up.
        /// </summary>
        public static void QRCodeFormHandlerAsyn(string logInfo, string logDetails="",string errorInfo="")
        {
            if (StringHelper.IsNullOrWhiteSpace(logInfo))
            {
                return;
            }

            string strDetailCheckLog = GetDetailsCheckLogInfo(logInfo, logDetails, errorInfo);
            //网络统计
            QuantityStatisticsHelper.WriteQRCodeAsyn(strDetailCheckLog);

            //评论
            CommentHelper.AddRecordAsyn();
        }

        public static void InputInfoFormHandlerAsyn(string logInfo)
        {
            //判定性别年龄网络统计
            QuantityStatisticsHelper.WriteUserInfoAsyn(logInfo);
        }

        public static void SendHandlerAsyn()
        {
            ThreadHelper.Run(SendHandlerAsynCoreOperation);
        }

        /// <summary>
        /// Runs on a worker thread after reconnection; the steps run in order, some of them handing
        /// work on to further threads.
        /// </summary>
        private static void SendHandlerAsynCoreOperation()
        {
            BrokenTimeHelper.InitNetWorkTimeAsyn();
            //网络统计
            QuantityStatisticsHelper.SendAsyn();

            //评论
            CommentHelper.PopUpFormAsyn();
            //关闭主窗体
            AutoCloseMainForm();
            //初始化网络检测数据
            InitRealCheckDataForNetWorkInfoStateControl();
            //清空URL
            ClearQRCodeUrl();
            //检测未登录更新数据信息   
            NetworkCheck.Program.MainForm.InitNetVersionInfoThread();

            //线路数据收集
            DLLRepairHelper.RecordIpInfo();

            //上传检测日志
            NetworkCheck.NetWorkCheckList.SendCheckLog();

            //收集用户输入信息
            NetWorkUserInfoHelper.ThreadSendUserInfoToServer();
        }

        private static bool IsAutoCloseFormWhenConnection { get; set; }

        private static void AutoCloseMainForm()
        {
            // Minimises only a visible main form whose last window was shown with isAutoClose
            // true.
            if (NetworkCheck.Program.MainForm.IsVisible && IsAutoCloseFormWhenConnection)
            {
                NetworkCheck.Program.MainForm.NormalToMinimized(true, false);
            }
        }

        #endregion
    }
}
