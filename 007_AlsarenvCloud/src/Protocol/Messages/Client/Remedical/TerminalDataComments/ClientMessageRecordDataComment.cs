/*
 * Declares the client messages for comments on a single terminal data item: add, list, update and
 * delete. Add, list and update each have a success reply class, while delete has only its request.
 * Every property binds to a RemedicalTagId tag. A comment travels as an ImageCommentMessage,
 * either alone under TerminalDataComment or in a TerminalDataComments list with that same item
 * tag. Add, update and delete derive from ClientRequestMessage, while the list request and the
 * replies derive from DictionaryMessage. Each class has its own static Convert that hides the base
 * one and calls DictionaryMessage.ConvertToMessage for its type.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDataComments
{
	[MessageClass(RemedicalTagId.AddTerminalDataComment)]
    class AddRecordDataCommentRequest : ClientRequestMessage
    {
        #region Properties
        [MessageMember(RemedicalTagId.RdAccountId)]
        public string UserId { get; set; }

        [MessageMember(RemedicalTagId.TerminalDataCommentDesc)]
        public String Description { get; set; }

        /// <summary>
        /// Score is carried as a Double under the Score tag, which UpdateRecordDataCommentRequest
        /// also uses.
        /// </summary>
        [MessageMember(RemedicalTagId.Score)]
        public Double Score { get; set; }

        /// <summary>
        /// TerminalDataId names the data item being commented on. GetRecordDataCommentsRequest uses
        /// the same tag to ask for that item's comments.
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalDataId)]
        public String TerminalDataId { get; set; }
        #endregion

        #region Static
        public static new AddRecordDataCommentRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddRecordDataCommentRequest>(message);
        }
        #endregion
    }
	[MessageClass(RemedicalTagId.AddTerminalDataCommentSuccess)]
    class AddRecordDataCommentSuccess : DictionaryMessage
    {
        #region Properties
        /// <summary>
        /// The reply returns the whole comment as an ImageCommentMessage, under the same tag used
        /// for each entry of the comment lists.
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalDataComment)]
        public ImageCommentMessage TerminalDataComment { get; set; }
        #endregion

        #region Static
        public static new AddRecordDataCommentSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddRecordDataCommentSuccess>(message);
        }
        #endregion
    }
	[MessageClass(RemedicalTagId.DeleteTerminalDataComment)]
    class DeleteRecordDataCommentRequest : ClientRequestMessage
    {
        #region Properties
        /// <summary>
        /// CommentId is bound to TerminalDataCommentId, the tag UpdateRecordDataCommentRequest
        /// exposes as a property of that name. The property names differ, but the key is the same.
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalDataCommentId)]
        public string CommentId { get; set; }
        #endregion

        #region Static
        public static new DeleteRecordDataCommentRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DeleteRecordDataCommentRequest>(message);
        }
        #endregion
    }
	[MessageClass(RemedicalTagId.GetTerminalDataComments)]
    class GetRecordDataCommentsRequest : DictionaryMessage
    {
        #region Properties
        [MessageMember(RemedicalTagId.TerminalDataId)]
        public String TerminalDataId { get; set; }
        [MessageMember(RemedicalTagId.RdAccountId)]
        public string UserId { get; set; }
        #endregion

        #region Static
        public static new GetRecordDataCommentsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRecordDataCommentsRequest>(message);
        }
        #endregion
    }
	[MessageClass(RemedicalTagId.GetTerminalDataCommentsSuccess)]
    class GetRecordDataCommentsSuccess : DictionaryMessage
    {
        #region Properties
        [MessageListMember(RemedicalTagId.TerminalDataComments, RemedicalTagId.TerminalDataComment)]
        public IReadOnlyList<ImageCommentMessage> TerminalDataComments { get; set; }
        #endregion

        #region Static
        public static new GetRecordDataCommentsSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRecordDataCommentsSuccess>(message);
        }
        #endregion
    }
	[MessageClass(RemedicalTagId.UpdateTerminalDataComment)]
    class UpdateRecordDataCommentRequest : ClientRequestMessage
    {
        #region Properties
        /// <summary>
        /// The comment is identified by its own id here, not by a data id or user id. Description
        /// and Score reuse the tags of the add request.
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalDataCommentId)]
        public string TerminalDataCommentId { get; set; }

        [MessageMember(RemedicalTagId.TerminalDataCommentDesc)]
        public String Description { get; set; }

        [MessageMember(RemedicalTagId.Score)]
        public Double Score { get; set; }
        #endregion

        #region Static
        public static new UpdateRecordDataCommentRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateRecordDataCommentRequest>(message);
        }
        #endregion
    }
	[MessageClass(RemedicalTagId.UpdateTerminalDataCommentSuccess)]
    class UpdateRecordDataCommentSuccess : DictionaryMessage
    {
        #region Properties
        /// <summary>
        /// Only the modification time comes back, whereas the add reply returns the full comment.
        /// </summary>
        [MessageMember(RemedicalTagId.ModifyTime)]
        public DateTime ModifyTime { get; set; }
        #endregion
        #region Static
        public static new UpdateRecordDataCommentSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateRecordDataCommentSuccess>(message);
        }
        #endregion
    }
} 
