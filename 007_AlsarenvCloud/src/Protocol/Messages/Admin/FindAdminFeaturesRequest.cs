/*
 * Request naming one admin by AdminId, sent under the FindAdminFeaturesRequest class tag. Convert
 * rebuilds it from a Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindAdminFeaturesRequest)]
    class FindAdminFeaturesRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        public static new FindAdminFeaturesRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAdminFeaturesRequest>(message);
        }
    }
}
