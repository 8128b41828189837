namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 统计日志类型，以数值作为上报的type
    /// </summary>
    public enum ELogType
    {
        /// <summary>
        /// These numbers are sent as the report type, so existing members must keep their values.
        /// </summary>
        InputInfoForm = 1,
        QRCodeForm = 2,
        EveryDelayCheck = 3,
    }
}
