namespace Alsaren.vCloud.Common.Client.Managers.RemoteDiagnosis
{
    /// <summary>
    /// 终端视频全屏状态
    /// </summary>
    public enum TerminalScreenState
    {
        /// <summary>
        /// 正常展开
        /// </summary>
        Normal,
        /// <summary>
        /// 全屏
        /// </summary>
        FullScreen,
        Normalized,
        Single,
    }
}
