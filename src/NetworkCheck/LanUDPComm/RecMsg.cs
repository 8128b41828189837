using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace NetworkCheck.LanUDPComm
{
    /// <summary>
    /// 接收消息类
    /// </summary>
    public class RecMsg
    {
        /// <summary>
        /// 监听端口:不要随意更改，双方约定，突然更改须知会
        /// </summary>
        public int ListenPort { get; private set; }

        public event UDPDelegate.RecieveInfoSendBackMsgHandler OnRecieveInfoSendBackMsg;
        public event UDPDelegate.RecieveBackMsgHandler OnRecieveBackMsg;
        public event UDPDelegate.ExceptionHandler OnExceptionHandler;

        Socket m_socket;

        /// <summary>
        /// 构造函数: 开始监听
        /// </summary>
        /// <param name="listenPort">监听端口</param>
        public RecMsg(int listenPort)
        {
            this.ListenPort = listenPort;
            m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Several copies on one machine may all listen on the agreed port.
            m_socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            m_socket.Bind(new IPEndPoint(IPAddress.Any, listenPort));
            new Thread(Recieve) { IsBackground = true }.Start();
        }

        void Recieve()
        {
            byte[] buffer = new byte[MsgConfig.DefaultMaxPacketSize];
            while (true)
            {
                try
                {
                    EndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                    int length = m_socket.ReceiveFrom(buffer, ref remote);
                    byte[] data = new byte[length];
                    Array.Copy(buffer, data, length);
                    MsgData msg = SerializeHelper.Deserialize<MsgData>(data);
                    if (msg.IsEnd)
                    {
                        if (OnRecieveBackMsg != null) OnRecieveBackMsg(msg.Msg);
                    }
                    else if (OnRecieveInfoSendBackMsg != null)
                    {
                        // The asker sends from a socket it closes at once, so the answer goes to
                        // the agreed listen port at its address.
                        OnRecieveInfoSendBackMsg(msg.Msg, ((IPEndPoint)remote).Address, this.ListenPort);
                    }
                }
                catch (Exception ex)
                {
                    if (OnExceptionHandler != null) OnExceptionHandler("Recieve", ex);
                }
            }
        }
    }
}
