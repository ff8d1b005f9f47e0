/*
 * Updates a class's name and description, with the class identified by ClassId. Description is
 * bound to AdminTagId.Description, while the diagnosis and share messages carry their text under
 * ApplyDescription.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    /// <summary>
    /// 管理员更新班级请求
    /// </summary>
    [MessageClass(AdminTagId.AdminUpdateClassRequest)]
    class AdminUpdateClassRequest : ClientRequestMessage
    {
        /// <summary>
        /// 班级标识
        /// </summary>
        [MessageMember(AdminTagId.ClassId)]
        public string ClassId { get; set; }

        /// <summary>
        /// 班级名称
        /// </summary>
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// 班级简介
        /// </summary>
        [MessageMember(AdminTagId.Description)]
        public string Description { get; set; }

        /// <summary>
        /// Reads the update request from a received Message via ConvertToMessage.
        /// </summary>
        public static AdminUpdateClassRequest Convert(Message message)
        {
            return ConvertToMessage<AdminUpdateClassRequest>(message);
        }
    }
}
