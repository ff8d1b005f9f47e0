/*
 * Defines three generations of request and reply for listing terminals by a user id. Each
 * generation has its own class tags. All three requests carry only UserId under the same UserId
 * tag, and all three replies use the Terminals list tag. The replies differ only in their element
 * tag and element type: TerminalInfo with TerminalMessage, TerminalMessage2 with TerminalMessage2,
 * and TerminalMessage3 with TerminalMessage3. Because the request shapes are identical, only the
 * class tag tells the request generations apart.
 */
using System;
using System.Collections.Generic;

using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    /// <summary>
    /// 根据销售人员找到终端的应答消息
    /// </summary>
    [MessageClass(AfterSalesTagId.FindTerminalsResult) ]
    public class FindTerminalsBySalesUserResult : DictionaryMessage
    {
        /// <summary>
        /// 实体类型资源的序列
        /// </summary>
        [MessageListMember(AfterSalesTagId.Terminals, AfterSalesTagId.TerminalInfo) ]
        public IReadOnlyList<TerminalMessage> EntityMessages
        {
            // The first pair is bound to the FindTerminalsResult and FindTerminalsRequest tags,
            // which lack the BySalesUser wording of the later tags, so the class names and the
            // wire tags do not line up one to one.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static FindTerminalsBySalesUserResult Convert(Message message)
        {
            return ConvertToMessage<FindTerminalsBySalesUserResult>(message);
        }
    }

    /// <summary>
    /// 根据销售人员找到终端的请求消息
    /// </summary>
    [MessageClass(AfterSalesTagId.FindTerminalsRequest)]
    public class FindTerminalsBySalesUserRequest : ClientRequestMessage
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        [MessageMember(AfterSalesTagId.UserId)]
        public string UserId
        {
            // UserId is the request's only field, and nothing here checks it for null or empty.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static FindTerminalsBySalesUserRequest Convert(Message message)
        {
            return ConvertToMessage<FindTerminalsBySalesUserRequest>(message);
        }
    }

    #region 适配旧消息
    /// <summary>
    /// 根据销售人员找到终端的应答消息
    /// </summary>
    [MessageClass(AfterSalesTagId.FindTerminalsBySalesUserResult2)]
    public class FindTerminalsBySalesUserResult2 : DictionaryMessage
    {
        /// <summary>
        /// 实体类型资源的序列
        /// </summary>
        [MessageListMember(AfterSalesTagId.Terminals, AfterSalesTagId.TerminalMessage2)]
        public IReadOnlyList<TerminalMessage2> EntityMessages
        {
            // This reply shares the Terminals list tag with the other two replies; only the
            // TerminalMessage2 element tag and element type differ.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static FindTerminalsBySalesUserResult2 Convert(Message message)
        {
            return ConvertToMessage<FindTerminalsBySalesUserResult2>(message);
        }
    }

    /// <summary>
    /// 根据销售人员找到终端的请求消息
    /// </summary>
    [MessageClass(AfterSalesTagId.FindTerminalsBySalesUserRequest2)]
    public class FindTerminalsBySalesUserRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        [MessageMember(AfterSalesTagId.UserId)]
        public string UserId
        {
            // This request has the same shape as FindTerminalsBySalesUserRequest; the
            // FindTerminalsBySalesUserRequest2 class tag is the only difference.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static FindTerminalsBySalesUserRequest2 Convert(Message message)
        {
            return ConvertToMessage<FindTerminalsBySalesUserRequest2>(message);
        }
    }

    #endregion

    #region 适配新消息
    /// <summary>
    /// 根据销售人员找到终端的应答消息
    /// </summary>
    [MessageClass(AfterSalesTagId.FindTerminalsBySalesUserResult3)]
    public class FindTerminalsBySalesUserResult3 : DictionaryMessage
    {
        /// <summary>
        /// 实体类型资源的序列
        /// </summary>
        [MessageListMember(AfterSalesTagId.Terminals, AfterSalesTagId.TerminalMessage3)]
        public IReadOnlyList<TerminalMessage3> EntityMessages
        {
            // Elements are TerminalMessage3 under the TerminalMessage3 tag, while the property
            // keeps the name EntityMessages in all three replies.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static FindTerminalsBySalesUserResult3 Convert(Message message)
        {
            return ConvertToMessage<FindTerminalsBySalesUserResult3>(message);
        }
    }

    /// <summary>
    /// 根据销售人员找到终端的请求消息
    /// </summary>
    [MessageClass(AfterSalesTagId.FindTerminalsBySalesUserRequest3)]
    public class FindTerminalsBySalesUserRequest3 : ClientRequestMessage
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        [MessageMember(AfterSalesTagId.UserId)]
        public string UserId
        {
            // This request has the same shape as the other two, told apart only by the
            // FindTerminalsBySalesUserRequest3 class tag.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static FindTerminalsBySalesUserRequest3 Convert(Message message)
        {
            // Hides the base Convert; call it on FindTerminalsBySalesUserRequest3 to get this type
            // back.
            return ConvertToMessage<FindTerminalsBySalesUserRequest3>(message);
        }
    }
    #endregion
}
