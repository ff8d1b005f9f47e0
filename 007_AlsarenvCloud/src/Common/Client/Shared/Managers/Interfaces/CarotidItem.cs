/*
 * Immutable record of an exam data id and an exam record id, paired with a surface file token and
 * an mdl file token, all four fixed by the constructor.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public class CarotidItem
    {
        public string ExamDataId { get; }

        public string ExamRecordId { get; }

        public string SurfaceFileToken { get; }

        public string MdlFileToken { get; }

        public CarotidItem(string examDataId, string examRecordId, string surfaceFileToken, string mdlFileToken)
        {
            ExamDataId = examDataId;
            ExamRecordId = examRecordId;
            SurfaceFileToken = surfaceFileToken;
            MdlFileToken = mdlFileToken;
        }
    }
}
