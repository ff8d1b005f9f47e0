/*
 * Typed form of a request that carries no fields beyond its base type; Convert turns a received
 * Message into this class.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting applications.
    /// </summary>
    [MessageClass(AdminTagId.FindApplications)]
    class FindApplicationsRequest : ClientRequestMessage
    {
        public static new FindApplicationsRequest Convert(Message message)
        {
            // DictionaryMessage.ConvertToMessage does the mapping, generic over this request type.
            return DictionaryMessage.ConvertToMessage<FindApplicationsRequest>(message);
        }
    }
}
