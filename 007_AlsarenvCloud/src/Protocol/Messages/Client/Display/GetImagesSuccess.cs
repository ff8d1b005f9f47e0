/*
 * Batch image reply listing GetImageSuccess items, each of which carries its own ImageIndex next
 * to the bytes.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Display
{
    [MessageClass( DisplayTagId.GetImagesSuccess )]
    public class GetImagesSuccess : DictionaryMessage
    {
        [MessageListMember( DisplayTagId.Images, DisplayTagId.GetImageSuccess )]
        public IReadOnlyList<GetImageSuccess> Images { get; set; }

        public static GetImagesSuccess Convert( Message message )
        {
            return ConvertToMessage<GetImagesSuccess>( message );
        }
    }
}
