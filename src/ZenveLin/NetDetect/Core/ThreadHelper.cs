using System.Management;
using System.Web;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 线程帮助类
    /// </summary>
    public class ThreadHelper
    {
        /// <summary>
        /// 线程运行
        /// </summary>
        /// <param name="handler">线程处理委托</param>
        public static void Run(System.Threading.ThreadStart handler)
        {
            // The thread is a foreground thread by default, so while it runs it keeps the process
            // alive.
            System.Threading.Thread threadTask = new System.Threading.Thread(handler);
            threadTask.Start();
        }

        /// <summary>
        /// 线程睡眠
        /// </summary>
        /// <param name="time"></param>
        public static void Sleep(int time)
        {
            // Blocks the calling thread for the given number of milliseconds.
            System.Threading.Thread.Sleep(time);
        }

        /// <summary>
        /// 线程运行
        /// </summary>
        /// <param name="handler">线程处理委托</param>
        /// <param name="param">线程参数</param>
        public static void Run(System.Threading.ParameterizedThreadStart handler, object param)
        {
            System.Threading.Thread threadTask = new System.Threading.Thread(handler);
            // The parameter reaches the handler as object and must be cast back there.
            threadTask.Start(param);
        }
    }
}
