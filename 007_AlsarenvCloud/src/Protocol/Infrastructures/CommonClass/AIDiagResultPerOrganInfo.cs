/*
 * Holds one organ and the objects detected in it, copied from a message with each detection
 * converted in message order.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.AIDiagnosis;

namespace Alsaren.vCloud.Protocol.Infrastructures.CommonClass
{
    public class AIDiagResultPerOrganInfo
    {
        public EnumOrgans Organ { get; set; }
        public IEnumerable<DetectedObjectInfo> DetectedObjects { get; set; }

        public static AIDiagResultPerOrganInfo ConvertFromAIDiagResultPerOrganInfoMessage(AIDiagResultPerOrganInfoMessage aiDiagResultPerOrganInfoMessage)
        {
            var result = new AIDiagResultPerOrganInfo
            {
                Organ = aiDiagResultPerOrganInfoMessage.Organ,
            };
            List<DetectedObjectInfo> detections = new List<DetectedObjectInfo>();
            // foreach over a null DetectedObjects throws, so the message must carry a list, even
            // an empty one.
            foreach (var message in aiDiagResultPerOrganInfoMessage.DetectedObjects)
            {
               detections.Add(DetectedObjectInfo.ConvertFromDetectedObjectInfoMessage(message));
            }
            result.DetectedObjects = detections;

            return result;
        }
    }
}
