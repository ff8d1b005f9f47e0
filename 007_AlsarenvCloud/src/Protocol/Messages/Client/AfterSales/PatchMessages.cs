/*
 * Defines an internal request carrying UserId and Keyword and a result carrying a list of
 * PatchMessage items. The request derives from ClientRequestMessage, the result from
 * DictionaryMessage, and each converts an incoming Message through ConvertToMessage.
 */
namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using System.Collections.Generic;
    using Alsaren.IUS.Common.Transfer;

    [MessageClass(AfterSalesTagId.FindPatchesRequest)]
    class FindPatchesByUserIdRequest : ClientRequestMessage
    {

        [MessageMember(AfterSalesTagId.UserId)]
        public string UserId
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.Keyword)]
        public string Keyword
        {
            get;
            set;
        }
        
        public static new FindPatchesByUserIdRequest Convert(Message message)
        {
            return ConvertToMessage<FindPatchesByUserIdRequest>(message);
        }
    }

    [MessageClass(AfterSalesTagId.FindPatchesResult)]
    class FindPatchesByUserIdResult : DictionaryMessage
    {

        /// <summary>
        /// The list is tagged with both Patches and Patch, and it is null on a new instance until
        /// assigned.
        /// </summary>
        [MessageListMember(AfterSalesTagId.Patches, AfterSalesTagId.Patch)]
        public IReadOnlyList<PatchMessage> Patches
        {
            get;
            set;
        }

        public static new FindPatchesByUserIdResult Convert(Message message)
        {
            return ConvertToMessage<FindPatchesByUserIdResult>(message);
        }
    }
}
