using System.Text;

namespace ZenveLin.NetDetect.WinControl
{
    /// <summary>
    /// 程序读写文本文件所用的编码
    /// </summary>
    public class EncodingHelper
    {
        public static Encoding GetEncoding()
        {
            // Writers given Encoding.UTF8 put a byte order mark first.
            return Encoding.UTF8;
        }
    }
}
