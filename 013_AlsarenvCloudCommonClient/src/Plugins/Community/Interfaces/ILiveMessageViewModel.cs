namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// 直播消息
    /// </summary>
    public interface ILiveMessageViewModel
    {
        /// <summary>
        /// 终端编号
        /// </summary>
        string TerminalId { get; }

        /// <summary>
        /// 终端在界面上的显示名字
        /// </summary>
        string TerminalDisplayName { get; }
    }
}
