/*
 * Exam image subtype that adds nothing; both constructors forward to LocalExamImage, so Id is
 * timestamped or supplied as there.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class ObGraphImage : LocalExamImage
    {
        public ObGraphImage(byte[] imageBytes, string examRecordId,string examDataId) : base(imageBytes, examRecordId,examDataId)
        {
        }

        public ObGraphImage(string id, byte[] imageBytes, string examRecordId) : base(id, imageBytes, examRecordId)
        {
        }
    }
}
