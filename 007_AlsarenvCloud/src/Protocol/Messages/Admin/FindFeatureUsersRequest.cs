using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting get user list by features.
    /// </summary>
    [MessageClass(AdminTagId.FindFeatureUsersRequest)]
    class FindFeatureUsersRequest : ClientRequestMessage
    {
        /// <summary>
        /// The administrator identifier.
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// Gets or sets the feature.
        /// </summary>
        /// <value>
        /// The feature.
        /// </value>
        [MessageMember(AdminTagId.FeatureSource)]
        public FeatureSource Feature { get; set; }

        /// <summary>
        /// Selects users by a FeatureSource enum, sent under the FeatureSource tag, together with
        /// an AdminId. If the feature is absent from the message, the converter's default applies,
        /// which may be the enum's zero value.
        /// </summary>
        public static new FindFeatureUsersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindFeatureUsersRequest>(message);
        }
    }
}
