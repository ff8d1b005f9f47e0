/*
 * Fetches AI diagnosis results and report AI index selections from a server through a ClientLeaf,
 * then turns the reply messages into client-side info objects. Initialize must run first, because
 * every query uses the stored leaf. Each query sends a pooled request with a timeout of 10000 and
 * converts the reply with the result type's Convert. Nested messages then go through the private
 * converters. Failures are logged and swallowed, so callers get an empty list or a default
 * ReportAISelectResult rather than an exception. Per-image results arrive as JSON strings and are
 * deserialized with Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.AIDiagnosis;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    public class AIDiagnosis : IAIDiagnosis
    {
        /// <summary>
        /// Stays null until Initialize runs. A query made before that throws NullReferenceException
        /// inside its try block, which is logged, and the query returns an empty result.
        /// </summary>
        ClientLeaf _clientLeaf = null;
        string _accountId;

        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _clientLeaf = clientLeaf;
            _accountId = accountId;
        }
        /// <summary>
        /// Awaiting version of GetAIDiagResults with the same flow. It returns an empty list when
        /// the reply is null, when Convert yields null, or when anything throws.
        /// </summary>
        public async Task<IEnumerable<ExamDataAIDiagResultInfo>> GetAIDiagResultsAsync(List<string> examDataIds)
        {
            List<ExamDataAIDiagResultInfo> examDataAIResultInfoList = new List<ExamDataAIDiagResultInfo>();
            try
            {
                // The request is disposed at the end of the block, after the reply has been
                // converted.
                using (FindAIDiagnosisDataRequest request = MessagePool.GetMessage<FindAIDiagnosisDataRequest>())
                {
                    request.TerminalDataIds = examDataIds;
                    var result2 = await _clientLeaf.SendAsync(request, 10000);
                    if (result2 != null)
                    {
                        // A null conversion is handled the same way as a missing reply: nothing is
                        // added.
                        var webFindAIIndexResult = FindAIDiagnosisDataResult.Convert(result2);
                        if (webFindAIIndexResult != null)
                        {
                            // Items are added only after the whole reply has been converted, so a
                            // failure partway through leaves the list empty rather than partly
                            // filled.
                            examDataAIResultInfoList.AddRange(ConvertToExamDataAiDiagResultInfoList(webFindAIIndexResult));
                        }
                    }
                }
            }
            catch (Exception ec)
            {
                Logger.WriteLineError(string.Format("GetAIDiagResultsAsync error {0}", ec));
            }

            return examDataAIResultInfoList;
        }

        public IEnumerable<ExamDataAIDiagResultInfo> GetAIDiagResults(List<string> examDataIds)
        {
            List<ExamDataAIDiagResultInfo> examDataAIResultInfoList = new List<ExamDataAIDiagResultInfo>();

            try
            {
                using (FindAIDiagnosisDataRequest request = MessagePool.GetMessage<FindAIDiagnosisDataRequest>())
                {
                    request.TerminalDataIds = examDataIds;
                    // Blocking send using the same timeout value as the async path.
                    var aiResult = _clientLeaf.Send(request, 10000);
                    if (aiResult != null)
                    {
                        var webFindAIDiagResult = FindAIDiagnosisDataResult.Convert(aiResult);
                        if (webFindAIDiagResult != null)
                        {
                            examDataAIResultInfoList.AddRange(ConvertToExamDataAiDiagResultInfoList(webFindAIDiagResult));
                        }
                    }
                }
            }
            catch (Exception ec)
            {
                Logger.WriteLineError(string.Format("GetAIDiagResultsAsync error {0}", ec));
            }

            return examDataAIResultInfoList;
        }
        /// <summary>
        /// Produces one ExamDataAIDiagResultInfo per ExamDataAiResults entry and keeps their order.
        /// </summary>
        private IEnumerable<ExamDataAIDiagResultInfo> ConvertToExamDataAiDiagResultInfoList(FindAIDiagnosisDataResult findAIDiagnosisDataResult)
        {
            List<ExamDataAIDiagResultInfo> resultInfoList = new List<ExamDataAIDiagResultInfo>();
            foreach (var examDataAiResultInfoMessage in findAIDiagnosisDataResult.ExamDataAiResults)
            {
                var examDataAIDiagResultInfo = ConvertFromExamDataAiResultInfoMessage(examDataAiResultInfoMessage);
                resultInfoList.Add(examDataAIDiagResultInfo);
            }
            return resultInfoList;
        }
        /// <summary>
        /// Builds the per-exam object and maps every nested AI result into it.
        /// </summary>
        private ExamDataAIDiagResultInfo ConvertFromExamDataAiResultInfoMessage(ExamDataAiResultInfoMessage examDataAiResultInfoMessage)
        {
            ExamDataAIDiagResultInfo examDataAIDiagResultInfo = new ExamDataAIDiagResultInfo()
            {
                ExamDataId = examDataAiResultInfoMessage.ExamDataId,
            };
            List<AIDiagResultInfo> aIDiagResultInfoList = new List<AIDiagResultInfo>();
            foreach (var aiDiagResultInfoMesssage in examDataAiResultInfoMessage.AIDiagResults)
            {
                var aIDiagResultInfo = ConvertFromAIDiagResultInfoMessage(aiDiagResultInfoMesssage);
                // Copies the parent's ExamDataId onto each child. For example, exam "A" with two
                // image results gives two AIDiagResultInfo items, each with ExamDataId "A".
                aIDiagResultInfo.ExamDataId = examDataAiResultInfoMessage.ExamDataId;
                aIDiagResultInfoList.Add(aIDiagResultInfo);
            }
            examDataAIDiagResultInfo.AIDiagResults = aIDiagResultInfoList;
            examDataAIDiagResultInfo.AIDiagnosisStatus = examDataAiResultInfoMessage.AIDiagnosisStatus;
            return examDataAIDiagResultInfo;
        }
        /// <summary>
        /// ImageStrResult must be valid JSON for AIDiagResultPerImgInfo. A null or malformed string
        /// makes JsonConvert throw, and the outer catch then discards the whole query's results.
        /// </summary>
        private AIDiagResultInfo ConvertFromAIDiagResultInfoMessage(AIDiagResultInfoMessage aiDiagResultInfoMessage)
        {
            AIDiagResultInfo aIDiagResultInfo = new AIDiagResultInfo()
            {
                Index = aiDiagResultInfoMessage.Index,
                AIDiagResult = Newtonsoft.Json.JsonConvert.DeserializeObject<AIDiagResultPerImgInfo>(aiDiagResultInfoMessage.ImageStrResult),
            };
            return aIDiagResultInfo;
        }
        #region ------------ Report AI SelectIndex ---------------
        /// <summary>
        /// Returns a freshly constructed ReportAISelectResult with default values whenever the
        /// reply is missing, cannot be converted, or the send throws.
        /// </summary>
        public ReportAISelectResult GetReportAISelectIndexResults(string terminalRecordId)
        {
            ReportAISelectResult reportAISelectResult = new ReportAISelectResult();

            try
            {
                using (FindReportAISelectIndexRequest request = MessagePool.GetMessage<FindReportAISelectIndexRequest>())
                {
                    request.TerminalRecordId = terminalRecordId;
                    var resultBase = _clientLeaf.Send(request, 10000);
                    if (resultBase != null)
                    {
                        var webReportAISelectResult = FindReportAISelectIndexResult.Convert(resultBase);

                        if (webReportAISelectResult != null)
                        {
                            reportAISelectResult.AISelectIndexes = ConvertToReportAISelectIndexList(webReportAISelectResult.AIIndexResults);
                            // DateTime.ToLocalTime treats a value whose Kind is Unspecified as
                            // UTC. A value whose Kind is already Local is returned unchanged.
                            reportAISelectResult.UpdateTime = webReportAISelectResult.UpdateTime.ToLocalTime();
                        }
                    }
                }
            }
            catch (Exception ec)
            {
                Logger.WriteLineError(string.Format("Get Report AI SelectIndex error {0}", ec));
            }

            return reportAISelectResult;
        }
        /// <summary>
        /// Maps each message to one AISelectIndex, keeping the TerminalDataId and AIIndexes as
        /// received.
        /// </summary>
        private List<AISelectIndex> ConvertToReportAISelectIndexList(IReadOnlyList<ReportAIIndexResultMessage> results)
        {
            List<AISelectIndex> reportIndexs = new List<AISelectIndex>();
            foreach (var result in results)
            {
                var reportAISelectIndex = new AISelectIndex()
                {
                    TerminalDataId = result.TerminalDataId,
                    AIIndexes = result.AIIndexes,
                };
                reportIndexs.Add(reportAISelectIndex);
            }
            return reportIndexs;
        }
        #endregion

        /// <summary>
        /// Releases nothing, including the ClientLeaf passed to Initialize.
        /// </summary>
        public void Dispose()
        {
        }

    }
}
