/*
 * Query for the classes of one administrator, given by AdminId. It extends
 * FindPagedCollectionRequest and adds that one field.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    /// <summary>
    /// 查找班级集合请求
    /// </summary>
    [MessageClass(AdminTagId.AdminFindClassesRequest)]
    class AdminFindClassesRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// 管理员标识
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// Reads the query from a received Message.
        /// </summary>
        public static AdminFindClassesRequest Convert(Message message)
        {
            return ConvertToMessage<AdminFindClassesRequest>(message);
        }
    }
}
