namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// SupplicantResult.ini 变化时的回调
    /// </summary>
    public delegate void IFileWatchLogicHandler(string msg);
}
