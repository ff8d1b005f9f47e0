namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    /// <summary>
    /// Kinds of visual area in an image. The values are positional from Tissue = 0, so new kinds
    /// must be appended at the end.
    /// </summary>
    public enum AlsarenVisualAreaType
    {
        /// <summary>
        /// 组织
        /// </summary>
        Tissue,

        /// <summary>
        /// 血流
        /// </summary>
        Flow,

        /// <summary>
        /// M型
        /// </summary>
        TimeMotion,

        /// <summary>
        /// 多普勒
        /// </summary>
        Doppler,

        /// <summary>
        /// 组织M组合图
        /// </summary>
        TissueTimeMotion,

        /// <summary>
        /// 波线
        /// </summary>
        Trace,

        /// <summary>
        /// 色彩条
        /// </summary>
        Colorbar,

        /// <summary>
        /// 3d影像
        /// </summary>
        Tissue3D,

        /// <summary>
        /// 组织放大图
        /// </summary>
        ZoomTissue,

        /// <summary>
        /// 血流放大图
        /// </summary>
        ZoomFlow,

        /// <summary>
        /// 组织绑定图
        /// </summary>
        AssociateTissue,

        /// <summary>
        /// 血流绑定图
        /// </summary>
        AssociateFlow,
        // Members the client logic (013) uses.
        Base,
        Image,
        WholeImage,
    }
}
