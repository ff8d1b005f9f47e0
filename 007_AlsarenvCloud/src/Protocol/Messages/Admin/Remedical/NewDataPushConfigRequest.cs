/*
 * Request that creates a data push configuration. It holds the same fields as
 * ModifyDataPushConfigRequest except Id, and adds the creating admin's id.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.NewDataPushConfigRequest)]
    class NewDataPushConfigRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        [MessageMember(AdminTagId.ServiceUrl)]
        public string ServiceUrl { get; set; }

        /// <summary>
        /// Read through the PosterTimeOut tag, which the poster config messages share.
        /// </summary>
        [MessageMember(AdminTagId.PosterTimeOut)]
        public int TimeOut { get; set; }

        [MessageMember(AdminTagId.DataPushWebInterfaceType)]
        public DataPushWebInterfaceType InterfaceType { get; set; }

        /// <summary>
        /// CreateAdminId is bound to the AdminId tag, so the property name and the tag name differ.
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public string CreateAdminId { get; set; }

        [MessageMember(AdminTagId.TemplateName)]
        public string Template { get; set; }

        public static new NewDataPushConfigRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewDataPushConfigRequest>(message);
        }
    }
}
