namespace Alsaren.vCloud.Common.Vid2
{
    /// <summary>
    /// 颈动脉类型
    /// </summary>
    public enum CarotidType
    {
        /// <summary>
        /// Left is 0 and Right is 1. These values are stored, so keep the order.
        /// </summary>
        Left,

        Right,
    }
}
