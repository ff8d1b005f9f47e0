using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting the specified feature information.
    /// </summary>
    [MessageClass(AdminTagId.FindFeatureInfoRequest)]
    class FindFeatureInfoRequest : ClientRequestMessage
    {
        /// <summary>
        /// The feature identifier.
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string FeatureId { get; set; }

        /// <summary>
        /// The feature identifier is sent under the generic Id tag, not under a feature-specific
        /// tag.
        /// </summary>
        public static new FindFeatureInfoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindFeatureInfoRequest>(message);
        }
    }
}
