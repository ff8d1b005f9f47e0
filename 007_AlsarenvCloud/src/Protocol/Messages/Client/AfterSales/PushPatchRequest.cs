/*
 * Names a stored patch by PatchId and lists the terminals to push it to; it derives from
 * DictionaryMessage, not ClientRequestMessage.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;

    /// <summary>
    /// 推送补丁消息
    /// </summary>
    [MessageClass(AfterSalesTagId.PushPatchRequest)]
    internal class PushPatchRequest : DictionaryMessage
    {
        /// <summary>
        /// 补丁ID
        /// </summary>
        [MessageMember(AfterSalesTagId.PatchId)]
        public string PatchId
        {
            get;
            set;
        }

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
        public new static PushPatchRequest Convert(Message message)
        {
            return ConvertToMessage<PushPatchRequest>(message);
        }
    }
}
