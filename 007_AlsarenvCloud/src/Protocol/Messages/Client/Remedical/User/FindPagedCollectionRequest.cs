/*
 * Internal base for paged queries, holding a page index and a page size. It has no class tag of
 * its own, and FindUserDiagnosisResultsRequest inherits both fields.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.User
{
    internal class FindPagedCollectionRequest : DictionaryMessage
    {
        #region Members

        [MessageMember(RemedicalTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(RemedicalTagId.PageSize)]
        public int PageSize { get; set; }


        #endregion

        #region Constructor

        public FindPagedCollectionRequest()
        {
        }

        #endregion
    }
}
