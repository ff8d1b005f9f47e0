using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting the feature information list.
    /// </summary>
    [MessageClass(AdminTagId.FindFeatureInfoes)]
    class FindFeatureInfoesRequest : FindPagedCollectionRequest
    {

        /// <summary>
        /// Paging and keyword filtering come entirely from FindPagedCollectionRequest. This request
        /// adds no members of its own.
        /// </summary>
        public static new FindFeatureInfoesRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindFeatureInfoesRequest>(message);
        }
    }
}
