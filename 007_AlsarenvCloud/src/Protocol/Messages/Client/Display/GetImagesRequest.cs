/*
 * Batch image request made of a channel id plus a list of GetImageRequest items. Each item carries
 * its own ChannelId and ImageIndex.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Display
{
    [MessageClass( DisplayTagId.GetImages )]
    public class GetImagesRequest : DictionaryMessage
    {
        [MessageMember( DisplayTagId.DisplayChannelId )]
        public string ChannelId { get; set; }

        /// <summary>
        /// Entries are tagged GetImage, the same tag that appears on GetImageRequest's class
        /// attribute.
        /// </summary>
        [MessageListMember( DisplayTagId.Requests, DisplayTagId.GetImage )]
        public IReadOnlyList<GetImageRequest> Requests { get; set; }

        public static GetImagesRequest Convert( Message message )
        {
            return ConvertToMessage<GetImagesRequest>( message );
        }
    }
}
