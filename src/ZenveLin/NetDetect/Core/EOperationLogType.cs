namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 操作日志类型，Stop必须在最后（有效类型都小于Stop）
    /// </summary>
    public enum EOperationLogType
    {
        /// <summary>
        /// Numbering starts at 1; the int value is what operation-log URLs send as tp.
        /// </summary>
        repairLogType = 1,
        Stop,
    }
}
