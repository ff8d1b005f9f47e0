/*
 * Asks for a patch, named by PatchName and FileToken, to be pushed to a list of terminals.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;

    /// <summary>
    /// Unlike PushPatchRequest, which names a patch by PatchId and exposes an IReadOnlyList, this
    /// request names it by PatchName and FileToken and exposes TerminalIds as a mutable IList.
    /// </summary>
    [MessageClass(AfterSalesTagId.PushPatchByNameRequest)]
    public class PushPatchByNameRequest : ClientRequestMessage
    {
        /// <summary>
        /// 要推送补丁的终端ID
        /// </summary>
        [MessageListMember(AfterSalesTagId.TerminalIds, AfterSalesTagId.TerminalId)]
        public IList<string> TerminalIds
        {
            // A null or empty list, and duplicate ids, are not checked here.
            get;
            set;
        }

        /// <summary>
        /// 文件Token定位服务
        /// </summary>
        [MessageMember(AfterSalesTagId.FileToken)]
        public string FileToken
        {
            get;
            set;
        }

        /// <summary>
        /// 补丁名称
        /// </summary>
        [MessageMember(AfterSalesTagId.PatchName)]
        public string PatchName
        {
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static PushPatchByNameRequest Convert(Message message)
        {
            return ConvertToMessage<PushPatchByNameRequest>(message);
        }
    }
}
