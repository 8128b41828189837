using System;

namespace CyreLin
{
    /// <summary>
    /// 远程协助消息基类
    /// </summary>
    [Serializable]
    public class BaseCode
    {
        /// <summary>
        /// 发送方(协助端)地址
        /// </summary>
        public string IP { get; set; }
    }
}
