/*
 * Reply to a class query. It holds AdminClassMessage entries, each tagged AdminClassMessage inside
 * the UltrasonicClasses list, plus TotalCount, which is sent on its own rather than computed from
 * the list length.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    /// <summary>
    /// 查找班级集合成功
    /// </summary>
    [MessageClass(AdminTagId.AdminFindClassesSuccess)]
    class AdminFindClassesSuccess : DictionaryMessage
    {
        /// <summary>
        /// 班级集合
        /// </summary>
        [MessageListMember(AdminTagId.UltrasonicClasses, AdminTagId.AdminClassMessage)]
        public IReadOnlyList<AdminClassMessage> Classes { get; set; }

        /// <summary>
        /// 班级总数
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// Converts a received Message into this reply.
        /// </summary>
        public static AdminFindClassesSuccess Convert(Message message)
        {
            return ConvertToMessage<AdminFindClassesSuccess>(message);
        }
    }
}
