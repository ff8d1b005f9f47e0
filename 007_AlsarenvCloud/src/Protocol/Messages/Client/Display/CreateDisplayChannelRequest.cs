/*
 * Request to open a display channel for a file. It sends a file token and a VidType value that
 * sets the data type, each under its own DisplayTagId key.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Display
{
    [MessageClass(DisplayTagId.CreateDisplayChannel)]
    public class CreateDisplayChannelRequest : ClientRequestMessage
    {
        [MessageMember(DisplayTagId.FileToken)]
        public string FileToken { get; set; }

        [MessageMember(DisplayTagId.DataType)]
        public VidType DataType { get; set; }

        public static CreateDisplayChannelRequest Convert(Message message)
        {
            return ConvertToMessage<CreateDisplayChannelRequest>(message);
        }
    }
}
