namespace CyreLin
{
    /// <summary>
    /// 带消息参数的事件
    /// </summary>
    public delegate void ExecuteBaseCodeEvent(BaseCode message);

    /// <summary>
    /// 无参数的事件
    /// </summary>
    public delegate void ExecuteNullParamsEvent();
}
