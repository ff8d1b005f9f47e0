namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// 屏幕方向
    /// </summary>
    public enum ScreenStatus
    {
        /// <summary>
        /// 横屏
        /// </summary>
        Landscape,
        /// <summary>
        /// 竖屏
        /// </summary>
        Portrait,
        LandscapeLeft,
        // Members the client logic (013) uses.
        Compress,
        Full,
        FullScreen,
        Horizontal,
        LandScape,
        LiveTalkingReceiverPageInvoking,
        Normal,
        ShareScreen,
        Vertical,
        WakeForScreen,
        ZoomOutScreenWithRemoteScreen,
    }
}
