/*
 * Pairs a request that has no members of its own with a reply listing ScriptInfoMessage entries;
 * the request's class tag alone identifies it.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;
    
    /// <summary>
    /// 获取脚本请求消息
    /// </summary>
    [MessageClass(AfterSalesTagId.GetAllScriptRequest)]
    public class GetAllScriptRequest : ClientRequestMessage
    {
        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static GetAllScriptRequest Convert(Message message)
        {
            // GetAllScriptRequest declares no fields, so any data it carries comes from
            // ClientRequestMessage.
            return ConvertToMessage<GetAllScriptRequest>(message);
        }
    }

    /// <summary>
    /// 获取脚本响应消息
    /// </summary>
    [MessageClass(AfterSalesTagId.GetAllScriptResult)]
    public class GetAllScriptResult : DictionaryMessage
    {        
        /// <summary>
        /// 得到脚本的列表
        /// </summary>
        [MessageListMember(AfterSalesTagId.ScriptInfos,AfterSalesTagId.ScriptInfo)]
        public IEnumerable<ScriptInfoMessage> ScriptInfos
        {
            // ScriptInfos is an IEnumerable under the ScriptInfos and ScriptInfo tags; this class
            // does not tell an empty list from a null value.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static GetAllScriptResult Convert(Message message)
        {
            // Hides the base Convert; call it on GetAllScriptResult to get the typed script list.
            return ConvertToMessage<GetAllScriptResult>(message);
        }
    }
}
