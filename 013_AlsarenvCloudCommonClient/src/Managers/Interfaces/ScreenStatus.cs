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
        Full,
        FullScreen,
        Compress,
        WakeForScreen,
        LiveTalkingReceiverPageInvoking,
        ShareScreen,
        ZoomOutScreenWithRemoteScreen,
        // Other names of the two orientations; last, so that no member counts on from them.
        LandScape = Landscape,
        Horizontal = Landscape,
        Vertical = Portrait,
        // The normal layout Mobile's pages go back to is portrait.
        Normal = Portrait,
    }
}
