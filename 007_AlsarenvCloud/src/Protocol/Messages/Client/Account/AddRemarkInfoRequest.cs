using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.AddRemarkInfoRequest.
    /// </summary>
    [MessageClass(AccountTagId.AddRemarkInfoRequest)]
    internal class AddRemarkInfoRequest : ClientRequestMessage
    {
        /// <summary>
        /// Gets or sets source id.
        /// </summary>
        [MessageMember(AccountTagId.SourceUserId)]
        public string SourceUserId { get; set; }
        /// <summary>
        /// Gets or sets target id, that is, we want to change his/her remark name.
        /// </summary>
        [MessageMember(AccountTagId.TargetUserId)]
        public string TargetUserId { get; set; }
        /// <summary>
        /// Gets or sets new remark Name.
        /// </summary>
        [MessageMember(AccountTagId.RemarkName)]
        public string RemarkName { get; set; }
        /// <summary>
        /// Converts receiver to AddRemarkInfoRequest.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return AddRemarkInfoRequest.</returns>
        public static AddRemarkInfoRequest Convert(Message message)
        {
            // Fills SourceUserId, TargetUserId and RemarkName from their tags. The shape is the
            // same as ChangeFriendRemarkNotification, but the class is chosen by the
            // AddRemarkInfoRequest message id, so the two cannot stand in for each other even with
            // the same fields.
            return DictionaryMessage.ConvertToMessage<AddRemarkInfoRequest>(message);
        }
    }
}
