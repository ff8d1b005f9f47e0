/*
 * Carries a patch's FileToken and a single TerminalId, using the same tags as the push requests.
 */
using System;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;

    /// <summary>
    /// 推送补丁消息通知
    /// </summary>
    [MessageClass(AfterSalesTagId.PushPatchNotification)]
    internal class PushPatchNotification : DictionaryMessage
    {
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
        /// 终端ID
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId
        {
            // This is a single id under the TerminalId tag, the same tag that PushPatchRequest
            // pairs with each element of its id list.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static PushPatchNotification Convert(Message message)
        {
            return ConvertToMessage<PushPatchNotification>(message);
        }
    }
}
