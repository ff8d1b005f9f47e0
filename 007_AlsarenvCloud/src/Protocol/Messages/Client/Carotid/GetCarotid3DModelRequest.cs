/*
 * Asks for the carotid 3D models of one terminal record, given only its TerminalRecordId. It
 * derives directly from DictionaryMessage, not from ClientRequestMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Carotid
{
    [MessageClass(CarotidTagId.GetCarotid3DModelRequest)]
    internal class GetCarotid3DModelRequest:DictionaryMessage
    {
        [MessageMember(CarotidTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }


        public static GetCarotid3DModelRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetCarotid3DModelRequest>(message);
        }
    }
}
