/*
 * Request asking whether to open a terminal's video live view, with the user, terminal and login
 * source under LiveVideoTagId keys. It has the same three members and tags as
 * OpenTerminalLiveRequest but is registered under the OpenVideo class tag.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Live
{
    /// <summary>
    /// 是否打开指定终端的视频直播
    /// </summary>
    [MessageClass(LiveVideoTagId.OpenVideo)]
    public class OpenVideoRequest : ClientRequestMessage
    {
        /// <summary>
        /// 用户主键
        /// </summary>
        [MessageMember(LiveVideoTagId.UserId)]
        public string UserId
        {
            get;
            set;
        }

        /// <summary>
        /// 终端主键
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalId)]
        public string TerminalId
        {
            get;
            set;
        }

        /// <summary>
        /// 登录来源
        /// </summary>
        [MessageMember(LiveVideoTagId.LoginSource)]
        public LoginSource Source
        {
            // Named Source but bound to the LoginSource tag, like the other requests.
            get;
            set;
        }

        /// <summary>
        /// 转换构造函数
        /// </summary>
        public static OpenVideoRequest Convert(Message message)
        {
            // Builds the typed request from a raw Message through the shared DictionaryMessage
            // converter.
            return DictionaryMessage.ConvertToMessage<OpenVideoRequest>(message);
        }
    }
}
