using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// Reads and writes one summary property of a structured-storage file through ole32.
    /// </summary>
    public class FileProperyHelper
    {
        /// <summary>
        /// 功能:设置文件的自定义属性
        /// </summary>
        /// <param name="filename">文件名称</param>
        /// <param name="msg">属性值</param>
        /// <param name="summaryType">属性类型</param>
        public static void SetProperty(string filename, string msg, SummaryPropId summaryType)
        {
            // Each MessageBox here is modal, so the write waits for the user at every step.
            MessageBox.Show("注意：在接下来的步骤中会依次出现1，2，3...等总共到9的数字提示 \r\n观察下在哪个提示后出现异常");
            IPropertySetStorage pPropertySetStorage = null;
            Guid IID_IPropertySetStorage = new Guid("0000013A-0000-0000-C000-000000000046");
            MessageBox.Show("1");
            // Opened read-write with exclusive sharing. The call needs the file not to be open
            // elsewhere; its failure code is thrown.
            Marshal.ThrowExceptionForHR((int)ole32.StgOpenStorageEx(filename,
                (uint)STGM.STGM_DIRECT | (uint)STGM.STGM_READWRITE | (uint)STGM.STGM_SHARE_EXCLUSIVE, 3, 0,
                   IntPtr.Zero, IntPtr.Zero, ref IID_IPropertySetStorage, ref pPropertySetStorage));
            MessageBox.Show("2");
            Guid FMTID_SummInfors = new Guid("F29F85E0-4FF9-1068-AB91-08002B27B3D9");
            IPropertyStorage pPropertyStorage = null;
            MessageBox.Show("3");
            try
            {
                // The existing set is opened so its other properties stay; Create with the create
                // flag would replace it.
                pPropertySetStorage.Open(ref FMTID_SummInfors, (uint)STGM.STGM_READWRITE | (uint)STGM.STGM_SHARE_EXCLUSIVE, out pPropertyStorage);
            }
            catch (COMException)
            {
                pPropertySetStorage.Create(ref FMTID_SummInfors, IntPtr.Zero, 0, 0x1012, ref pPropertyStorage);
            }
            MessageBox.Show("4");
            PropSpec propSpec = new PropSpec();
            // Kind 1 selects lookup by numeric ID, so Name_Or_ID carries the SummaryPropId value,
            // not a string pointer.
            propSpec.ulKind = 1;
            propSpec.Name_Or_ID = new IntPtr((int)summaryType);
            MessageBox.Show("5");
            PropVariant propVariant = new PropVariant();
            propVariant.FromObject(msg);
            MessageBox.Show("6");
            pPropertyStorage.WriteMultiple(1, ref propSpec, ref propVariant, 2);
            MessageBox.Show("7");
            // Nothing written is kept unless committed before release.
            pPropertyStorage.Commit(0);
            MessageBox.Show("8");
            // Both COM objects are released so the exclusive hold on the file ends.
            Marshal.ReleaseComObject(pPropertySetStorage);
            pPropertySetStorage = null;
            Marshal.ReleaseComObject(pPropertyStorage);
            pPropertyStorage = null;
            MessageBox.Show("9");
            GC.Collect();
        }

        /// <summary>
        /// 功能:读出文件的自定义属性
        /// </summary>
        /// <param name="filename">文件名称</param>
        /// <param name="summaryType">属性类型</param>
        /// <returns></returns>
        public static string GetProperty(string filename, SummaryPropId summaryType)
        {
            IPropertySetStorage pPropertySetStorage = null;
            Guid IID_IPropertySetStorage = new Guid("0000013A-0000-0000-C000-000000000046");
            // Reading also opens read-write and exclusive, so it has the same sharing requirement
            // as writing; its failure code is thrown.
            Marshal.ThrowExceptionForHR((int)ole32.StgOpenStorageEx(filename,
                (uint)STGM.STGM_DIRECT | (uint)STGM.STGM_READWRITE | (uint)STGM.STGM_SHARE_EXCLUSIVE, 3, 0,
                   IntPtr.Zero, IntPtr.Zero, ref IID_IPropertySetStorage, ref pPropertySetStorage));
            Guid FMTID_SummInfors = new Guid("F29F85E0-4FF9-1068-AB91-08002B27B3D9");
            IPropertyStorage pPropertyStorage = null;
            try
            {
                pPropertySetStorage.Open(ref FMTID_SummInfors, (uint)STGM.STGM_SHARE_EXCLUSIVE, out pPropertyStorage);
                PropSpec[] propSpec = new PropSpec[1];
                propSpec[0].ulKind = 1;
                propSpec[0].Name_Or_ID = new IntPtr((int)summaryType);
                PropVariant[] propVariant = new PropVariant[1];
                pPropertyStorage.ReadMultiple(1, propSpec, propVariant);
                // The value is read as a UTF-16 string pointer, so this only suits string-typed
                // properties. The variant's buffer is freed once copied.
                string value = Marshal.PtrToStringUni(propVariant[0].pointerValue);
                ole32.PropVariantClear(ref propVariant[0]);
                return value;
            }
            finally
            {
                // Released also when Open or ReadMultiple throws, so the exclusive hold on the
                // file ends.
                Marshal.ReleaseComObject(pPropertySetStorage);
                pPropertySetStorage = null;
                if (pPropertyStorage != null)
                    Marshal.ReleaseComObject(pPropertyStorage);
                pPropertyStorage = null;
            }
        }

    }
}
