using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical
{
    /// <summary>
    /// 请求影像诊断成功 { Base 模式}
    /// </summary>
    public class GetListSuccess : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// 总记录数
        /// </summary>
        [MessageMember(RemedicalTagId.TotalCount)]
        public int TotalCount { get; set; }

        #endregion

    }
}
