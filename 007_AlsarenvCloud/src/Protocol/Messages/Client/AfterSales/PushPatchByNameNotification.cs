/*
 * Names a patch to push by its PatchName together with its FileToken; it carries no terminal id
 * and no PatchId.
 */
using System;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;

    /// <summary>
    /// 通过补丁名称推送补丁消息通知
    /// </summary>
    [MessageClass(AfterSalesTagId.PushPatchByNameNotification)]
    public class PushPatchByNameNotification : DictionaryMessage
    {
        /// <summary>
        /// 文件Token定位服务
        /// </summary>
        [MessageMember(AfterSalesTagId.FileToken)]
        public string FileToken
        {
            // FileToken and PatchName use the same tags as in PushPatchByNameRequest, so the
            // request's two patch fields share their tags with this notification.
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
        public new static PushPatchByNameNotification Convert(Message message)
        {
            return ConvertToMessage<PushPatchByNameNotification>(message);
        }
    }
}
