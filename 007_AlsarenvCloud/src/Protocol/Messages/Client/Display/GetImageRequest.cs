/*
 * Request for one image of a display channel by index. It is also the item type of
 * GetImagesRequest.Requests, under the GetImage tag.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Display
{
    [MessageClass( DisplayTagId.GetImage )]
    public class GetImageRequest: DictionaryMessage
    {
        [MessageMember( DisplayTagId.DisplayChannelId )]
        public string ChannelId { get; set; }

        [MessageMember( DisplayTagId.ImageIndex )]
        public int ImageIndex { get; set; }

        public static GetImageRequest Convert( Message message )
        {
            return ConvertToMessage<GetImageRequest>( message );
        }
    }
}
