namespace Alsaren.vCloud.Common.Vid2
{
    /// <summary>
    /// Encoding of image data. Jpeg is the default value.
    /// </summary>
    public enum VidImageFormat
    {
        Jpeg,

        Png,

        H264,

        /// <summary>
        /// 压缩包格式
        /// </summary>
        Zip,

        /// <summary>
        /// Diff格式
        /// </summary>
        Diff
    }
}
