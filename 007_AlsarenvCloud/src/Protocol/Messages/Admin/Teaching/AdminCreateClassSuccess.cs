/*
 * Success reply after an administrator creates a class, carrying back just the class id under the
 * ClassId tag.
 */
using Alsaren.IUS.Common.Transfer;
namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    /// <summary>
    /// 管理员创建班级成功
    /// </summary>
    [MessageClass(AdminTagId.AdminCreateClassSuccess)]
    class AdminCreateClassSuccess : DictionaryMessage
    {

        /// <summary>
        /// 班级标识
        /// </summary>
        [MessageMember(AdminTagId.ClassId)]
        public string ClassId { get; set; }

        /// <summary>
        /// Reads the reply from a received Message via ConvertToMessage.
        /// </summary>
        public static AdminCreateClassSuccess Convert(Message message)
        {
            return ConvertToMessage<AdminCreateClassSuccess>(message);
        }
    }
}
