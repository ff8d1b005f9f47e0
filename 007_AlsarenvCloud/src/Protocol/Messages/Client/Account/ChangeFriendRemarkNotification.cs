using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.ChangeFriendRemarkNotification.
    /// </summary>
    [MessageClass(AccountTagId.ChangeFriendRemarkNotification)]
    internal class ChangeFriendRemarkNotification : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets source id.
        /// </summary>
        [MessageMember(AccountTagId.SourceUserId)]
        public string SourceUserId { get; set; }
        /// <summary>
        /// Gets or sets target id, that is, we want to change his/her remarkname.
        /// </summary>
        [MessageMember(AccountTagId.TargetUserId)]
        public string TargetUserId { get; set; }
        /// <summary>
        /// Gets or sets new remark Name.
        /// </summary>
        [MessageMember(AccountTagId.RemarkName)]
        public string RemarkName { get; set; }
        /// <summary>
        /// Converts receiver to ChangeFriendRemarkNotification.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return ChangeFriendRemarkNotification.</returns>
        public static ChangeFriendRemarkNotification Convert(Message message)
        {
            // Fills the same three remark fields as AddRemarkInfoRequest, using the same tags, but
            // the class is keyed by the ChangeFriendRemarkNotification message id and derives from
            // DictionaryMessage rather than ClientRequestMessage.
            return DictionaryMessage.ConvertToMessage<ChangeFriendRemarkNotification>(message);
        }
    }
}
