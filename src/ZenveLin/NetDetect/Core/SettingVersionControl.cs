using System;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// Version starts as Alone until a caller sets SU.
    /// </summary>
    public static class SettingVersionControl
    {
        private static string m_version = VersionType.Alone;

        public static string Version
        {
            get { return m_version; }
            // Any value other than SU, including galmera, is stored as Alone, so Version only ever
            // holds SU or Alone.
            set { m_version = value == VersionType.SU ? VersionType.SU : VersionType.Alone; }
        }
    }

    public class VersionType
    {
        public const string SU = "SU";
        public const string Alone = "Alone";
        public const string galmera = "galmera";
    }
}
