/*
 * Admin request to create a class with a name, description, teacher id and the id of the
 * requesting admin; Convert gets it from a received Message through ConvertToMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    [MessageClass(AdminTagId.AdminCreateClassRequest)]
    class AdminCreateClassRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// Tagged Description, the same tag AdminClassMessage uses for a class's description.
        /// </summary>
        [MessageMember(AdminTagId.Description)]
        public string Description { get; set; }

        [MessageMember(AdminTagId.TeacherId)]
        public string TeacherId { get; set; }

        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        public static AdminCreateClassRequest Convert(Message message)
        {
            return ConvertToMessage<AdminCreateClassRequest>(message);
        }
    }
}
