/*
 * Describes one detected object: its label, confidence, optional bounding box, contour points and
 * description texts. The converter maps a message into this shape, turning missing contour or
 * description lists into empty lists and a missing box into null. Callers can therefore enumerate
 * Contor and Descriptions without a null check but must check BondingBox.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.AIDiagnosis;

namespace Alsaren.vCloud.Protocol.Infrastructures.CommonClass
{
    public class DetectedObjectInfo
    {
        public AILabelEnum Label { get; set; }
        public float Confidence { get; set; }
        public VcloudRectangle BondingBox { get; set; }
        public IEnumerable<VcloudPoint> Contor { get; set; }
        public IEnumerable<AIDiagnosisDescriptionInfo> Descriptions { get; set; }

        public DetectedObjectInfo()
        {

        }
        /// <summary>
        /// This constructor leaves Descriptions unset, so callers using it directly get null there;
        /// the converter sets it right afterwards.
        /// </summary>
        public DetectedObjectInfo(AILabelEnum label,
            float confidence,
            VcloudRectangle bondingBox,
            IEnumerable<VcloudPoint> contor
            )
        {

            Label = label;
            Confidence = confidence;
            BondingBox = bondingBox;
            Contor = contor;
        }

        public static DetectedObjectInfo ConvertFromDetectedObjectInfoMessage(DetectedObjectInfoMessage detectedObjectInfoMessage)
        {
            // Stays null when the message has no box, unlike the lists below, which become empty.
            VcloudRectangle boundingBox = null;
            if (detectedObjectInfoMessage.BoundingBox != null)
            {
                boundingBox = VcloudRectangle.ConvertFromRectangleInfoMessage(detectedObjectInfoMessage.BoundingBox);
            }
            var contor = new List<VcloudPoint>();
            if (null != detectedObjectInfoMessage.Contour)
            {
                // Each message point is copied into a new VcloudPoint by its X and Y.
                contor.AddRange(detectedObjectInfoMessage.Contour.Select(c => new VcloudPoint(c.X, c.Y)));
            }
            var descriptionsList = new List<AIDiagnosisDescriptionInfo>();
            if (null != detectedObjectInfoMessage.Descriptions)
            {
                descriptionsList.AddRange(detectedObjectInfoMessage.Descriptions.Select(d => new AIDiagnosisDescriptionInfo { DescriptionType = d.DescriptionType, Description = d.DescriptionValue }));
            }
            // The cast converts the message label by numeric value, so both sides must number
            // labels alike.
            var result = new DetectedObjectInfo((AILabelEnum)detectedObjectInfoMessage.Label, detectedObjectInfoMessage.Confidence, boundingBox, contor)
            {
                Descriptions = descriptionsList
            };
            return result;
        }
    }
}
