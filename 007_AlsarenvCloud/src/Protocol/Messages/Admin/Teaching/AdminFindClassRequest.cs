/*
 * Asks for a single class by its id. Unlike AdminFindClassesRequest, it carries no admin filter
 * and does not extend FindPagedCollectionRequest.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    /// <summary>
    /// 管理员获取班级请求
    /// </summary>
    [MessageClass(AdminTagId.AdminFindClassRequest)]
    class AdminFindClassRequest : ClientRequestMessage
    {
        /// <summary>
        /// 班级标识
        /// </summary>
        [MessageMember(AdminTagId.ClassId)]
        public string ClassId { get; set; }

        /// <summary>
        /// Converts a received Message into this request.
        /// </summary>
        public static AdminFindClassRequest Convert(Message message)
        {
            return ConvertToMessage<AdminFindClassRequest>(message);
        }
    }
}
