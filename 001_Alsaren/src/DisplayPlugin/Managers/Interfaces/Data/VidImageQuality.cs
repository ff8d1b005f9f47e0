namespace DisplayPlugin.Managers.Interfaces.Data
{
    /// <summary>
    /// Image resolution for continuous (non-moving) image series.
    /// </summary>
    public enum VidImageQuality
    {
        /// <summary>
        /// 高畫質為1024*1024
        /// </summary>
        High,

        /// <summary>
        /// 低畫質為512*512
        /// </summary>
        Low,
        NoiseReduction,
        Smooth,
    }
}
