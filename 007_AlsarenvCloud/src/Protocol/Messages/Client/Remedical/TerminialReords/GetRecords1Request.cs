/*
 * List request derived from GetListRequest that adds a nested RecordFilterMessage and a user id
 * under the GetTerminalRecords1 class tag; Convert rebuilds it from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords
{
    [MessageClass(RemedicalTagId.GetTerminalRecords1)]
    class GetRecords1Request : GetListRequest
    {
        #region Properties

        /// <summary>
        /// The whole nested filter message is held under the RecordFilter tag.
        /// </summary>
        [MessageMember(RemedicalTagId.RecordFilter)]
        public RecordFilterMessage Filter { get; set; }

        [MessageMember(RemedicalTagId.RdAccountId)]
        public string UserId { get; set; }

        #endregion

        #region Methods

        public static new GetRecords1Request Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRecords1Request>(message);
        }

        #endregion
    }
}
