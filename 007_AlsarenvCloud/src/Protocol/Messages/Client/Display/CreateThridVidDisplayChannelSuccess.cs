/*
 * Channel-creation reply for the ThridVid case. It has the same id, BasicData and ImageCount
 * fields as CreateDisplayChannelSuccess, plus an ExtendedData buffer.
 */
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Display
{
    [MessageClass( DisplayTagId.CreateThridVidDisplayChannelSuccess )]
    public class CreateThridVidDisplayChannelSuccess : DictionaryMessage
    {
        [MessageMember( DisplayTagId.DisplayChannelId )]
        public string ChannelId { get; set; }

        [MessageMember( DisplayTagId.BasicData )]
        public IBuffer BasicData { get; set; }

        /// <summary>
        /// This is the one field that CreateDisplayChannelSuccess lacks. It is stored under the
        /// ExtendedData tag as a second IBuffer alongside BasicData.
        /// </summary>
        [MessageMember( DisplayTagId.ExtendedData )]
        public IBuffer ExtendedData { get; set; }

        [MessageMember( DisplayTagId.ImageCount )]
        public int ImageCount { get; set; }

        public static CreateThridVidDisplayChannelSuccess Convert( Message message )
        {
            return ConvertToMessage<CreateThridVidDisplayChannelSuccess>( message );
        }
    }
}
