/*
 * Debug-only error reporting: exception details are turned into text and shown in a modal error
 * box titled "BugHelper". Every public entry point has [Conditional("DEBUG")]. In builds without
 * that symbol, the compiler removes those calls at the call site, along with the evaluation of
 * their arguments.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace CyreLin
{
    public class RemoteDebugHelper
    {
        // Private Member

        private static String GetExceptionString(Exception ex)
        {
            // A null exception gives an empty string, so ExceptionShow can pass a missing
            // InnerException without adding any text for it.
            if (ex != null)
            {
                return String.Format("\r\n{0}\r\n\r\n{1}\r\n\r\n{2}\r\n\r\n{3}\r\n\r\n{4}", 
                    ex.Message, 
                    ex.Source, 
                    ex.StackTrace,
                    ex.TargetSite,
                    ex.HelpLink);
            }

            return "";
        }

        #region 通知显示信息对话框

        /// <summary>
        /// 显示消息
        /// </summary>
        /// <param name="msg"></param>
        [Conditional("DEBUG")]
        private static void MessageBoxShow(String msg)
        {
            MessageBox.Show(msg, "BugHelper", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 显示消息
        /// </summary>
        /// <param name="msg"></param>
        [Conditional("DEBUG")]
        public static void MessageShow(String msg)
        {
        }

        #endregion

        #region 通知异常信息对话框

        /// <summary>
        /// 显示转换后异常字符串
        /// </summary>
        /// <param name="strSource"></param>
        /// <param name="ex"></param>
        [Conditional("DEBUG")]
        public static void ExceptionShow(string strSource, Exception ex)
        {
            // The text is the source label, then the outer exception, then its inner exception.
            // Only one level of inner exception is included; deeper ones are left out.
            MessageBoxShow(String.Format("{0}{1}{2}",
                strSource,
                GetExceptionString(ex),
                GetExceptionString(ex.InnerException)));
        }

        /// <summary>
        /// 显示转换后异常字符串
        /// </summary>
        /// <param name="ex"></param>
        [Conditional("DEBUG")]
        public static void ExceptionShow(Exception ex)
        {
        }

        #endregion
    }
}
