/*
 * Same shape and same list and item tags as GetCourseInfoResult. It differs in being bound to the
 * GetCourseInfoResult2 class tag and in exposing the list as Courses instead of Users.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using System.Collections.Generic;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(TrainingTagId.GetCourseInfoResult2)]
    class GetCourseInfoResult2 : DictionaryMessage
    {
        [MessageListMember(AccountTagId.SearchUsersMessage, AccountTagId.ApplicationInfoMessage)]
        public IEnumerable<ApplicationInfoMessage> Courses { get; set; }
       
        public static GetCourseInfoResult2 Convert(Message message)
        {
            return ConvertToMessage<GetCourseInfoResult2>(message);
        }

    }
}
