/*
 * Plain class holding only an empty constructor, with no message tag, fields or Convert helper.
 */
namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
    class RtcChatDisconnectNortification
    {
        public RtcChatDisconnectNortification()
        {
        }
    }
}
