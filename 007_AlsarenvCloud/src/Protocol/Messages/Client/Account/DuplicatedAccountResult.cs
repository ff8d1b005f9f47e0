using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.DuplicatedAccountResult.
    /// </summary>
    [MessageClass(AccountTagId.DuplicatedAccountResult)]
    internal class DuplicatedAccountResult : DictionaryMessage
    {
        /// <summary>
        /// Converts receiver to DuplicatedAccountResult.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return DuplicatedAccountResult.</returns>
        public static DuplicatedAccountResult Convert(Message message)
        {
            // This type declares no members of its own. The message id alone carries its meaning,
            // so conversion yields an object whose only content comes from the base class.
            return DictionaryMessage.ConvertToMessage<DuplicatedAccountResult>(message);
        }
    }
}
