using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// url状态刷新消息
    /// </summary>
    public class UrlNotification
    {
        /// <summary>终端Id</summary>
        public string Id;
        /// <summary>通道Url</summary>
        public string LiveUrl;
        /// <summary>打开视频状态</summary>
        public OpenVideoStatus OpenStatus;
        /// <summary>通道描述</summary>
        public ChannelDescription Description;
        /// <summary>终端登录来源</summary>
        public LoginSource TerminalSource;
    }
}
