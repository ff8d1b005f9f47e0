namespace Alsaren.vCloud.Common.Vid2
{
    /// <summary>
    /// 探头类型，线阵/凸阵/相控
    /// </summary>
    public enum AlsarenProbeType
    {
        /// <summary>
        /// 未定义
        /// </summary>
        Undefined,

        /// <summary>
        /// 线阵探头
        /// </summary>
        Linear,

        /// <summary>
        /// 凸阵探头
        /// </summary>
        Convex,

        /// <summary>
        /// 相控探头
        /// </summary>
        Sector
    }
}
