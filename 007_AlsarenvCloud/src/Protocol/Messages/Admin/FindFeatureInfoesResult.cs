using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for the specified the feature to user.
    /// </summary>
    [MessageClass(AdminTagId.FindFeatureInfoesResult)]
    class FindFeatureInfoesResult : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets the total count.
        /// </summary>
        /// <value>
        /// The total count.
        /// </value>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// Gets or sets the feature infoes.
        /// </summary>
        /// <value>
        /// The feature infoes.
        /// </value>
        [MessageListMember(AdminTagId.FeatureInfoes, AdminTagId.FeatureInfo)]
        public IReadOnlyList<FeatureInfoMessage> FeatureInfoes { get; set; }

        /// <summary>
        /// TotalCount is meant to count every match, while FeatureInfoes holds only the requested
        /// page. Each list item uses the FeatureInfo tag, like the single result in
        /// FindFeatureInfoResult.
        /// </summary>
        public static new FindFeatureInfoesResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindFeatureInfoesResult>(message);
        }
    }
}
