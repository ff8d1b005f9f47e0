/*
 * Holds the AI result for one image at position Index, with the per-image details parsed from the
 * message's JSON text.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.AIDiagnosis;

namespace Alsaren.vCloud.Protocol.Infrastructures.CommonClass
{
    public class AIDiagResultInfo
    {
        public int Index { get; set; }
        public AIDiagResultPerImgInfo AIDiagResult { get; set; }
        public string ExamDataId { get; set; }
        public static AIDiagResultInfo ConvertFromAIDiagResultInfoMessage(AIDiagResultInfoMessage aiDiagResultInfoMessage)
        {
            var result = new AIDiagResultInfo
            {
                Index = aiDiagResultInfoMessage.Index,
                
            };
            // Json.NET builds the per-image result from ImageStrResult; ExamDataId is left unset
            // and filled by ExamDataAIDiagResultInfo.
            result.AIDiagResult =JsonConvert.DeserializeObject<AIDiagResultPerImgInfo>(aiDiagResultInfoMessage.ImageStrResult);
            return result;
        }

    }
}
