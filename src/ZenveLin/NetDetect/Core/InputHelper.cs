/*
 * Keeps the current user's name, phone, location and floor list, plus operator name and time, in
 * static fields shared process-wide, and exposes getters that return "" for blank values. Values
 * arrive only through InitInfo, called directly or by InitInputInfo after
 * FileHelper.GetQrCodeParames supplies them. A location is one "floor#dorm" string, built by
 * GetLocation(floor, dorm) and taken apart by SplitLocation, which GetFloor and GetRoom reuse on
 * each call. UserBaseInfo holds a name, phone and location and submits them over HTTP, then shows
 * either a result form or a warning box.
 */
using System;
using System.Windows.Forms;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 输入帮助类
    /// </summary>
    public class InputHelper
    {
        #region 变量定义

        //保存用户姓名的文件
        private const string Input_UserName_ini = "Input_UserName.ini";

        //保存用户电话的文件
        private const string Input_Telphone_ini = "Input_Telphone.ini";

        //保存用户地理位置的文件(用户区域,楼层\宿舍)
        //形式为1#1
        private const string Input_Location_ini = "Input_Location.ini";
        
        //保存用户楼号楼层的文件
        private const string Input_Floors_array_ini = "Input_Floors_array.ini";

        #endregion

        /// <summary>
        /// 楼号--》楼层
        /// </summary>
        /// <param name="floor">楼层</param>
        /// <param name="dorm">宿舍</param>
        /// <returns>Location</returns>
        public static string GetLocation(string floor, string dorm)
        {
            // Only when both parts are blank is "" returned; if just one is blank the separator
            // stays, so floor "3" with dorm "" gives "3#".
            if (StringHelper.IsNullOrWhiteSpace(floor) && StringHelper.IsNullOrWhiteSpace(dorm))
            {
                return "";
            }
            else
            {
                return String.Format("{0}#{1}", floor, dorm);
            }
        }

        /// <summary>
        /// 楼号--》楼层
        /// </summary>
        /// <param name="location">用户地理位置</param>
        /// <param name="floor">楼层</param>
        /// <param name="dorm">宿舍</param>
        public static void SplitLocation(string location, ref string floor, ref string dorm)
        {
            // Blank input clears both outputs.
            if (StringHelper.IsNullOrWhiteSpace(location))
            {
                floor = "";
                dorm = "";
                return;
            }
            // Outputs are written only for parts that exist: "5" sets floor to "5" and leaves dorm
            // as the caller passed it, and "1#2#3" gives floor "1" and dorm "2".
            string[] parts = location.Split('#');
            if (parts.Length > 0)
            {
                floor = parts[0];
            }
            if (parts.Length > 1)
            {
                dorm = parts[1];
            }
        }
        
        /// <summary>
        /// 输入为空
        /// </summary>
        /// <returns>判断是否需要输入</returns>
        public static bool IsInputEmpty()
        {
            // Only the phone decides whether input is still needed.
            return StringHelper.IsNullOrWhiteSpace(GetTelphone());
        }

        /// <summary>
        /// 操作人为空
        /// </summary>
        /// <returns>判断是否添加备注</returns>
        public static bool IsCommentEmpty()
        {
            return StringHelper.IsNullOrWhiteSpace(GetOperName());
        }

        /// <summary>
        /// 初始化 用户ID 电话 地理位置
        /// </summary>
        /// <param name="name">用户姓名</param>
        /// <param name="telphone">电话号码</param>
        /// <param name="location">地理位置</param>
        /// <param name="floorArray">楼层的数组</param>
        public static void InitInfo(string name, string telphone, string location, string floorArray = "", string opername = "", string opertime = "")
        {
            // These four are overwritten on every call, even with blanks, while operator name and
            // time change only when a non-blank value is given.
            m_UserName = name;
            m_UserPhone = telphone;
            m_UserLocation = location;
            m_UserFloorArray = floorArray;
            if (!StringHelper.IsNullOrWhiteSpace(opername))
            {
                m_operName = opername;
            }
            if (!StringHelper.IsNullOrWhiteSpace(opertime))
            {
                m_operTime = opertime;
            }
        }

        /// <summary>
        /// 输入数据初始化其他信息
        /// </summary>
        public static void InitInputInfo()
        {
            string location = "";
            string telphone = "";
            string name = "";
            FileHelper.GetQrCodeParames(ref location, ref name, ref telphone);
            //文件不存在   文件中不涉及数据
            if (StringHelper.IsNullOrWhiteSpace(location)
                && StringHelper.IsNullOrWhiteSpace(telphone)
                && StringHelper.IsNullOrWhiteSpace(name))
            {
                // If all three are blank, earlier values stay; otherwise InitInfo replaces them
                // and, with floorArray defaulting to "", clears the floor list while keeping the
                // operator details.
                return;
            }

            InitInfo(name, telphone, location);
            // The file is removed only after values were found and stored.
            FileHelper.DeleteFile("networkCheck_userLocation.ini");
        }

        public static string GetUserName()
        {
            // Null or blank fields come back as "", so callers never get null; the other getters
            // follow the same rule.
            if (!StringHelper.IsNullOrWhiteSpace(m_UserName))
            {
                return m_UserName;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获取电话信息
        /// </summary>
        /// <returns></returns>
        public static string GetTelphone()
        {
            if (!StringHelper.IsNullOrWhiteSpace(m_UserPhone))
            {
                return m_UserPhone;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获取地理位置信息
        /// </summary>
        /// <returns></returns>
        public static string GetLocation()
        {
            if (!StringHelper.IsNullOrWhiteSpace(m_UserLocation))
            {
                return m_UserLocation;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获取楼层信息
        /// </summary>
        /// <returns></returns>
        public static string GetFloor()
        {
            string floor = "";
            string room = "";
            SplitLocation(GetLocation(), ref floor, ref room);
            return floor;
        }

        /// <summary>
        /// 楼层宿舍信息
        /// </summary>
        /// <returns></returns>
        public static string GetRoom()
        {
            string floor = "";
            // The locals start as "" because SplitLocation leaves dorm untouched when there is no
            // '#', so GetRoom returns "" for a location like "5".
            string room = "";
            SplitLocation(GetLocation(), ref floor, ref room);
            return room;
        }

        /// <summary>
        /// 解析场景内存 并获取场景数组
        /// </summary>
        /// <returns></returns>
        public static string[] GetFloorArray()
        {
            if (StringHelper.IsNullOrWhiteSpace(m_UserFloorArray))
            {
                return new string[0];
            }
            // Empty entries are dropped but spaces are not trimmed: "1,,2," gives "1" and "2",
            // while "1, 2" gives "1" and " 2".
            return m_UserFloorArray.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// 获取操作人
        /// </summary>
        /// <returns></returns>
        public static string GetOperName()
        {
            if (!StringHelper.IsNullOrWhiteSpace(m_operName))
            {
                return m_operName;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获取操作时间
        /// </summary>
        /// <returns></returns>
        public static string GetOperTime()
        {
            if (!StringHelper.IsNullOrWhiteSpace(m_operTime))
            {
                return m_operTime;
            }
            else
            {
                return "";
            }
        }

        #region 变量定义

        /// <summary>
        /// Process-wide state written only by InitInfo and read by the getters above.
        /// </summary>
        private static string m_UserName = "";

        private static string m_UserPhone = "";

        private static string m_UserLocation = "";

        /// <summary>
        /// Raw comma-separated text, split on demand by GetFloorArray.
        /// </summary>
        static string m_UserFloorArray = "";

        static string m_operName = "";

        static string m_operTime = "";

        #endregion


    }

    /// <summary>
    /// 用户基本信息类
    /// </summary>
    public class UserBaseInfo
    {
        /// <summary>
        /// Public fields set by the constructor and sent unchanged by Send.
        /// </summary>
        public string userName;//用户姓名
        public string userPhone;//电话号码
        public string userLocation;//地理位置
        
        public UserBaseInfo(string name, string phone, string location)
        {
            userName = name;
            userPhone = phone;
            userLocation = location;
        }

        /// <summary>
        /// 上报用户数据
        /// </summary>
        public void Send()
        {
            // Starts false, so the submission counts as failed unless HttpSend sets it to true.
            bool isSuccess = false;
            StringHelper.HttpSend(UrlHelper.GetSubmitUserInfoUrl(userName, userPhone, userLocation), ref isSuccess);
            //报错提示
            if (isSuccess)
            {
                // Success shows the result form through FormHelper; failure shows a warning asking
                // the user to resubmit, and nothing is retried.
                NetworkCheck.FuncWindow.FormHelper.ShowInputResultInvoke();
            }
            else
            {
                MessageBox.Show("个人信息保存失败!请重新提交!", "提交失败", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
