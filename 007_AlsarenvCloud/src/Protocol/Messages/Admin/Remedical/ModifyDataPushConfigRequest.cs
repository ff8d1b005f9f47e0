/*
 * Request that edits an existing data push configuration selected by Id. It carries the name,
 * service URL, timeout, interface type and template, and Convert maps a generic Message onto these
 * tagged properties.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.ModifyDataPushConfigRequest)]
    class ModifyDataPushConfigRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        [MessageMember(AdminTagId.ServiceUrl)]
        public string ServiceUrl { get; set; }

        /// <summary>
        /// Bound to the PosterTimeOut tag, the same tag the poster config requests use. Being an
        /// int, this property cannot tell an absent value from zero.
        /// </summary>
        [MessageMember(AdminTagId.PosterTimeOut)]
        public int TimeOut { get; set; }

        [MessageMember(AdminTagId.DataPushWebInterfaceType)]
        public DataPushWebInterfaceType InterfaceType { get; set; }

        [MessageMember(AdminTagId.TemplateName)]
        public string Template { get; set; }

        public static new ModifyDataPushConfigRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ModifyDataPushConfigRequest>(message);
        }
    }
}
