/*
 * Pairs a query for AI diagnosis data with its result. The request lists terminal data ids, each
 * sent as a TerminalDataId element inside the TerminalDataIds field. The result returns one
 * ExamDataAiResultInfoMessage per exam data set, found through the ExamDataAiResult element tag.
 * Both classes derive from ClientRequestMessage and decode through
 * DictionaryMessage.ConvertToMessage.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.AIDiagnosis
{
    /// <summary>
    /// 查询序列AI诊断数据请求
    /// </summary>
    [MessageClass(RemedicalTagId.FindAIDiagnosisDataRequest)]
    public class FindAIDiagnosisDataRequest : ClientRequestMessage
    {
        #region 检查数据ID
        /// <summary>
        /// A list of plain strings; the ids are not checked for duplicates or empty values here.
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalDataIds, RemedicalTagId.TerminalDataId)]
        public IReadOnlyList<string> TerminalDataIds { get; set; }
        #endregion
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message">消息体</param>
        /// <returns>具体消息</returns>
        public static FindAIDiagnosisDataRequest Convert(Message message)
        {
            // Builds the typed request and its id list from a generic Message.
            return DictionaryMessage.ConvertToMessage<FindAIDiagnosisDataRequest>(message);
        }
    }
    /// <summary>
    /// 查询序列AI诊断数据结果
    /// </summary>
    [MessageClass(RemedicalTagId.FindAIDiagnosisDataResult)]
    public class FindAIDiagnosisDataResult : ClientRequestMessage
    {
        #region 检查数据AI结果
        /// <summary>
        /// 检查数据AI结果
        /// </summary>
        [MessageListMember(RemedicalTagId.ExamDataAiResults, RemedicalTagId.ExamDataAiResult)]
        public IReadOnlyList<ExamDataAiResultInfoMessage> ExamDataAiResults { get; set; }
        #endregion
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message">消息体</param>
        /// <returns>具体消息</returns>
        public static FindAIDiagnosisDataResult Convert(Message message)
        {
            // Decodes the list of exam AI results, including each entry's nested diagnosis
            // results.
            return DictionaryMessage.ConvertToMessage<FindAIDiagnosisDataResult>(message);
        }
    }
}
