/*
 * Records when Windows last suspended and resumed, and tells callers whether freshly collected
 * data can be used yet. Init subscribes SystemEvents_PowerModeChanged to
 * SystemEvents.PowerModeChanged. Until Init runs, both timestamps stay at
 * DateTimeHelper.DefaultTime, and each extra call to Init adds another subscription. IsValid(true)
 * is false while a suspend is recorded. Otherwise it is true only once
 * BrokenTimeHelper.PowerChangeDelayMinute minutes have passed since ResumeTime. IsValid(false) is
 * always true.
 */
using Microsoft.Win32;
using System;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 电源管理类
    /// </summary>
    public class PowerHelper
    {
        #region 属性字段

        /// <summary>
        /// 从睡眠中唤醒时间
        /// </summary>
        private static DateTime _ResumeTime = DateTimeHelper.DefaultTime;

        /// <summary>
        /// 从睡眠中唤醒时间
        /// </summary>
        public static DateTime ResumeTime
        {
            get
            {
                return _ResumeTime;
            }
        }

        /// <summary>
        /// 进入休眠时间
        /// </summary>
        private static DateTime _SuspendTime = DateTimeHelper.DefaultTime;

        /// <summary>
        /// 进入休眠时间
        /// </summary>
        public static DateTime SuspendTime
        {
            get
            {
                return _SuspendTime;
            }
        }

        #endregion

        /// <summary>
        /// 数据是否在有效期内
        /// </summary>
        /// <param name="isAutoCheck">是否自动检测</param>
        /// <returns></returns>
        public static bool IsValid(bool isAutoCheck = true)
        {
            // 当为自动检测的时候，需要根据电源状态判断数据是否有效
            if (isAutoCheck)
                // 睡眠时间 必须当前为初始化状态 才检测非上次唤醒时间
                return SuspendTime == DateTimeHelper.DefaultTime ?
                    ResumeTime.AddMinutes(BrokenTimeHelper.PowerChangeDelayMinute) <= DateTime.Now
                    : false;
            else return true;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init()
        {
            // 注册电源状态转换事件
            SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
        }

        /// <summary>
        /// 系统电源状态转换触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            // Only Suspend and Resume are handled; StatusChange and any other mode leave both
            // timestamps unchanged.
            switch (e.Mode)
            {
                case PowerModes.Suspend:
                    _SuspendTime = DateTime.Now;
                    FileClientHelper.WriteLog("系统休眠");
                    break;
                case PowerModes.Resume:
                    _ResumeTime = DateTime.Now;
                    // Resetting the suspend stamp is what lets IsValid pass again. For example,
                    // with a 5-minute delay, a resume at 10:00 gives false until 10:05.
                    _SuspendTime = DateTimeHelper.DefaultTime;
                    FileClientHelper.WriteLog("系统唤醒");
                    break;
            }
        }
    }
}
