/*
 * Describes a stored patch. It has the fields NewPatchRequest sends, without the creator id, plus
 * an Id under the PatchId tag and a CreateTime. Each shared field keeps the same tag in both
 * classes.
 */
using System;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;

    /// <summary>
    /// 补丁消息
    /// </summary>
    [MessageClass(AfterSalesTagId.Patch)]
    internal class PatchMessage : DictionaryMessage
    {
        /// <summary>
        /// 补丁ID
        /// </summary>
        [MessageMember(AfterSalesTagId.PatchId)]
        public string Id
        {
            // Id is bound to PatchId, the same tag that PushPatchRequest uses to name the patch to
            // push.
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
        /// 最低升级版本
        /// </summary>
        [MessageMember(AfterSalesTagId.MinVersion)]
        public string MinVersion
        {
            get;
            set;
        }

        /// <summary>
        /// 最高升级版本
        /// </summary>
        [MessageMember(AfterSalesTagId.MaxVersion)]
        public string MaxVersion
        {
            get;
            set;
        }

        /// <summary>
        /// 描述信息
        /// </summary>
        [MessageMember(AfterSalesTagId.Description)]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        [MessageMember(AfterSalesTagId.CreateTime)]
        public DateTime CreateTime
        {
            // CreateTime has no counterpart in NewPatchRequest; if left unset, it reads
            // DateTime.MinValue.
            get;
            set;
        }

        /// <summary>
        /// 文件大小
        /// </summary>
        [MessageMember(AfterSalesTagId.Size)]
        public int Size
        {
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
        /// 是否适用于涨博麦
        /// </summary>
        [MessageMember(AfterSalesTagId.IsSonopost)]
        public bool IsSonopost
        {
            // IsSonopost uses the same tag as in NewPatchRequest, so the flag is carried under one
            // tag in both classes.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static PatchMessage Convert(Message message)
        {
            return ConvertToMessage<PatchMessage>(message);
        }
    }
}
