using System;
using System.Net;

namespace NetworkCheck.LanUDPComm
{
    /// <summary>
    /// 接收消息的事件
    /// </summary>
    public class UDPDelegate
    {
        /// <summary>
        /// 收到广播询问, ipAddress和port为回复的地址和端口
        /// </summary>
        public delegate void RecieveInfoSendBackMsgHandler(string msg, IPAddress ipAddress, int port);

        /// <summary>
        /// 收到回复
        /// </summary>
        public delegate void RecieveBackMsgHandler(string msg);

        /// <summary>
        /// 接收出错
        /// </summary>
        public delegate void ExceptionHandler(string funName, Exception ex);
    }
}
