/*
 * Empty request marked only by its GetServerTime tag; Convert rebuilds this type from a generic
 * Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Time
{
    [MessageClass(TimeTagId.GetServerTime)]
    class GetServerTimeRequest : DictionaryMessage
    {
        public static GetServerTimeRequest Convert(Message message)
        {
            return ConvertToMessage<GetServerTimeRequest>(message);
        }
    }
}
