/*
 * Result under the ExccedMaxLimit class tag that carries the limit as a string under
 * MaxLimitValue. Convert rebuilds it from a Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ExccedMaxLimit)]
    class ExccedMaxLimitResult : DictionaryMessage
    {
        [MessageMember(AdminTagId.MaxLimitValue)]
        public string MaxLimitValue { get; set; }

        public static new ExccedMaxLimitResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ExccedMaxLimitResult>(message);
        }
    }
}
