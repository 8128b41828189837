/*
 * Decides whether to report frequent packet loss. It takes a loss percentage, either fixed in the
 * constructor or measured by PingLogicHelper when that value is zero, and treats only 51 to 99 as
 * worth reporting. Reports are then throttled through a one-line storage file holding "start
 * time|count". StartCheck returns false when a report should go out and stores the percentage in
 * _rate so that ID carries it.
 */
using System;
using ZenveLin.NetDetect.Core;
using System.Windows.Forms;


namespace NetworkCheck
{
    /// <summary>
    /// 网络卡，经常丢包
    /// </summary>
    public class NetWorkCheck_InternetDelay : NetWorkCheckHandler
    {
        public NetWorkCheck_InternetDelay(int rate)
        {
            // A rate of zero means no fixed rate, so StartCheck measures the rate on each call.
            this.m_currentRate = rate;
        } 

        int m_currentRate;

        /// <summary>
        /// 向服务器标识信息
        /// </summary>
        private string _id = "11";


        /// <summary>
        /// 向服务器标识信息
        /// </summary>
        private string _rate = "";


        public override string ID
        {
            get
            {
                // After a report at 60%, this gives "11_ (60%)"; before any report it is just
                // "11".
                return string.Format("{0}{1}", this._id, this._rate);
            }
        }

        public override string Des
        {
            get
            {
                return "连续Ping 15个外网（百度）出现50%以上(小于100%)丢包则主动反馈给网管老师进行报障";
            }
        }

        public override string Name
        {
            get
            {
                return "网络卡，经常丢包";
            }
        }


        public override string Details
        {
            get
            {
                return "";
            }
        }

        public override bool IsShowQrCode()
        {
            return false;
        }

        string m_StorageFileName = "NetWorkCheck_InternetDelay.ini";

        /// <summary>
        /// These set the throttle window: at most this many hours since the stored start time, and
        /// a cap on the stored count.
        /// </summary>
        int m_TimeDelayMaxHours = 2;
        int m_TimeDelayMaxCount = 5;


        public override bool StartCheck()
        {
           
            int rate = this.m_currentRate == 0 ? ZenveLin.NetDetect.Core.PingLogicHelper.NetWorkConnectionDelayRate():this.m_currentRate;

            // Both bounds are strict, so a total loss of 100 and exactly 50 are not reported.
            bool isReport = rate > 50 && rate < 100;

            // The && short-circuits, so the storage file is read and written only when the rate is
            // in the reporting range.
            bool isSend = isReport && IsSendDelayInfo();
            if (isSend)
            {
                this._rate = string.Format("_ ({0}%)", rate);
                
            } 
            return !isSend;
        }

        bool IsSendDelayInfo()
        {
            return WriteStorage();
        }

       

        /// <summary>
        /// With the stored count starting at 1, calls inside the window return true four more times
        /// while counting up to 5. The next call returns false and restarts the count at 1.
        /// </summary>
        bool WriteStorage()
        {
            string content = ReadStorage();
            if (StringHelper.IsNullOrWhiteSpace(content))
            {
                WriteStorage(InitStorageContent());
                return true;
            }

            int count = 0;
            DateTime startTime;

            string[] arrayContent = content.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // A missing field, an unparsable time or count, or a window older than
            // m_TimeDelayMaxHours starts a fresh window and allows the report.
            if (arrayContent.Length != 2 || !DateTime.TryParse(arrayContent[0], out startTime) || !int.TryParse(arrayContent[1], out count) || DateTime.Now > startTime.AddHours(this.m_TimeDelayMaxHours))
            {
                WriteStorage(InitStorageContent());
                return true;
            }

            if (count >= this.m_TimeDelayMaxCount)
            {
                WriteStorage(InitStorageContent());
                return false;
            }

            // This keeps the original start time, so the window is measured from the first report
            // and not from the latest one.
            WriteStorage(GetStorageContent(arrayContent[0], count + 1));

            return true;


        }

       

        string InitStorageContent()
        {
            return GetStorageContent(DateTimeHelper.GetDateTimeNowString(), 1);
        }


        string GetStorageContent(string strTime, int count)
        {
            return string.Format("{0}|{1}", strTime, count);
        }


        string ReadStorage()
        {
            return StorageHelper.ReadFirstLine(this.m_StorageFileName);
        }

        void WriteStorage(string content)
        {
            StorageHelper.WriteLine(m_StorageFileName, false, content);
        }

    }

  
     
}
