/*
 * Defines a request that lists terminal ids and a reply that lists TerminalStatusMessage entries.
 * Unlike most requests in this folder, this request derives from DictionaryMessage rather than
 * ClientRequestMessage.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;
    
    /// <summary>
    /// 得到终端状态请求消息
    /// </summary>
    [MessageClass(AfterSalesTagId.GetTerminalsStatusRequest)]
    internal class GetTerminalsStatusRequest : DictionaryMessage
    {
        /// <summary>
        /// 终端Id的序列
        /// </summary>
        [MessageListMember(AfterSalesTagId.TerminalIds, AfterSalesTagId.TerminalId) ]
        public IReadOnlyList<string> TerminalIds
        {
            // IReadOnlyList stops callers from adding ids through this property; duplicates and an
            // empty list are not filtered here.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static GetTerminalsStatusRequest Convert(Message message)
        {
            return ConvertToMessage<GetTerminalsStatusRequest>(message);
        }
    }
    
    /// <summary>
    /// 得到终端状态响应消息
    /// </summary>
    [MessageClass(AfterSalesTagId.GetTerminalsStatusResult)]
    internal class GetTerminalsStatusResult : DictionaryMessage
    {
        /// <summary>
        /// 终端状态消息的序列
        /// </summary>
        [MessageListMember(AfterSalesTagId.TerminalsStatus, AfterSalesTagId.TerminalStatusMessage)]
        public IReadOnlyList<TerminalStatusMessage> TerminalsStatus
        {
            // Nothing in this class ties each status entry to a position in TerminalIds, so this
            // code does not make the reply order follow the request order.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static GetTerminalsStatusResult Convert(Message message)
        {
            return ConvertToMessage<GetTerminalsStatusResult>(message);
        }
    }
}
