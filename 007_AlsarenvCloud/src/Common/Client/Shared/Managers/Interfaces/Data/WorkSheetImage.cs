/*
 * Exam image subtype that adds nothing; both constructors forward to LocalExamImage, keeping its
 * Id rules.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class WorkSheetImage : LocalExamImage
    {
        public WorkSheetImage(byte[] imageBytes, string examRecordId,string examDataId) : base(imageBytes, examRecordId,examDataId)
        {
        }

        public WorkSheetImage(string id, byte[] imageBytes, string examRecordId) : base(id, imageBytes, examRecordId)
        {
        }
    }
}
