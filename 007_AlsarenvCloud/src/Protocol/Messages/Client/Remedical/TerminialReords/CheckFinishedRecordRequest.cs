/*
 * Request message derived from ClientRequestMessage that pairs a terminal record id with a user
 * id; Convert rebuilds it from a generic Message through DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords
{
    [MessageClass(RemedicalTagId.CheckFinishedTerminalRecord)]
    class CheckFinishedRecordRequest : ClientRequestMessage
    {
        #region Properties

        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        /// <summary>
        /// The property is named UserId but is bound to the RdAccountId tag.
        /// </summary>
        [MessageMember(RemedicalTagId.RdAccountId)]
        public string UserId { get; set; }

        #endregion

        #region Methods

        public static new CheckFinishedRecordRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CheckFinishedRecordRequest>(message);
        }

        #endregion
    }
}
