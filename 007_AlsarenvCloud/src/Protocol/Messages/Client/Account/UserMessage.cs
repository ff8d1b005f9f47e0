/*
 * Nested user profile message bound to the UserInfo tag, carrying id, nickname, gender, region,
 * hospital and department. UpdateUserInfoRequest holds one of these. Its profile fields use
 * AccountTagId tags, whereas the account replies bind similar fields to AddressBookTagId.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.UserInfo)]
    class UserMessage : DictionaryMessage
    {
        [MessageMember(AccountTagId.UserId)]
        public string UserId { set; get; }

        [MessageMember(AccountTagId.NickName)]
        public string NickName { set; get; }

        [MessageMember(AccountTagId.GenderType)]
        public GenderType GenderType { set; get; }

        [MessageMember(AccountTagId.Region)]
        public string Region { set; get; }

        /// <summary>
        /// Hospital is bound to the tag spelled Hosptial in AccountTagId.
        /// </summary>
        [MessageMember(AccountTagId.Hosptial)]
        public string Hospital { set; get; }

        [MessageMember(AccountTagId.Department)]
        public string Department { set; get; }

        public static UserMessage Convert(Message message)
        {
            return ConvertToMessage<UserMessage>(message);
        }
    }
}
