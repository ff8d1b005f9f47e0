/*
 * Base for paged after-sales list requests that carry a page index, a page size and a keyword. One
 * constructor writes these values into the message under AfterSalesTags keys. The other reads them
 * back from a received message by the same tags, so both sides agree on the layout.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales {
    internal abstract class PagedCollectionRequest : DictionaryMessage {
        public int PageIndex { get; }
        public int PageSize { get; }
        public string Keyword { get; }

        protected PagedCollectionRequest(MessageTag tag, int pageIndex, int pageSize, string keyword) : base(tag) {
            PageIndex = pageIndex;
            PageSize = pageSize;
            Keyword = keyword;
            // The tags used here must match the ones the parsing constructor reads.
            AddMessage(AfterSalesTags.PageIndex, new IntegerElement(pageIndex));
            AddMessage(AfterSalesTags.PageSize, new IntegerElement(pageSize));
            AddMessage(AfterSalesTags.Keyword, new StringElement(keyword));

        }

        protected PagedCollectionRequest(Message message) : base(message) {
            // Expects all three elements to be present in the received message.
            PageIndex = this.GetElement<IntegerElement>(AfterSalesTags.PageIndex).Value;
            PageSize = this.GetElement<IntegerElement>(AfterSalesTags.PageSize).Value;
            Keyword = this.GetElement<StringElement>(AfterSalesTags.Keyword).Value;
        }
    }
}
