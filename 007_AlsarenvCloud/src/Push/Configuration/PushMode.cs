namespace Alsaren.vCloud.Push.Configuration
{
    /// <summary>
    /// Screen and CombineTerminal carry the same description but are distinct values.
    /// </summary>
    public enum PushMode
    {
        /// <summary>
        /// 终端屏幕
        /// </summary>
        Screen,     

        /// <summary>
        /// 终端摄像头
        /// </summary>
        Camera,

        /// <summary>
        /// 终端屏幕
        /// </summary>
        CombineTerminal,

        /// <summary>
        /// 客户端屏幕
        /// </summary>
        CombineAgent,

        /// <summary>
        /// 混合模式 终端获取分辨率
        /// </summary>
        CombineTerminalGetResolution
    }
}
