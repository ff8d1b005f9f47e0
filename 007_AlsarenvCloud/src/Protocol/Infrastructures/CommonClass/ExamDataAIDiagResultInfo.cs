/*
 * Builds one exam's AI results from a message: each per-image result is converted and tagged with
 * the exam id, and the diagnosis status is copied across.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.AIDiagnosis;

namespace Alsaren.vCloud.Protocol.Infrastructures.CommonClass
{
    public class ExamDataAIDiagResultInfo
    {
        public string ExamDataId { get; set; }
        public IEnumerable<AIDiagResultInfo> AIDiagResults { get; set; }
        public EnumAiDiagnosisStatus AIDiagnosisStatus { get; set; }
        public static ExamDataAIDiagResultInfo ConvertFromExamDataAiResultInfoMessage(ExamDataAiResultInfoMessage examDataAiResultInfoMessage)
        {
            var result = new ExamDataAIDiagResultInfo
            {
                ExamDataId = examDataAiResultInfoMessage.ExamDataId
            };
            var aiDiagResults = new List<AIDiagResultInfo>();
            // foreach over a null AIDiagResults throws, so the message must carry a list, even an
            // empty one.
            foreach (var message in examDataAiResultInfoMessage.AIDiagResults)
            {
                var diagResult = AIDiagResultInfo.ConvertFromAIDiagResultInfoMessage(message);
                // The per-image converter leaves ExamDataId unset, so it is copied here from the
                // enclosing exam.
                diagResult.ExamDataId = examDataAiResultInfoMessage.ExamDataId;
                aiDiagResults.Add(diagResult);
            }
            result.AIDiagResults = aiDiagResults;
            result.AIDiagnosisStatus = examDataAiResultInfoMessage.AIDiagnosisStatus;
            return result;

        }
    }
}
