/*
 * Request message derived from ClientRequestMessage that carries a terminal record id and a user
 * id under the DeleteFinishedTerminalRecord class tag; Convert rebuilds it from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords
{
    [MessageClass(RemedicalTagId.DeleteFinishedTerminalRecord)]
    class DeleteFinishedRecordRequest : ClientRequestMessage
    {
        #region Properties

        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        /// <summary>
        /// UserId travels under the RdAccountId tag, as in the other record requests.
        /// </summary>
        [MessageMember(RemedicalTagId.RdAccountId)]
        public string UserId { get; set; }

        #endregion

        #region Methods

        public static new DeleteFinishedRecordRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DeleteFinishedRecordRequest>(message);
        }

        #endregion
    }
}
