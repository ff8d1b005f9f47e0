/*
 * Carries an opaque byte payload together with a user id. Like FromTerminalNotification, it
 * derives from DictionaryMessage rather than ClientRequestMessage, and it adds UserId.
 */
using System;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;
    
    /// <summary>
    /// 终端发送的消息
    /// </summary>
    [MessageClass(AfterSalesTagId.FromTerminalRequest)]
    internal class FromTerminalRequest : DictionaryMessage
    {
        /// <summary>
        /// 消息内容
        /// </summary>
        [MessageMember(AfterSalesTagId.Parameters)]
        public byte[] Parameters
        {
            // Parameters uses the same tag as in FromTerminalNotification, so the payload field is
            // bound the same way in both.
            get;
            set;
        }

        /// <summary>
        /// 用户Id
        /// </summary>
        [MessageMember(AfterSalesTagId.UserId)]
        public string UserId
        {
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static FromTerminalRequest Convert(Message message)
        {
            return ConvertToMessage<FromTerminalRequest>(message);
        }
    }
}
