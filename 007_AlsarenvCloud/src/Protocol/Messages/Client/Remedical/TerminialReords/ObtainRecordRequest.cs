/*
 * Message naming a terminal record and a user, derived directly from DictionaryMessage and tagged
 * ObtainTerminalRecord; Convert rebuilds it from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords
{
    [MessageClass(RemedicalTagId.ObtainTerminalRecord)]
    class ObtainRecordRequest : DictionaryMessage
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

        public new static ObtainRecordRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ObtainRecordRequest>(message);
        }

        #endregion
    }
}
