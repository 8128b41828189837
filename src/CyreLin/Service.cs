using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CyreLin
{
    /// <summary>
    /// 远程协助服务(被协助端)
    /// 连接端口: 协助端发 "CONNECT" 一行请求协助; 同意时回 "AGREE" 一行, 拒绝或结束时关闭连接;
    /// 协助端关闭连接(或发 "CLOSE" 一行)即结束协助.
    /// 屏幕端口: 已同意的协助端连上后, 每秒发一张屏幕图片(4字节网络序长度 + PNG),
    /// 直到协助端关闭它或协助结束.
    /// </summary>
    public class Service
    {
        const string RequestCode = "CONNECT";
        const string AgreeCode = "AGREE";
        const string CloseCode = "CLOSE";
        const int ScreenInterval = 1000;

        int m_port;
        int m_screenPort;
        object m_lock = new object();
        Socket m_client;
        Socket m_screen;
        string m_requestIP;

        /// <summary>
        /// 正在协助的地址
        /// </summary>
        public string uniqueIP;

        /// <summary>
        /// 上一个协助的地址
        /// </summary>
        public string BeforeIP;

        /// <summary>
        /// All four events are raised on the listener threads, outside m_lock, not on a UI thread.
        /// </summary>
        public event ExecuteBaseCodeEvent OnConnectRequestHandler;
        public event ExecuteNullParamsEvent OnCloseConnectHandler;
        public event ExecuteNullParamsEvent OnScreenSendHandler;
        public event ExecuteNullParamsEvent OnScreenCloseHandler;

        public Service(int port, int screenPort)
        {
            m_port = port;
            m_screenPort = screenPort;
        }

        /// <summary>
        /// 开始监听
        /// </summary>
        public void Run()
        {
            // Both listeners are started before either thread runs; Start throws if a port is
            // already in use.
            TcpListener listener = new TcpListener(IPAddress.Any, m_port);
            TcpListener screenListener = new TcpListener(IPAddress.Any, m_screenPort);
            listener.Start();
            screenListener.Start();
            new Thread(() => ListenConnect(listener)) { IsBackground = true }.Start();
            new Thread(() => ListenScreen(screenListener)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 同意协助
        /// </summary>
        public void AgreeConnection()
        {
            // Only acts while a CONNECT request is being served. Setting uniqueIP is what lets
            // that address through the screen port.
            lock (m_lock)
            {
                if (m_client == null) return;
                uniqueIP = m_requestIP;
                byte[] data = Encoding.UTF8.GetBytes(AgreeCode + "\n");
                m_client.Send(data);
            }
        }

        /// <summary>
        /// 拒绝或结束协助
        /// </summary>
        public void CloseConnection()
        {
            lock (m_lock)
            {
                if (m_client == null) return;
                // The socket is only shut down here. ServeConnect's ReadLine then ends, and
                // ListenConnect closes the socket and clears the state.
                m_client.Shutdown(SocketShutdown.Both);
            }
        }

        /// <summary>
        /// 一次处理一个协助端, 其余的在监听队列里等待
        /// </summary>
        void ListenConnect(TcpListener listener)
        {
            // One helper at a time: the next AcceptSocket runs only after ServeConnect returns.
            while (true)
            {
                Socket client = listener.AcceptSocket();
                try
                {
                    ServeConnect(client);
                }
                catch (IOException) { }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
                Socket screen;
                lock (m_lock)
                {
                    m_client = null;
                    client.Close();
                    // A connection that never sent CONNECT leaves m_requestIP null, so it ends
                    // without the close event.
                    if (m_requestIP == null) continue;
                    BeforeIP = m_requestIP;
                    m_requestIP = null;
                    uniqueIP = null;
                    screen = m_screen;
                    // Shutting down the screen socket makes its Poll return, which ends the image
                    // loop in ListenScreen.
                    if (screen != null) screen.Shutdown(SocketShutdown.Both);
                }
                if (OnCloseConnectHandler != null) OnCloseConnectHandler();
            }
        }

        void ServeConnect(Socket client)
        {
            StreamReader reader = new StreamReader(new NetworkStream(client), Encoding.UTF8);
            // The first line must be exactly CONNECT; otherwise the connection is closed with no
            // event.
            if (reader.ReadLine() != RequestCode) return;
            string ip = ((IPEndPoint)client.RemoteEndPoint).Address.ToString();
            lock (m_lock)
            {
                m_client = client;
                m_requestIP = ip;
            }
            // The request stays open from here until the helper closes the connection, sends
            // CLOSE, or CloseConnection shuts it down.
            if (OnConnectRequestHandler != null) OnConnectRequestHandler(new BaseCode { IP = ip });
            string line;
            // Lines other than CLOSE are ignored.
            while ((line = reader.ReadLine()) != null && line != CloseCode)
            {
            }
        }

        void ListenScreen(TcpListener listener)
        {
            while (true)
            {
                Socket screen = listener.AcceptSocket();
                string ip = ((IPEndPoint)screen.RemoteEndPoint).Address.ToString();
                lock (m_lock)
                {
                    // Before agreement uniqueIP is null, so every screen connection is refused.
                    // After it, only the agreed address is served.
                    if (ip != uniqueIP)
                    {
                        screen.Close();
                        continue;
                    }
                    m_screen = screen;
                }
                if (OnScreenSendHandler != null) OnScreenSendHandler();
                try
                {
                    // Poll waits up to ScreenInterval ms, given in microseconds. Any byte from the
                    // helper, or a close, makes the socket readable and stops the stream.
                    do
                    {
                        byte[] image = ScreenCapture.GetScreenImage();
                        // 4-byte big-endian length before each PNG; for example, 70000 bytes is
                        // sent as 00 01 11 70.
                        screen.Send(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(image.Length)));
                        screen.Send(image);
                    }
                    while (!screen.Poll(ScreenInterval * 1000, SelectMode.SelectRead));
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
                lock (m_lock)
                {
                    m_screen = null;
                    screen.Close();
                    // Recorded on every screen end, even while the assistance itself goes on.
                    BeforeIP = ip;
                }
                if (OnScreenCloseHandler != null) OnScreenCloseHandler();
            }
        }
    }
}
