using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for the specified the feature to user.
    /// </summary>
    [MessageClass(AdminTagId.FindFeatureInfoResult)]
    class FindFeatureInfoResult : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets the feature information.
        /// </summary>
        /// <value>
        /// The feature information.
        /// </value>
        [MessageMember(AdminTagId.FeatureInfo)]
        public FeatureInfoMessage FeatureInfoMessage { get; set; }

        /// <summary>
        /// Hides the base Convert. The single FeatureInfoMessage is read from the FeatureInfo tag,
        /// the same tag used for list items in FindFeatureInfoesResult.
        /// </summary>
        public static new FindFeatureInfoResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindFeatureInfoResult>(message);
        }
    }
}
