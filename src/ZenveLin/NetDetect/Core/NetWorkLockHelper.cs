namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 网络检测锁：检测进行中时加锁
    /// </summary>
    public class NetWorkLockHelper
    {
        /// <summary>
        /// volatile so a write on one thread is seen by readers on others; no lock is taken.
        /// </summary>
        static volatile bool m_isLock = false;

        public static bool IsLock
        {
            get { return m_isLock; }
        }

        public static void Lock()
        {
            m_isLock = true;
        }

        public static void Release()
        {
            m_isLock = false;
        }
    }
}
