namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 评论类型：点赞、吐槽、忽略
    /// </summary>
    public enum ESubmitCommentType
    {
        /// <summary>
        /// Values are set explicitly, so reordering members keeps their numbers.
        /// </summary>
        good = 1,
        bad = 2,
        ignore = 3,
    }
}
