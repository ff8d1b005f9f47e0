/*
 * Result holding a list of ApplicationInfoMessage entries under the Applications tag, with one
 * Application element each. Convert rebuilds it from a Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindAdminFeaturesResult)]
    class FindAdminFeaturesResult : DictionaryMessage
    {
        [MessageListMember(AdminTagId.Applications, AdminTagId.Application)]
        public IReadOnlyList<ApplicationInfoMessage> ApplicationMessages { get; set; }

        public static new FindAdminFeaturesResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAdminFeaturesResult>(message);
        }
    }
}
