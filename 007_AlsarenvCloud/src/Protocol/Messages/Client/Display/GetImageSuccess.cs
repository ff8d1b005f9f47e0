/*
 * Reply for one image, holding the raw bytes and the ImageIndex they belong to. It is also the
 * item type of GetImagesSuccess.Images, under the GetImageSuccess tag.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Display
{
    [MessageClass(DisplayTagId.GetImageSuccess)]
    public class GetImageSuccess: DictionaryMessage
    {
        [MessageMember(DisplayTagId.Image)]
        public byte[] ImageData { get; set; }

        [MessageMember( DisplayTagId.ImageIndex )]
        public int ImageIndex { get; set; }

        public static GetImageSuccess Convert(Message message)
        {
            return ConvertToMessage<GetImageSuccess>(message);
        }
    }
}
