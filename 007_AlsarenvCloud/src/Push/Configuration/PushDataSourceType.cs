namespace Alsaren.vCloud.Push.Configuration
{
    /// <summary>
    /// ScreenAndCamera is a separate value, not a flag combination of Screen and Camera.
    /// </summary>
    public enum PushDataSourceType
    {
        /// <summary>
        /// 屏幕
        /// </summary>
        Screen,     

        /// <summary>
        /// 摄像头
        /// </summary>
        Camera,

        /// <summary>
        /// 屏幕+摄像头
        /// </summary>
        ScreenAndCamera,
        // Members the client logic (013) uses.
        Rtmp,
    }
}
