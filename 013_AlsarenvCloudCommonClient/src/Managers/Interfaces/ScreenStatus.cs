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
        // Names Mobile's views use.
        Normal,
        Full,
        FullScreen,
        LandScape = Landscape,
        Horizontal = Landscape,
        Vertical = Portrait,
        Compress,
        WakeForScreen,
        LiveTalkingReceiverPageInvoking,
        ShareScreen,
        ZoomOutScreenWithRemoteScreen,
    }
}
