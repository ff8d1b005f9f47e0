/*
 * Reply holding one string, the RTC server URL, under the RtcServerUrl tag; Convert rebuilds this
 * typed reply from a generic Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
    [MessageClass(ChatTagId.GetRtcServerUrlResult)]
    class GetRtcServerUrlResult : DictionaryMessage
    {
        [MessageMember(ChatTagId.RtcServerUrl)]
        public string Url { get; set; } 

        public static GetRtcServerUrlResult Convert(Message message)
        {
            return ConvertToMessage<GetRtcServerUrlResult>(message);
        }
    }
}
