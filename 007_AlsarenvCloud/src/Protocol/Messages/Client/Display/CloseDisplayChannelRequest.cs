/*
 * Request to close a display channel. It names the channel only by ChannelId, under the
 * DisplayChannelId tag that the other display messages also use.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Display
{
    [MessageClass( DisplayTagId.CloseDisplayChannel )]
    public class CloseDisplayChannelRequest : ClientRequestMessage
    {
        [MessageMember( DisplayTagId.DisplayChannelId )]
        public string ChannelId { get; set; }

        public static CloseDisplayChannelRequest Convert( Message message )
        {
            return ConvertToMessage<CloseDisplayChannelRequest>( message );
        }
    }
}
