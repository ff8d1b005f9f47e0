namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    /// <summary>
    /// 可视化区域标志
    /// </summary>
    public enum AlsarenVisualIndicator
    {
        /// <summary>
        /// A区
        /// </summary>
        A = 0,

        /// <summary>
        /// B区
        /// </summary>
        B = 1,

        /// <summary>
        /// C区
        /// </summary>
        C = 2,

        /// <summary>
        /// 3d区域
        /// </summary>
        D = 3
    }
}
