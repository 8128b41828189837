namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 统计信息：在线程中交给LogHelper记录和发送
    /// </summary>
    public class QuantityStatisticsHelper
    {
        public static void WriteQRCodeAsyn(string logInfo)
        {
            ThreadHelper.Run(() => LogHelper.WriteQRCodeStatics(logInfo));
        }

        public static void WriteUserInfoAsyn(string logInfo)
        {
            ThreadHelper.Run(() => LogHelper.WriteUserInfoStatics(logInfo));
        }

        public static void SendAsyn()
        {
            // Two independent threads, so statistics and operation logs are sent in no fixed
            // order.
            ThreadHelper.Run(LogHelper.SendStaticsLog);
            ThreadHelper.Run(OperationLogHelper.Send);
        }
    }
}
