using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical
{
    /// <summary>
    /// 用户请求影像诊断 {Base 模式}
    /// </summary>
    public class GetListRequest : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// 查询关键字
        /// </summary>
        [MessageMember(RemedicalTagId.Keyword)]
        public string Keyword { get; set; }

        /// <summary>
        /// 页码
        /// </summary>
        [MessageMember(RemedicalTagId.PageIndex)]
        public int PageIndex { get; set; }

        /// <summary>
        /// 页面大小
        /// </summary>
        [MessageMember(RemedicalTagId.PageSize)]
        public int PageSize { get; set; }

        /// <summary>
        /// 是否加载所有
        /// </summary>
        [MessageMember(RemedicalTagId.LoadAll)]
        public bool LoadAll { get; set; }

        #endregion
    }
}
