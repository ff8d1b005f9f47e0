/*
 * Shared base for admin requests that fetch a list a page at a time, giving each derived request a
 * page index, page size and keyword filter.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// Abstract and has no Convert, so only derived requests such as FindOrganizationsRequest are
    /// built from a Message.
    /// </summary>
    abstract class FindPagedCollectionRequest : ClientRequestMessage
    {
        /// <summary>
        /// 索引页数
        /// </summary>
        [MessageMember(AdminTagId.PageIndex)]
        public int PageIndex { get; set; }

        /// <summary>
        /// 每个页面包含的最大条目数量
        /// </summary>
        [MessageMember(AdminTagId.PageSize)]
        public int PageSize { get; set; }

        /// <summary>
        /// 关键字过滤
        /// </summary>
        [MessageMember(AdminTagId.Keyword)]
        public string Keyword { get; set; }
    }
}
