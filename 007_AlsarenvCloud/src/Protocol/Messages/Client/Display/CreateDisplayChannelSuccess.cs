/*
 * Reply for a created display channel, giving its id, basic data as an IBuffer and an image count,
 * each tagged with a DisplayTagId key.
 */
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Display
{
    [MessageClass( DisplayTagId.CreateDisplayChannelSuccess )]
    public class CreateDisplayChannelSuccess : DictionaryMessage
    {
        [MessageMember( DisplayTagId.DisplayChannelId )]
        public string ChannelId { get; set; }

        /// <summary>
        /// BasicData is an IBuffer from Alsaren.IUS.Common.IO, whereas GetImageSuccess carries its
        /// image as a byte array.
        /// </summary>
        [MessageMember( DisplayTagId.BasicData )]
        public IBuffer BasicData { get; set; }
        
        [MessageMember( DisplayTagId.ImageCount )]
        public int ImageCount { get; set; }

        public static CreateDisplayChannelSuccess Convert( Message message )
        {
            return ConvertToMessage<CreateDisplayChannelSuccess>( message );
        }
    }
}
