/*
 * List request derived from GetListRequest that adds a nested RecordFilterMessage and a user id
 * under the GetTerminalRecords class tag; Convert rebuilds it from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords
{
    [MessageClass(RemedicalTagId.GetTerminalRecords)]
    class GetRecordsRequest : GetListRequest
    {
        #region Properties

        [MessageMember(RemedicalTagId.RecordFilter)]
        public RecordFilterMessage Filter { get; set; }

        /// <summary>
        /// UserId is bound to the RdAccountId tag.
        /// </summary>
        [MessageMember(RemedicalTagId.RdAccountId)]
        public string UserId { get; set; }

        #endregion

        #region Methods

        public static new GetRecordsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRecordsRequest>(message);
        }

        #endregion
    }
}
