/*
 * Holds an image's priority score and its per-organ results, copied from a message with each organ
 * entry converted in order.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.AIDiagnosis;

namespace Alsaren.vCloud.Protocol.Infrastructures.CommonClass
{
    public class AIDiagResultPerImgInfo
    {
        public float PriorityScore { get; set; }
        public IEnumerable<AIDiagResultPerOrganInfo> OrganDiagResults { get; set; }
        public static AIDiagResultPerImgInfo ConvertFromAIDiagResultPerImgInfoMessage(AIDiagResultPerImgInfoMessage aiDiagResultPerImgInfoMessage)
        {
            var result = new AIDiagResultPerImgInfo
            {
                PriorityScore = aiDiagResultPerImgInfoMessage.PriorityScore,
            };
            List<AIDiagResultPerOrganInfo> diagResults = new List<AIDiagResultPerOrganInfo>();
            // foreach over a null DiagResultsForEachOrgan throws, so the message must carry a
            // list, even an empty one.
            foreach (var message in aiDiagResultPerImgInfoMessage.DiagResultsForEachOrgan)
            {
                diagResults.Add(AIDiagResultPerOrganInfo.ConvertFromAIDiagResultPerOrganInfoMessage(message));
            }
            result.OrganDiagResults = diagResults;


            return result;
        }
    }
}
