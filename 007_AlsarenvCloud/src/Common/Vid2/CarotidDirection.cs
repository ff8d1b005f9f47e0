namespace Alsaren.vCloud.Common.Vid2
{
    /// <summary>
    /// 颈动脉超声传播方向
    /// </summary>
    public enum CarotidDirection
    {
        /// <summary>
        /// 超声从上往下传播
        /// </summary>
        TopToBottom,

        /// <summary>
        /// 超声从下往上传播
        /// </summary>
        BottomToTop,
    }
}
