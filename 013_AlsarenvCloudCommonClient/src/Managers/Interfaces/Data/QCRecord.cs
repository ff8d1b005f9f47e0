namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// One quality-control review of an exam image as ExamRecordManager builds it from the server's QC data:
    /// who reviewed, when, the opinion, the overall score and the five item scores in the
    /// server's fixed order (sharpness, marker, body mark, center image, positive lesion measurement).
    /// </summary>
    public class QCRecord
    {
        public QCRecord(string controlPersonId)
        {
            ControlPersonId = controlPersonId;
        }

        public string ControlPersonId { get; }

        /// <summary>Id of the exam image the review belongs to.</summary>
        public string SelectedImgId { get; set; }

        public string QCOpinions { get; set; }

        public double QCScore { get; set; }

        public string QCPersonnel { get; set; }

        /// <summary>Local review time, "yyyy-MM-dd HH:mm:ss".</summary>
        public string QCTime { get; set; }

        public double ComprehensiveScore { get; set; }

        public double ImageSharpnessScore { get; set; }

        public double ImageMarkerScore { get; set; }

        public double ImageBodyMarkScore { get; set; }

        public double CenterImageScore { get; set; }

        public double PositiveLesionMeasurementScore { get; set; }
    }
}
