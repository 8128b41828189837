namespace CyreLin
{
    /// <summary>
    /// 鼠标事件类型
    /// </summary>
    public enum MouseEventType
    {
    }
}
