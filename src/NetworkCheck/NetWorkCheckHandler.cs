using ZenveLin.NetDetect.Core;

namespace NetworkCheck
{
    /// <summary>
    /// 一项网络检测
    /// </summary>
    public abstract class NetWorkCheckHandler
    {
        /// <summary>
        /// 向服务器标识信息
        /// </summary>
        public abstract string ID { get; }

        /// <summary>
        /// 检测说明
        /// </summary>
        public abstract string Des { get; }

        /// <summary>
        /// 故障名称
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Written as the last log field, so it may itself contain '|'.
        /// </summary>
        public abstract string Details { get; }

        public virtual bool IsShowQrCode()
        {
            return true;
        }

        /// <summary>
        /// true 表示检测通过
        /// </summary>
        public abstract bool StartCheck();

        public bool IsSuccessCheckState { get; private set; }

        public void ExcuteCheck()
        {
            IsSuccessCheckState = StartCheck();
            if (!IsSuccessCheckState)
            {
                NetWorkCheckList.WriteCheckLog(this);
            }
        }

        /// <summary>
        /// 未通过的检测结束本轮检测
        /// </summary>
        public bool IsBreak()
        {
            // Before the first ExcuteCheck the state is false, so an unrun check also reports a
            // break.
            return !IsSuccessCheckState;
        }

        /// <summary>
        /// 主动反馈给网管老师:记入延迟检测统计并发送
        /// </summary>
        public void SendToServer()
        {
            // Recorded first so the send that follows includes this entry.
            LogHelper.WriteNetWorkCheckDelayStatics(this.ID);
            ThreadHelper.Run(LogHelper.SendStaticsLog);
        }
    }
}
