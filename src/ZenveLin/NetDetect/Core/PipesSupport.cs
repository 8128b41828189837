using System;
using System.IO.Pipes;
using System.Text;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 命名管道客户端：向SU发送命令
    /// </summary>
    public class PipesSupport
    {
        const string m_pipePrefix = "\\\\.\\PIPE\\";
        const int m_connectTimeout = 3000;

        /// <summary>
        /// pipeName 为 \\.\PIPE\名称 或 名称；连接不上或写入失败返回false
        /// </summary>
        public static bool Send(string pipeName, string cmd)
        {
            // Strips the \\.\PIPE\ prefix case-insensitively; the client constructor takes the
            // bare name with server ".".
            string name = pipeName.StartsWith(m_pipePrefix, StringComparison.OrdinalIgnoreCase) ? pipeName.Substring(m_pipePrefix.Length) : pipeName;
            try
            {
                using (NamedPipeClientStream client = new NamedPipeClientStream(".", name, PipeDirection.Out))
                {
                    // Waits up to 3 s for the server; a timeout throws and yields false.
                    client.Connect(m_connectTimeout);
                    // Sent as raw UTF-8 bytes with no length prefix or terminator.
                    byte[] data = Encoding.UTF8.GetBytes(cmd);
                    client.Write(data, 0, data.Length);
                    client.Flush();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
