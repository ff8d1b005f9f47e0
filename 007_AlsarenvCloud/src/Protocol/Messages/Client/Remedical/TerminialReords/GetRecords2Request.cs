/*
 * List request derived from GetListRequest that adds a nested RecordFilterMessage and a user id
 * under the GetTerminalRecords2 class tag; Convert rebuilds it from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords
{
    [MessageClass(RemedicalTagId.GetTerminalRecords2)]
    class GetRecords2Request : GetListRequest
    {
        #region Properties

        /// <summary>
        /// The filter is the same RecordFilterMessage type the other record list requests use.
        /// </summary>
        [MessageMember(RemedicalTagId.RecordFilter)]
        public RecordFilterMessage Filter { get; set; }

        [MessageMember(RemedicalTagId.RdAccountId)]
        public string UserId { get; set; }

        #endregion

        #region Methods

        public static new GetRecords2Request Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRecords2Request>(message);
        }

        #endregion
    }
}
