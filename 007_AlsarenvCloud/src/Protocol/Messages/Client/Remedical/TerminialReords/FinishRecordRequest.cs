/*
 * Message naming a terminal record and a user, derived directly from DictionaryMessage and tagged
 * FinishTerminalRecord; Convert rebuilds it from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords
{
    [MessageClass(RemedicalTagId.FinishTerminalRecord)]
    class FinishRecordRequest : DictionaryMessage
    {
        #region Properties

        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        /// <summary>
        /// Bound to the RdAccountId tag despite the UserId name.
        /// </summary>
        [MessageMember(RemedicalTagId.RdAccountId)]
        public string UserId { get; set; }

        #endregion

        #region Methods

        public new static FinishRecordRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FinishRecordRequest>(message);
        }

        #endregion
    }
}
