/*
 * Asks to change a terminal's remark by naming the user making the change, the terminal, and the
 * new remark as a nested TerminalRemarkMessage.
 */
using System;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;

    /// <summary>
    /// 修改终端备注请求消息
    /// </summary>
    [MessageClass(AfterSalesTagId.UpdateTerminalRemarkRequest)]
    public class UpdateTerminalRemarkRequest : ClientRequestMessage
    {
        /// <summary>
        /// 修改的用户ID
        /// </summary>
        [MessageMember(AfterSalesTagId.UserId)]
        public string UserId
        {
            get;
            set;
        }

        /// <summary>
        /// 修改的终端ID
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId
        {
            get;
            set;
        }

        /// <summary>
        /// 修改的备注信息
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalRemarkMessage)]
        public TerminalRemarkMessage RemarkInfo
        {
            // RemarkInfo is a whole message object under a single MessageMember tag rather than a
            // list, so the remark's own fields are defined by TerminalRemarkMessage.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static UpdateTerminalRemarkRequest Convert(Message message)
        {
            // Hides the base Convert; call it on UpdateTerminalRemarkRequest to get this type
            // back.
            return ConvertToMessage<UpdateTerminalRemarkRequest>(message);
        }
    }
}
