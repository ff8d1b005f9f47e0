using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.FindAvailableVisitorAccountResult.
    /// </summary>
    [MessageClass(AccountTagId.FindAvailableVisitorAccountResult)]
    internal class FindAvailableVisitorAccountResult : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets account name.
        /// </summary>
        [MessageMember(AccountTagId.Name)]
        public string UserName { get; set; }
        /// <summary>
        /// Converts receiver to FindAvailableVisitorAccountResult.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return FindAvailableVisitorAccountResult.</returns>
        public static FindAvailableVisitorAccountResult Convert(Message message)
        {
            // UserName is bound to the Name tag. The property name differs from the tag name, so
            // search by tag rather than by property name when tracing this field.
            return DictionaryMessage.ConvertToMessage<FindAvailableVisitorAccountResult>(message);
        }
    }
}
