/*
 * Request asking whether to open a given terminal's live view, carrying the user, the terminal and
 * the login source under LiveVideoTagId keys. It is the smallest open-live request: versions 2 and
 * 3 add FeatureSource and MessageId, and version 3 also adds RoomId.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Live
{
    /// <summary>
    /// 是否打开指定终端的直播
    /// </summary>
    [MessageClass(LiveVideoTagId.OpenTerminalLiveRequest)]
    public class OpenTerminalLiveRequest : ClientRequestMessage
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
            get;
            set;
        }

        /// <summary>
        /// 转换构造函数
        /// </summary>
        public static OpenTerminalLiveRequest Convert(Message message)
        {
            // OpenVideoRequest declares the same three members and tags, so only the class tag on
            // this type separates the two.
            return DictionaryMessage.ConvertToMessage<OpenTerminalLiveRequest>(message);
        }
    }
}
