/*
 * Declares an empty reply to organization creation, so only its class tag reaches the receiver.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.NewOrganizationResult)]
    internal class NewOrganizationResult : DictionaryMessage
    {
        public static NewOrganizationResult Convert(Message message)
        {
            return ConvertToMessage<NewOrganizationResult>(message);
        }
    }
}
