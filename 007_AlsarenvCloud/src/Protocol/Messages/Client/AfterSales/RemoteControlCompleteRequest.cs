/*
 * Carries only the TerminalId for a completed remote-control session, as a ClientRequestMessage.
 */
using System;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;

    /// <summary>
    /// 远程控制完成时发的消息
    /// </summary>
    [MessageClass(AfterSalesTagId.RemoteControlCompleteRequest)]
    internal class RemoteControlCompleteRequest : ClientRequestMessage
    {
        /// <summary>
        /// 终端ID
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId
        {
            // This class does not check TerminalId for null or empty.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static RemoteControlCompleteRequest Convert(Message message)
        {
            return ConvertToMessage<RemoteControlCompleteRequest>(message);
        }
    }
}
