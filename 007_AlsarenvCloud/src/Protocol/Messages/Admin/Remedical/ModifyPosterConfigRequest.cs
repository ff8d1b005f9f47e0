/*
 * Request that edits a poster configuration by Id, carrying name, service URL, timeout, poster
 * interface type and template. It matches ModifyDataPushConfigRequest except for the interface
 * enum and that enum's tag.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.ModifyPosterConfig)]
    class ModifyPosterConfigRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        [MessageMember(AdminTagId.ServiceUrl)]
        public string ServiceUrl { get; set; }

        /// <summary>
        /// Int timeout read from the PosterTimeOut tag; on this property zero and absent look the
        /// same.
        /// </summary>
        [MessageMember(AdminTagId.PosterTimeOut)]
        public int TimeOut { get; set; }

        /// <summary>
        /// PosterWebInterfaceType is a separate enum from DataPushWebInterfaceType and has its own
        /// tag.
        /// </summary>
        [MessageMember(AdminTagId.PosterWebInterfaceType)]
        public PosterWebInterfaceType InterfaceType { get; set; }

        [MessageMember(AdminTagId.TemplateName)]
        public string Template { get; set; }

        public static new ModifyPosterConfigRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ModifyPosterConfigRequest>(message);
        }
    }
}
