/*
 * Wraps an opaque byte array under the Parameters tag as a DictionaryMessage and converts it back
 * through ConvertToMessage.
 */
using System;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;

    /// <summary>
    /// 发送给终端的消息
    /// </summary>
    [MessageClass(AfterSalesTagId.FromTerminalNotification)]
    internal class FromTerminalNotification : DictionaryMessage
    {
        /// <summary>
        /// 消息内容
        /// </summary>
        [MessageMember(AfterSalesTagId.Parameters)]
        public byte[] Parameters
        {
            // Parameters is not interpreted in this class; a null array is not checked here, and
            // its layout is decided by whatever reads it.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static FromTerminalNotification Convert(Message message)
        {
            return ConvertToMessage<FromTerminalNotification>(message);
        }
    }
}
