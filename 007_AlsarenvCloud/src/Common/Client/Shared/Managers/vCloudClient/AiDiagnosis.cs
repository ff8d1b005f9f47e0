/*
 * Requests AI diagnosis results for a list of exam data ids from the server, in an awaitable and a
 * blocking form that share one conversion step. Initialize must run first to supply the connection
 * and account. Both fetch methods build a pooled request, send it, convert the reply and map each
 * entry into an ExamDataAIDiagResultInfo. Errors are logged and swallowed, so callers always get a
 * list, which is empty when the send fails, returns null or cannot be converted.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.AIDiagnosis;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    public class AIDiagnosis : IAIDiagnosis
    {
        private ClientLeaf _clientLeaf; //客户端接口
        private string _accountId; //账户Id

        /// <summary>
        /// Stores the connection used by both fetch methods; calling either before this leaves the
        /// connection null, and the resulting exception is caught and logged, giving an empty list.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _clientLeaf = clientLeaf;
            _accountId = accountId;
        }
        public async Task<IEnumerable<ExamDataAIDiagResultInfo>> GetAIDiagResultsAsync(List<string> examDataIds)
        {
            var examDataAIResultInfoList = new List<ExamDataAIDiagResultInfo>();
            try
            {
                // The request is disposed when this block ends, after the reply has been
                // converted.
                using (var request = MessagePool.GetMessage<FindAIDiagnosisDataRequest>())
                {
                    request.TerminalDataIds = examDataIds;
                    // A null reply leaves the list empty instead of raising an error.
                    var result = await _clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = FindAIDiagnosisDataResult.Convert(result);
                        if (resultMessage != null)
                        {
                            examDataAIResultInfoList.AddRange(ConvertToExamDataAiDiagResultInfoList(resultMessage));
                        }
                    }
                }
                   
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetAIDiagResultsAsync error {e}");
            }
            return examDataAIResultInfoList;
        }

        public IEnumerable<ExamDataAIDiagResultInfo> GetAIDiagResults(List<string> examDataIds)
        {
            var examDataAIResultInfoList = new List<ExamDataAIDiagResultInfo>();
            try
            {
                using (var request = MessagePool.GetMessage<FindAIDiagnosisDataRequest>())
                {
                    request.TerminalDataIds = examDataIds;
                    // Same steps as the async version, but Send holds the calling thread until it
                    // returns the reply.
                    var result = _clientLeaf.Send(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = FindAIDiagnosisDataResult.Convert(result);
                        if (resultMessage != null)
                        {
                            examDataAIResultInfoList.AddRange(ConvertToExamDataAiDiagResultInfoList(resultMessage));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetAIDiagResultsAsync error {e}");
            }
            return examDataAIResultInfoList;
        }

        /// <summary>
        /// Maps each entry of ExamDataAiResults one to one, keeping their order, so the output has
        /// as many items as the reply.
        /// </summary>
        private IEnumerable<ExamDataAIDiagResultInfo> ConvertToExamDataAiDiagResultInfoList(FindAIDiagnosisDataResult findAIDiagnosisDataResult)
        {
            var examDataAIResultInfoList = new List<ExamDataAIDiagResultInfo>();
            foreach (var examDataAiResult in findAIDiagnosisDataResult.ExamDataAiResults)
            {
                var examDataAIResultInfo = ExamDataAIDiagResultInfo.ConvertFromExamDataAiResultInfoMessage(examDataAiResult);
                examDataAIResultInfoList.Add(examDataAIResultInfo);
            }
            return examDataAIResultInfoList;
        }


        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {

        }
    }
}
