/*
 * Describes a data push configuration: its id, name, creation time, target service URL, timeout,
 * interface type, creator name, the organizations and terminals allowed to use it, and a template
 * name. Each scalar field maps onto one AdminTagId tag. The two id lists use the same list and
 * element tag pairs as AssignDataPushConfigTerminalsRequest. TimeOut is a plain int bound to the
 * PosterTimeOut tag and is 0 on a new instance.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    /// 数据推送方案节点
    /// </summary>
    [MessageClass(AdminTagId.DataPushConfig)]
    class DataPushConfigMessage : DictionaryMessage
    {
        /// <summary>
        /// 数据推送方案标识
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 数据推送方案名称
        /// </summary>
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        ///<summary>
        ///服务链接
        ///</summary>
        [MessageMember(AdminTagId.ServiceUrl)]
        public string ServiceUrl { get; set; }
        

        /// <summary>
        /// 推送超时时间
        /// </summary>
        [MessageMember(AdminTagId.PosterTimeOut)]
        public int TimeOut { get; set; }

        /// <summary>
        /// 数据推送方案支持的接口类型
        /// </summary>
        [MessageMember(AdminTagId.DataPushWebInterfaceType)]
        public DataPushWebInterfaceType InterfaceType { get; set; }

        ///<summary>
        ///数据推送方案创建者
        ///</summary>
        [MessageMember(AdminTagId.AccountName)]
        public string CreateAdminName { get; set; }

        ///<summary>
        ///可以使用参加方案的机构列表
        ///</summary>
        [MessageListMember(AdminTagId.OrganizationIds, AdminTagId.OrganizationId)]
        public IReadOnlyList<string> OrganizationIds { get; set; }

        ///<summary>
        ///可以使用参加方案的终端列表
        ///</summary>
        [MessageListMember(AdminTagId.TerminalIds, AdminTagId.TerminalId)]
        public IReadOnlyList<string> TerminalIds { get; set; }

        /// <summary>
        /// Template has no summary. It is bound to the TemplateName tag, so the property and its
        /// tag carry different names.
        /// </summary>
        [MessageMember(AdminTagId.TemplateName)]
        public string Template { get; set; }

        /// <summary>
        /// Reads a configuration node from a received Message via ConvertToMessage.
        /// </summary>
        public static DataPushConfigMessage Convert(Message message)
        {
            return ConvertToMessage<DataPushConfigMessage>(message);
        }
    }
}
