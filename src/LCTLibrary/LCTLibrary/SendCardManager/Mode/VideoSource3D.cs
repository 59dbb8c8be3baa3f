namespace SendCardManager.Mode
{
    /// <summary>
    /// Values are set explicitly, so reordering members never changes their numbers.
    /// </summary>
    public enum VideoSource3D
    {
        /// <summary>
        /// 左右3D
        /// </summary>
        LeftRightType = 0,
        /// <summary>
        /// 上下3D
        /// </summary>
        UpDownType = 1,
        /// <summary>
        /// 前后3D
        /// </summary>
        BeforeAfterType = 2
    }
}
