namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    /// <summary>
    /// 物理坐标类型，(真实物理空间单位像素长度不同)
    /// </summary>
    public enum PhysicalCoordinateType
    {
        /// <summary>
        /// 组织
        /// </summary>
        Tissue,

        /// <summary>
        /// M
        /// </summary>
        TimeMotion,

        /// <summary>
        /// 凸阵组织
        /// </summary>
        ConvexTissue,

        /// <summary>
        /// 线阵组织
        /// </summary>
        LinearTissue,

        /// <summary>
        /// 特殊凸阵组织（TV）
        /// </summary>
        ConvexTVTissue,

        /// <summary>
        /// 特殊线阵组织（TV）
        /// </summary>
        LinearTVTissue,

        /// <summary>
        /// Doppler and TissueTimeMotion take positional values 6 and 7. Adding a member before them
        /// would shift the stored values.
        /// </summary>
        Doppler,

        TissueTimeMotion,

        /// <summary>
        /// 二阶速度
        /// </summary>
        MAM,

        /// <summary>
        /// PWV
        /// </summary>
        PWV
    }
}
