/*
 * Sends the fixed Reconnection command over a named pipe and returns PipesSupport.Send's result.
 */
using System.IO.Pipes;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 管道通信辅助类
    /// </summary>
    public class PipesHelper
    {
        /// <summary>
        /// A full Windows pipe path, where the dot names the local machine.
        /// </summary>
        private const string pip_name = "\\\\.\\PIPE\\SU_DOCTOR_INTERFACE";//有拓展性
        private const string pip_cmd = "Reconnection";

        /// <summary>
        /// sdoctorcode.exe向su发送服务重连命令
        /// </summary>
        /// <returns></returns>
        public static bool SendSUReConnection()
        {
            return PipesSupport.Send(pip_name, pip_cmd);
        }

    }
}
