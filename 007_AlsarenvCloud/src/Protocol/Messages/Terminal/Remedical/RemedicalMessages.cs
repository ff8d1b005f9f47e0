/*
 * Defines a reply carrying a display-server URL, a request and reply for the URL that
 * terminal-local data should be sent to, and a storage-server address and port record. Each class
 * is bound to a protocol tag by MessageClass, and each property to a field tag by MessageMember,
 * so the wire layout follows these attributes, not the property names. AddRecordSuccess in the
 * record messages embeds StoragerInfoMessage under the same StoragerInfo tag that names this
 * class.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Terminal.Remedical
{
    /// <summary>
    /// 展示服务器URL返回消息
    /// </summary>
    [MessageClass(RemedicalTagId.GetDisplayServerUrlResult)]
    internal class GetDisplayServerUrlResult : DictionaryMessage
    {
        /// <summary>
        /// 展示服务器URL
        /// </summary>
        [MessageMember(RemedicalTagId.DisplayServerUrl)]
        public string ServerUrl { get; set; }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public new static GetDisplayServerUrlResult Convert(Message message)
        {
            // The static method is declared new, so it hides the inherited Convert. A call written
            // as GetDisplayServerUrlResult.Convert binds at compile time to this typed version,
            // while a call made through the base type still reaches the base one.
            return ConvertToMessage<GetDisplayServerUrlResult>(message);
        }
    }

    //公共
    /// <summary>
    /// 获取终端本地数据目标服务器URL请求
    /// </summary>
    [MessageClass(TerminalTagId.GetTerminalDataTargetUrl)]
    internal class GetTerminalDataTargetUrlRequest : ClientRequestMessage
    {

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public new static GetTerminalDataTargetUrlRequest Convert(Message message)
        {
            // The request declares no fields of its own beyond what ClientRequestMessage gives it,
            // so its class tag alone says what is being asked.
            return ConvertToMessage<GetTerminalDataTargetUrlRequest>(message);
        }
    }
    /// <summary>
    /// 获取终端本地数据目标服务器URL返回
    /// </summary>
    [MessageClass(TerminalTagId.GetTerminalDataTargetUrlResult)]
    internal class GetTerminalDataTargetUrlResult : DictionaryMessage
    {
        /// <summary>
        /// 远程医疗数据存储服务器URL
        /// </summary>
        [MessageMember(TerminalTagId.TerminalDataTargetUrl)]
        public string ServerUrl { get; set; }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public new static GetTerminalDataTargetUrlResult Convert(Message message)
        {
            // The reply uses TerminalTagId tags, while the display-URL reply above uses
            // RemedicalTagId ones, so each URL is read from its own tag set.
            return ConvertToMessage<GetTerminalDataTargetUrlResult>(message);
        }
    }
    /// <summary>
    /// 存储服务器信息
    /// </summary>
    [MessageClass(TerminalTagId.StoragerInfo)]
    internal class StoragerInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 存储服务器地址
        /// </summary>
        [MessageMember(TerminalTagId.StoragerAddress)]
        public string Address { get; set; }
        /// <summary>
        /// 端口
        /// </summary>
        [MessageMember(TerminalTagId.StoragerPort)]
        public int Port { get; set; }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public new static StoragerInfoMessage Convert(Message message)
        {
            return ConvertToMessage<StoragerInfoMessage>(message);
        }
    }
}
