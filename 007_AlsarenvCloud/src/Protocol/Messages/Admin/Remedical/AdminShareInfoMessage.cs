/*
 * Describes one sharing relationship between administrators: the relationship id, the other
 * administrator's id and name, when it was created, and the organizations and terminals it covers.
 * The two list properties use MessageListMember, which takes an outer list tag and a tag for each
 * element; every element is a common organization or terminal info message. AdminName is bound to
 * the AccountName tag, so the property and its tag have different names. FindAdminReceivesResult
 * carries a list of these records under its AdminReceives tag.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages;
using Alsaren.vCloud.Protocol.Messages.Common;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    ///     管理员共享节点
    /// </summary>
    [MessageClass(AdminTagId.AdminShare)]
    class AdminShareInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 共享关系标识
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        ///  共享管理员标识
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// 共享管理员姓名
        /// </summary>
        [MessageMember(AdminTagId.AccountName)]
        public string AdminName { get; set; }

        ///<summary>
        ///接收创建时间
        ///</summary>
        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }
        
        ///<summary>
        ///共享医院机构
        ///</summary>
        [MessageListMember(AdminTagId.Organizations, CommonTagId.OrganizationInfo)]
        public IReadOnlyList<OrganBaseInfoMessage> ShareOrganizations { get; set; }

        ///<summary>
        ///共享终端
        ///</summary>
        [MessageListMember(AdminTagId.Terminals, CommonTagId.TerminalInfo)]
        public IReadOnlyList<TerminalBaseInfoMessage> ShareTerminals { get; set; }

        /// <summary>
        /// Reads a received Message as a sharing record by passing this type to the inherited
        /// ConvertToMessage.
        /// </summary>
        public static AdminShareInfoMessage Convert(Message message)
        {
            return ConvertToMessage<AdminShareInfoMessage>(message);
        }
    }
}
