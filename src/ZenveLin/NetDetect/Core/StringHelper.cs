using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 字符串及HTTP请求帮助类
    /// IsNullOrWhiteSpace 和 HttpSend 也作为string的扩展方法调用
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// HttpSend 的超时时间（毫秒）
        /// </summary>
        const int m_defaultTimeout = 10000;

        public static bool IsNullOrWhiteSpace(this string str)
        {
            return string.IsNullOrWhiteSpace(str);
        }

        /// <summary>
        /// 请求url，返回服务器应答；isSuccess为请求是否成功，失败时返回""
        /// </summary>
        public static string HttpSend(this string url, ref bool isSuccess)
        {
            string result = "";
            // postData is "", so this is always a GET with the 10 s timeout.
            isSuccess = HttpSendCoreOperation(url, ref result, "", m_defaultTimeout);
            return result;
        }

        /// <summary>
        /// 请求url，result为服务器应答；postData为空时GET，否则以POST发送postData
        /// </summary>
        /// <param name="timeout">超时时间（毫秒）</param>
        /// <returns>请求是否成功</returns>
        public static bool HttpSendCoreOperation(string url, ref string result, string postData, int timeout)
        {
            // Reset first so a failure leaves "" rather than the caller's old value.
            result = "";
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                // Timeout bounds connecting and getting the response; ReadWriteTimeout bounds each
                // stream read or write.
                request.Timeout = timeout;
                request.ReadWriteTimeout = timeout;
                // Whitespace-only postData also means GET.
                if (!IsNullOrWhiteSpace(postData))
                {
                    byte[] data = Encoding.UTF8.GetBytes(postData);
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    // Length of the UTF-8 bytes, not the string; they differ for non-ASCII text.
                    request.ContentLength = data.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                    }
                }
                // A non-2xx status throws WebException and ends in the catch, returning false.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        result = reader.ReadToEnd();
                    }
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// 获取服务器文本，去掉首尾空白（如版本号）
        /// </summary>
        public static bool GetServerResponse(string url, ref string result, int timeout)
        {
            string response = "";
            if (!HttpSendCoreOperation(url, ref response, "", timeout))
                return false;
            result = response.Trim();
            return true;
        }

        /// <summary>
        /// 获取服务器文本，按行返回，空行去掉
        /// </summary>
        public static bool GetServerResponse(string url, ref List<string> lines, int timeout)
        {
            string response = "";
            if (!HttpSendCoreOperation(url, ref response, "", timeout))
                return false;
            // A trailing newline adds no empty last line; whitespace-only lines are kept.
            lines = new List<string>(response.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries));
            return true;
        }
    }
}
