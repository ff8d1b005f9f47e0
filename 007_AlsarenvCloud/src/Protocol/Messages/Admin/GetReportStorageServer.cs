/*
 * Pairs a member-less request with a result that returns one server URL string for report storage.
 * Each class gets its typed instance from a generic Message through its own Convert.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// The request declares no members, so its class tag alone tells the receiver what is being
    /// asked.
    /// </summary>
    [MessageClass(AdminTagId.GetReportStorageServer)]
    internal class GetReportStorageServerRequest : ClientRequestMessage
    {
        public static GetReportStorageServerRequest Convert(Message message)
        {
            return ConvertToMessage<GetReportStorageServerRequest>(message);
        }

    }

    [MessageClass(AdminTagId.GetReportStorageServerResult)]
    internal class GetReportStorageServerResult : DictionaryMessage
    {
        /// <summary>
        /// The value travels under the StorageServerUrl tag, the same tag the general
        /// storage-server result uses.
        /// </summary>
        [MessageMember(AdminTagId.StorageServerUrl)]
        public string ServerUrl { get; set; }

        public static GetReportStorageServerResult Convert(Message message)
        {
            return ConvertToMessage<GetReportStorageServerResult>(message);
        }
    }
}
