/*
 * Request message derived from ClientRequestMessage that names a terminal record by id, together
 * with a check flag and a creation time; Convert rebuilds it from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas
{
    [MessageClass(RemedicalTagId.GetPatientRecordDatasRequest)]
    class GetPatientRecordDatasRequest : ClientRequestMessage
    {
        #region Constructors
        public GetPatientRecordDatasRequest()
        {
        }

        #endregion

        #region Properties

        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }
        [MessageMember(RemedicalTagId.NeedCheckRecord)]
        public bool NeedCheckRecord { get; set; }
        /// <summary>
        /// This is a non-nullable DateTime, so an unset value stays at DateTime.MinValue rather
        /// than null.
        /// </summary>
        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        #endregion
        public new static GetPatientRecordDatasRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetPatientRecordDatasRequest>(message);
        }
    }
}
