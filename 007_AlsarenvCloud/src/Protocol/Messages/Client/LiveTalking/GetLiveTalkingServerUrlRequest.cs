/*
 * Request for the live-talk server address that declares no members of its own, so it carries only
 * its class tag and whatever ClientRequestMessage holds.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.LiveTalking
{
    /// <summary>
    /// 获取即时通话服务器地址请求
    /// </summary>
    [MessageClass(LiveTalkingTagId.GetLiveTalkingServerUrlRequest)]
    public class GetLiveTalkingServerUrlRequest : ClientRequestMessage
    {
        /// <summary>
        /// 转换构造函数
        /// </summary>
        public static GetLiveTalkingServerUrlRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetLiveTalkingServerUrlRequest>(message);
        }
    }
}
