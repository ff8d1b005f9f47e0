/*
 * Result bound to TrainingTagId.GetCourseInfoResult. Its Users list reuses account tags,
 * SearchUsersMessage for the list and ApplicationInfoMessage for each item, so the items are
 * ApplicationInfoMessage objects.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using System.Collections.Generic;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(TrainingTagId.GetCourseInfoResult)]
    class GetCourseInfoResult : DictionaryMessage
    {
        [MessageListMember(AccountTagId.SearchUsersMessage, AccountTagId.ApplicationInfoMessage)]
        public IEnumerable<ApplicationInfoMessage> Users { get; set; }
       
        public static GetCourseInfoResult Convert(Message message)
        {
            return ConvertToMessage<GetCourseInfoResult>(message);
        }

    }
}
