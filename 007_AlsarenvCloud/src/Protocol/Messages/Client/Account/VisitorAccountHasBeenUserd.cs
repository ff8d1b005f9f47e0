/*
 * Result with no fields, identified only by its VisitorAccountHasBeenUserd class tag. Convert maps
 * a generic Message onto it through the base helper.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.VisitorAccountHasBeenUserd)]
    class VisitorAccountHasBeenUserd : DictionaryMessage
    {
        public static VisitorAccountHasBeenUserd Convert(Message message)
        {
            return ConvertToMessage<VisitorAccountHasBeenUserd>(message);
        }
    }
}
