/*
 * Carries the id, name and description of one application, and FindAdminFeaturesResult holds a
 * list of these. Convert rebuilds one from a Message via DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.Application)]
    class ApplicationInfoMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// Description uses the ApplyDescription tag.
        /// </summary>
        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        public static new ApplicationInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ApplicationInfoMessage>(message);
        }
    }
}
