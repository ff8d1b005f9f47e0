/*
 * Describes one poster configuration: its id, creation time, name, service URL, timeout, interface
 * type, template, the creating admin's name, and the organizations and terminals it covers. Unlike
 * the request types, it derives directly from DictionaryMessage rather than ClientRequestMessage.
 * Convert returns it as this type.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.PosterConfig)]
    class PosterConfigMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// DateTime cannot hold null, so readers of this property need no null check.
        /// </summary>
        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        [MessageMember(AdminTagId.ServiceUrl)]
        public string ServiceUrl { get; set; }

        [MessageMember(AdminTagId.PosterTimeOut)]
        public int TimeOut { get; set; }

        [MessageMember(AdminTagId.PosterWebInterfaceType)]
        public PosterWebInterfaceType InterfaceType { get; set; }

        /// <summary>
        /// CreateAdminName travels under the AccountName tag and holds a name, where the create
        /// request sends an AdminId.
        /// </summary>
        [MessageMember(AdminTagId.AccountName)]
        public string CreateAdminName { get; set; }

        /// <summary>
        /// The organization and terminal lists use the same container and element tag pairs as the
        /// admin share requests.
        /// </summary>
        [MessageListMember(AdminTagId.OrganizationIds, AdminTagId.OrganizationId)]
        public IReadOnlyList<string> OrganizationIds { get; set; }

        [MessageListMember(AdminTagId.TerminalIds, AdminTagId.TerminalId)]
        public IReadOnlyList<string> TerminalIds { get; set; }

        [MessageMember(AdminTagId.TemplateName)]
        public string Template { get; set; }
        
        public static new PosterConfigMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<PosterConfigMessage>(message);
        }
    }
}
