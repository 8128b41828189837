using NetworkCheck.FuncWindow;
using NetworkCheck.Remote;
using ZenveLin.NetDetect.Core;

namespace NetworkCheck
{
    /// <summary>
    /// 主窗体启动时开启的各项功能
    /// </summary>
    public static class InitControle
    {
        /// <summary>
        /// GetRandomTime() is multiplied by 1000, so it counts seconds and the first automatic test
        /// waits that many milliseconds.
        /// </summary>
        public static void InitMainForm()
        {
            //局域网内交换学校代码
            UDPHelper.Init();
            //远程协助
            RemoteHelper.Init();
            //电源休眠、唤醒事件
            PowerHelper.Init();
            //网关IP和MAC：先读取记录，再重新获取
            ARPHelper.InitFileInfo();
            // The saved gateway IP and MAC are loaded first so they can be used while this refresh
            // is still running.
            ARPHelper.ThreadInitInfo();
            //网卡流量监控
            NetWorkCardFlowHelper.ThreadRunFlowCheck();
            //知识库
            KnowledgeHelper.ThreadInit();
            //定时测速
            NetTestHelper.AutoDetectInTime(NetTestHelper.GetRandomTime() * 1000);
            //重发未发送成功的测速结果
            ThreadHelper.Run(NetTestHelper.NetTestResend);
            //监控认证客户端的结果文件
            FileWatchLogicHandler.StartWatch();
            //检测版本更新
            ThreadHelper.Run(UpdateFiles.NetWorkCheckUpdate);
        }
    }
}
