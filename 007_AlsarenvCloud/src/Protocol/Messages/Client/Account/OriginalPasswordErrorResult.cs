/*
 * Result with no fields, identified only by its OriginalPasswordErrorResult class tag. Convert
 * maps a generic Message onto it through the base helper.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.OriginalPasswordErrorResult)]
    class OriginalPasswordErrorResult : DictionaryMessage
    {
        public static OriginalPasswordErrorResult Convert(Message message)
        {
            return ConvertToMessage<OriginalPasswordErrorResult>(message);
        }
    }
}
