/*
 * Reply that lists assistants as UserInfoMessage entries. It uses the same UserInfoes and UserInfo
 * tag pair as AdminFindStudentsSuccess, so only the class tag tells the two replies apart.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    /// <summary>
    /// 获取班级所有课程的助教
    /// </summary>
    [MessageClass(AdminTagId.AdminFindAssistantsSuccess)]
    class AdminFindAssistantsSuccess : DictionaryMessage
    {
        /// <summary>
        /// 助教基本信息列表
        /// </summary>
        [MessageListMember(AdminTagId.UserInfoes, AdminTagId.UserInfo)]
        public IReadOnlyList<UserInfoMessage> UserInfoes { get; set; }

        /// <summary>
        /// Reads the assistant list from a received Message.
        /// </summary>
        public static AdminFindAssistantsSuccess Convert(Message message)
        {
            return ConvertToMessage<AdminFindAssistantsSuccess>(message);
        }
    }
}
