/*
 * Has no fields, so its chat tag alone identifies the request; Convert rebuilds this type from a
 * generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
    [MessageClass(ChatTagId.GetRtcServerUrlRequest)]
    class GetRtcServerUrlRequest : DictionaryMessage
    {
        public static GetRtcServerUrlRequest Convert(Message message)
        {
            return ConvertToMessage<GetRtcServerUrlRequest>(message);
        }
    }
}
