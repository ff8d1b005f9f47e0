using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response administrator list to user.
    /// </summary>
    [MessageClass(AdminTagId.FindAllAdminsResult)]
    class FindAllAdminsResult : DictionaryMessage
    {
        /// <summary>
        /// The administrators information.
        /// </summary>
        [MessageListMember(AdminTagId.AdminInfoes, AdminTagId.AdminInfo)]
        public IReadOnlyList<AdminInfoMessage> AdminInfoMessages { get; set; }

        /// <summary>
        /// Hides the base Convert so that callers get a typed result. AdminInfoMessages is read
        /// from the AdminInfoes list tag, with each entry under AdminInfo.
        /// </summary>
        public static new FindAllAdminsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllAdminsResult>(message);
        }
    }
}
