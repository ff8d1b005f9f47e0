/*
 * The four aliases bring in only DictionaryMessage, Message and the two attributes from the
 * Transfer namespace, not the whole namespace. The class carries a user's id and name.
 * ImageCommentMessage nests it under the RemedicalUserInfo tag, which is also this class's own
 * tag.
 */
using DictionaryMessage = Alsaren.IUS.Common.Transfer.DictionaryMessage;
using Message = Alsaren.IUS.Common.Transfer.Message;
using MessageClassAttribute = Alsaren.IUS.Common.Transfer.MessageClassAttribute;
using MessageMemberAttribute = Alsaren.IUS.Common.Transfer.MessageMemberAttribute;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical
{
    /// <summary>
    /// 用户信息
    /// </summary>
    [MessageClass(RemedicalTagId.RemedicalUserInfo)]
    public class UserInfoMessage : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// ID
        /// </summary>
        [MessageMember(RemedicalTagId.ID)]
        public string Id { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        [MessageMember(RemedicalTagId.Name)]
        public string Name { get; set; }

        #endregion
        #region Methods

        /// <summary>
        /// Delegates to ConvertToMessage.
        /// </summary>
        public static UserInfoMessage Convert(Message message)
        {
            return ConvertToMessage<UserInfoMessage>(message);
        }

        #endregion
    }
}
