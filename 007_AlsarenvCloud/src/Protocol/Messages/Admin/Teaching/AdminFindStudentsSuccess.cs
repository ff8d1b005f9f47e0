/*
 * Reply that lists a class's students as UserInfoMessage entries, under the UserInfoes list tag
 * with UserInfo on each element. This is the same tag pair that AdminFindAssistantsSuccess uses.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    /// <summary>
    /// 管理员获取班级下学生成功
    /// </summary>
    [MessageClass(AdminTagId.AdminFindStudentsSuccess)]
    class AdminFindStudentsSuccess : DictionaryMessage
    {
        /// <summary>
        /// 学生基本信息列表
        /// </summary>
        [MessageListMember(AdminTagId.UserInfoes,AdminTagId.UserInfo)]
        public IReadOnlyList<UserInfoMessage> UserInfoes { get; set; }

        /// <summary>
        /// Typed conversion of a received Message into this reply.
        /// </summary>
        public static AdminFindStudentsSuccess Convert(Message message)
        {
            return ConvertToMessage<AdminFindStudentsSuccess>(message);
        }
    }
}
