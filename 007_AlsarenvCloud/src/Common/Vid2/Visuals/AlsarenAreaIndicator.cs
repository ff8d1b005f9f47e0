namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    /// <summary>
    /// 区域指示标志
    /// </summary>
    public enum AlsarenAreaIndicator
    {
        /// <summary>
        ///全局
        /// </summary>
        Global,

        /// <summary>
        ///Ａ
        /// </summary>
        A,

        /// <summary>
        /// B
        /// </summary>
        B,

        /// <summary>
        /// C
        /// </summary>
        C,

        /// <summary>
        /// 3D专用
        /// </summary>
        ThreeD
    }
}
