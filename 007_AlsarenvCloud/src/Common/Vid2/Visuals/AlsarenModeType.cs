namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    /// <summary>
    /// 成像模式
    /// </summary>
    public enum AlsarenModeType
    {
        /// <summary>
        /// Undefined is 0, so an uninitialised mode reads as Undefined.
        /// </summary>
        Undefined,

        Tissue,

        Flow,

        /// <summary>
        /// 频谱多普勒
        /// </summary>
        Doppler,

        /// <summary>
        /// M 型
        /// </summary>
        TissueTM,

        /// <summary>
        /// Tissue3D is 5 and FlowM is 6 by position.
        /// </summary>
        Tissue3D,

        /// <summary>
        /// Flow + M
        /// </summary>
        FlowM,
        // Members the client logic (013) uses.
        B,
    }
}
