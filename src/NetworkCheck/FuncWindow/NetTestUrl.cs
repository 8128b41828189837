namespace NetworkCheck.FuncWindow
{
    /// <summary>
    /// 测速网址
    /// </summary>
    public class NetTestUrl
    {
        /// <summary>
        /// The fourth argument is always string.Empty where the list is built and is not kept.
        /// </summary>
        public NetTestUrl(string name, string url, string type, string extra)
        {
            Name = name;
            Url = url;
            Type = type;
        }

        public string Name { get; private set; }

        public string Url { get; private set; }

        /// <summary>
        /// NetTestHelper.HTTPTYPE or NetTestHelper.DOWNLOADTYPE
        /// </summary>
        public string Type { get; private set; }
    }
}
