/*
 * Carries the fields needed to create a patch: the creator, name, version bounds, description,
 * file token, size and the IsSonopost flag. It is the creation-side counterpart of PatchMessage,
 * and the common fields use the same tags in both classes.
 */
using System;

using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.IO;

    /// <summary>
    /// 新建补丁消息
    /// </summary>
    [MessageClass(AfterSalesTagId.NewPatch)]
    internal class NewPatchRequest : ClientRequestMessage
    {
        /// <summary>
        /// 创建者ID
        /// </summary>
        [MessageMember(AfterSalesTagId.UserId)]
        public string CreateUserId
        {
            // This property is named CreateUserId but bound to the UserId tag, so on the wire it
            // is the UserId field whatever the property is called.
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
            // MinVersion and MaxVersion are strings with no parsing or ordering check, so this
            // class accepts a MinVersion above MaxVersion.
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
        /// 描述
        /// </summary>
        [MessageMember(AfterSalesTagId.Description)]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// 文件Token
        /// </summary>
        [MessageMember(AfterSalesTagId.FileToken)]
        public string FileToken
        {
            // FileToken is the same opaque string tag that PatchMessage and the push messages
            // carry.
            get;
            set;
        }

        /// <summary>
        /// 文件大小
        /// </summary>
        [MessageMember(AfterSalesTagId.Size)]
        public int Size
        {
            // Size is an int, so it cannot hold a value above 2,147,483,647.
            get;
            set;
        }

        /// <summary>
        /// 适用于涨博麦机器
        /// </summary>
        [MessageMember(AfterSalesTagId.IsSonopost)]
        public bool IsSonopost
        {
            // A bool defaults to false, so a request that never sets IsSonopost carries false for
            // it.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static NewPatchRequest Convert(Message message)
        {
            return ConvertToMessage<NewPatchRequest>(message);
        }
    }
}
