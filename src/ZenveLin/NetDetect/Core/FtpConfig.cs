namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// ftp配置
    /// </summary>
    public class FtpConfig
    {
     

        /// <summary>
        /// 服务器
        /// </summary>
        public string m_address { get; set; }

         /// <summary>
        /// 用户名
         /// </summary>
        public string m_username { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string m_password { get; set; }
    }
}
