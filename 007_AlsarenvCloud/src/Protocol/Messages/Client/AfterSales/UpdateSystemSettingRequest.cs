/*
 * Carries a target id, a content string and a Failed flag under after-sales tags. It derives from
 * DictionaryMessage, not ClientRequestMessage, and ConvertToMessage rebuilds it from a received
 * message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    [MessageClass(AfterSalesTagId.UpdateSystemSettingRequest)]
    public class UpdateSystemSettingRequest:DictionaryMessage
    {
        [MessageMember(AfterSalesTagId.TargetId)]
        public string TargetId { get; set; }

        [MessageMember(AfterSalesTagId.Content)]
        public string Content { get; set; }

        [MessageMember(AfterSalesTagId.Failed)]
        public bool Failed { get; set; }

        public static UpdateSystemSettingRequest Convert(Message message)
        {
            return ConvertToMessage<UpdateSystemSettingRequest>(message);
        }
    }
}
