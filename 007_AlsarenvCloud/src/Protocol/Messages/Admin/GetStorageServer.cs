/*
 * Pairs a member-less storage-server request with a result that carries one URL string. Request
 * and result have distinct class tags, and each is built from a generic Message by its own
 * Convert.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// Only the class tag identifies this request, since it carries no data members.
    /// </summary>
    [MessageClass(AdminTagId.GetStorageServer)]
    internal class GetStorageServerRequest : ClientRequestMessage
    {
        public static GetStorageServerRequest Convert(Message message)
        {
            return ConvertToMessage<GetStorageServerRequest>(message);
        }

    }

    [MessageClass(AdminTagId.GetStorageServerResult)]
    internal class GetStorageServerResult : DictionaryMessage
    {
        [MessageMember(AdminTagId.StorageServerUrl)]
        public string ServerUrl { get; set; }

        public static GetStorageServerResult Convert(Message message)
        {
            return ConvertToMessage<GetStorageServerResult>(message);
        }
    }
}
