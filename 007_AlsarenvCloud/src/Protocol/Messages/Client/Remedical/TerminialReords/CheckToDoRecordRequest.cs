/*
 * Message pairing a terminal record id with a user id. Unlike CheckFinishedRecordRequest, it
 * derives straight from DictionaryMessage rather than ClientRequestMessage; Convert rebuilds it
 * from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords
{
    [MessageClass(RemedicalTagId.CheckToDoTerminalRecord)]
    class CheckToDoRecordRequest : DictionaryMessage
    {
        #region Properties

        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        /// <summary>
        /// Carried under the RdAccountId tag.
        /// </summary>
        [MessageMember(RemedicalTagId.RdAccountId)]
        public string UserId { get; set; }

        #endregion

        #region Methods

        public new static CheckToDoRecordRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CheckToDoRecordRequest>(message);
        }

        #endregion
    }
}
