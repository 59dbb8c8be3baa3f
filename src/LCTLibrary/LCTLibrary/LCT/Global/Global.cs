namespace LCT.Global
{
    /// <summary>
    /// The members take values by declaration order: NOLOADMODE is 0 and LINK is 1.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// 带载连接模式
        /// </summary>
        public enum CurWorkMode
        {
            /// <summary>
            /// 普通模式
            /// </summary>
            NOLOADMODE,
            /// <summary>
            /// 级联模式
            /// </summary>
            LINK
        }
    }
}
