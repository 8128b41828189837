namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 网络恢复后上报用户信息（InputHelper中保存的电话）及学校编码、版本（Setting.SendRequestUserInfos_Url）
    /// </summary>
    public class NetWorkUserInfoHelper
    {
        public static void ThreadSendUserInfoToServer()
        {
            // Runs on another thread; the caller does not wait, and the outcome is not reported
            // back.
            ThreadHelper.Run(SendUserInfoToServer);
        }

        static void SendUserInfoToServer()
        {
            // 没有输入过用户信息则不上报
            if (InputHelper.IsInputEmpty())
                return;
            bool isSuccess = false;
            StringHelper.HttpSend(string.Format(Setting.SendRequestUserInfos_Url, InputHelper.GetTelphone().ToUrlUTF8Encode(),
                SUHelper.College.ToUrlUTF8Encode(), versionHelper.GetAssemblyFileVersion().ToUrlUTF8Encode()), ref isSuccess);
        }
    }
}
