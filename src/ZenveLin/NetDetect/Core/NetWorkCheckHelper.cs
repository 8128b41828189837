/*
 * Runs the configured network checks, one run at a time. It either ends quietly or opens the
 * result form with the failing check IDs and names. StartCheck claims NetWorkLockHelper's lock,
 * and NetWorkCheckThreadHandler then walks the checks. This class releases the lock only when
 * there is nothing to show.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NetworkCheck;

namespace ZenveLin.NetDetect.Core
{
    public class NetWorkCheckHelper
    {
        private static object m_startCheckObj = new object();
        public static void StartCheckAsyn()
        {
            ThreadHelper.Run(StartCheck);
        }
        public static void StartCheck()
        {
            // Checked once without the monitor for a fast exit and again inside it, so two threads
            // cannot both take the lock.
            if (NetWorkLockHelper.IsLock == true)
            {
                return;
            }
            lock (m_startCheckObj)
            {
                if (NetWorkLockHelper.IsLock)
                {
                    return;
                }
                NetWorkLockHelper.Lock();
            }
            List<string> lstInfo = new List<string>();
            List<string> errorInfo = new List<string>();
            string m_recordDetails = "";
            if (NetWorkCheckThreadHandler(lstInfo, ref m_recordDetails, ref errorInfo) == false)
            {
                ResultTipsOk();
                return;
            }
            FormControlHelper.StartForm(lstInfo, m_recordDetails, errorInfo);
        }

        private static void ResultTipsOk()
        {
            NetWorkLockHelper.Release();
        }

        /// <summary>
        /// Returns true only when a failing check was added to lstInfo but not to successCheckIds.
        /// That happens when its IsBreak was true or an exception cut it short, because every other
        /// failing check lands in both lists. With isSendToServer set, the first failing check that
        /// shows no QR code is sent to the server and the run ends with false.
        /// </summary>
        public static bool NetWorkCheckThreadHandler(List<string> lstInfo, ref string m_recordDetails, ref List<string> errorInfo, bool isSendToServer = true,bool isAutoCheck  = true)
        {
            List<string> successCheckIds = new List<string>();
            List<string> checkedIDs = new List<string>();
            foreach (var handler in NetworkCheck.NetWorkCheckList.GetList(isAutoCheck))
            {
                try
                {
                    handler.ExcuteCheck();
                    checkedIDs.Add(handler.ID);
                    if (handler.IsSuccessCheckState)
                    {
                        continue;
                    }
                    // Each failing check overwrites the details, so the last one recorded wins.
                    m_recordDetails = handler.Details;
                    if (isSendToServer && !handler.IsShowQrCode())
                    {
                        handler.SendToServer();
                        return false;
                    }
                    {
                        lstInfo.Add(handler.ID.ToString());
                        errorInfo.Add(handler.Name);
                        if (handler.IsBreak())
                        {
                            break;
                        }
                        successCheckIds.Add(handler.ID);
                    }
                }
                catch (Exception)
                {
                }
                // The pause follows only failing checks that neither return nor break, and checks
                // that threw; continue after a passing check skips it.
                ThreadHelper.Sleep(100);
            }
            if (lstInfo.Count <= 0)
            {
                return false;
            }
            if (successCheckIds.Count == lstInfo.Count)
            {
                return false;
            }
            // Prefixes the details with the checked IDs, passed through UrlHelper.GetListString
            // with a | separator, and then an underscore. A check whose ExcuteCheck threw is not
            // among them.
            m_recordDetails = string.Format("{0}_{1}", UrlHelper.GetListString(checkedIDs,"|"), m_recordDetails);
            return true;
        }
    }
}
