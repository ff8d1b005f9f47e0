namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    /// <summary>
    /// 比较模式表征图像显示在屏幕的位置
    /// </summary>
    public enum AlsarenDisplayMode
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal,

        /// <summary>
        /// 1/3上下比较
        /// </summary>
        UpDown13B = 1,

        /// <summary>
        /// 1/2上下比较
        /// </summary>
        UpDownHalfHalf = 2,

        /// <summary>
        /// 2/3上下比较
        /// </summary>
        UpDown23B = 3,

        /// <summary>
        /// 1/2左右比较
        /// </summary>
        SideBySideHalfHalf = 4,

        /// <summary>
        /// 1/4左右比较
        /// </summary>
        SideBySide14BOther = 5,

        /// <summary>
        /// 全屏显示对比帧
        /// </summary>
        FullOther = 6,

        /// <summary>
        /// 全屏显示本体帧
        /// </summary>
        FullTissue = 7,
        // Members the client logic (013) uses.
        LH,
        LHT,
        LH_2,
        RH,
        RH_2,
        RH_LH,
    }
}
