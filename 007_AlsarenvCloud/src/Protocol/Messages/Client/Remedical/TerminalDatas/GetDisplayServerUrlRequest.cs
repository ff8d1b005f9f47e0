/*
 * Declares a request with no members of its own, so its GetDisplayServerUrl class tag is its whole
 * content; it also has a typed Convert.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas
{
	[MessageClass(RemedicalTagId.GetDisplayServerUrl)]
    class GetDisplayServerUrlRequest : ClientRequestMessage
    {
        public static new GetDisplayServerUrlRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetDisplayServerUrlRequest>(message);
        }
    }
}
