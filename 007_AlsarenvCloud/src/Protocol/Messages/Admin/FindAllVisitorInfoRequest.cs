using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting the all visitor informations.
    /// </summary>
    [MessageClass(AdminTagId.FindAllVisitorInfoRequest)]
    class FindAllVisitorInfoRequest : DictionaryMessage
    {
        /// <summary>
        /// The administrator identifier.
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// This request derives directly from DictionaryMessage, not from ClientRequestMessage, so
        /// none of the ClientRequestMessage members are part of it.
        /// </summary>
        public static new FindAllVisitorInfoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllVisitorInfoRequest>(message);
        }
    }
}
