/*
 * Result holding the live-talk server address under the ServerUrl tag. Convert builds it from a
 * raw Message, and ServerUrl stays null until assigned.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.LiveTalking
{
    /// <summary>
    /// 即时通话服务器地址请求结果
    /// </summary>
    [MessageClass(LiveTalkingTagId.GetLiveTalkingServerUrlResult)]
    public class GetLiveTalkingServerUrlResult : DictionaryMessage
    {
        /// <summary>
        /// 即时通话服务器地址
        /// </summary>
        [MessageMember(LiveTalkingTagId.ServerUrl)]
        public string ServerUrl
        {
            // The address is a plain string with no format check here.
            get;
            set;
        }

        /// <summary>
        /// 转换构造函数
        /// </summary>
        public static GetLiveTalkingServerUrlResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetLiveTalkingServerUrlResult>(message);
        }
    }
}
