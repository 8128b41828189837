using ZenveLin.NetDetect.Core;

namespace NetworkCheck
{
    /// <summary>
    /// 认证客户端结果文件（SupplicantResult.ini）的处理
    /// </summary>
    public static class FileWatchLogicHandler
    {
        public static void StartWatch()
        {
            FileWatchLogicHelper.StartWatch(OnSupplicantResultChanged);
        }

        /// <summary>
        /// 结果文件变化：重新读取，认证失败时弹出检测窗体（主动断开时不弹出）
        /// </summary>
        private static void OnSupplicantResultChanged(string msg)
        {
            // SUHelper.Result and IsCheckSuccess are read after this re-read, so they reflect the
            // changed file.
            FileWatchLogicHelper.ReadWatchFiles();
            // An empty result, meaning nothing has been written yet, does not open the form.
            if (!StringHelper.IsNullOrWhiteSpace(SUHelper.Result) && !SUHelper.IsCheckSuccess)
            {
                Program.MainStart_PopUpQRCodeForm();
            }
        }

        public static void InitIniFileInfo()
        {
            FileWatchLogicHelper.ReadWatchFilesBaseInfo();
        }
    }
}
