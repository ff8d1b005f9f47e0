/*
 * Defines an empty request for the after-sales storage server address and a reply that carries
 * that address as a string. Both classes are internal to their assembly.
 */
using System;

using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    /// <summary>
    /// 获取售后服务器的存储服务器地址请求消息
    /// </summary>
    [MessageClass(AfterSalesTagId.GetStorageServer)]
    internal class GetAfterSalesStorageServerRequest : ClientRequestMessage
    {
        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static GetAfterSalesStorageServerRequest Convert(Message message)
        {
            // The request has no fields of its own, so it relies only on its class tag and on what
            // ClientRequestMessage supplies.
            return ConvertToMessage<GetAfterSalesStorageServerRequest>(message);
        }
    }

    /// <summary>
    /// 获取售后服务器的存储服务器地址结果消息
    /// </summary>
    [MessageClass(AfterSalesTagId.GetStorageServerResult) ]
    internal class GetAfterSalesStorageServerResult : DictionaryMessage
    {
        /// <summary>
        /// 存储服务器地址
        /// </summary>
        [MessageMember(AfterSalesTagId.StorageServerUrl)]
        public string ServerUrl
        {
            // ServerUrl is a plain string under the StorageServerUrl tag; this class does not
            // parse it or check it as a URI, and it may be null.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static GetAfterSalesStorageServerResult Convert(Message message)
        {
            return ConvertToMessage<GetAfterSalesStorageServerResult>(message);
        }
    }
}
