/*
 * Sends text messages as UDP datagrams over IPv4. Each message is wrapped in a MsgData object,
 * serialized through SerializeHelper, and sent either as a broadcast to the local network on the
 * port fixed at construction, or as a unicast to a given address and port. Each send opens its own
 * socket and disposes it once the datagram is sent, so the port is the only state kept between
 * calls.
 */
using ZenveLin.NetDetect.Core;
using System;
using System.Net;
using System.Net.Sockets;

namespace NetworkCheck.LanUDPComm
{
    /// <summary>
    /// 发送消息类
    /// </summary>
    public class SendMsg
    {
        /// <summary>
        /// 监听端口:不要随意更改，双方约定，突然更改须知会
        /// </summary>
        public int ListenPort { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="listenPort">监听端口</param>
        public SendMsg(int listenPort )
        {
            this.ListenPort = listenPort;
        }

        /// <summary>
        /// 发送广播消息
        /// </summary>
        /// <param name="msg">消息体</param>
        public void SendBroadcast(string msg)
        {
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                var remote = new IPEndPoint(IPAddress.Broadcast, this.ListenPort);
                // IsEnd is left at its default of false here, unlike in unicast messages.
                var data = SerializeHelper.Serialize<MsgData>(
                new MsgData
                {
                  
                    Msg = msg,
                });
                // The Broadcast option must be set before sending to the broadcast address, or
                // SendTo fails.
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1); //设置值
                socket.SendTo(data, remote);
            }
        }

        /// <summary>
        /// 发送单播消息
        /// </summary>
        /// <param name="msg">消息体</param>
        /// <param name="ipAddress">目标地址</param>
        /// <param name="port">目标端口</param>
        public void SendSingle(string msg, IPAddress ipAddress, int port)
        {
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                var remote = new IPEndPoint(ipAddress, port);
                // Every unicast message is marked as an ending message.
                var data = SerializeHelper.Serialize<MsgData>(
                new MsgData
                {
                    Msg = msg,
                    IsEnd = true
                });
                // If serialization yields null or no bytes, nothing is sent and the method simply
                // returns.
                if (data == null || data.Length <= 0) return;
                socket.SendTo(data, remote);
            }
        }
    }

    [Serializable]
    public class MsgData
    { 
        /// <summary>
        /// 消息体
        /// </summary>
        public string Msg { get; set; }

        /// <summary>
        /// 是否为结束消息
        /// </summary>
        public bool IsEnd { get; set; }

    }

    public class MsgConfig
    {
        /// <summary>
        /// 监听端口
        /// </summary>
        public const int ListenPort = 9050;

        /// <summary>
        /// 发送包的最大值
        /// </summary>
        public const int DefaultMaxPacketSize = 1024;

        /// <summary>
        /// 广播信息
        /// </summary>
        public const string BroadCastMsg = "SchoolCode";
        
    }
}
