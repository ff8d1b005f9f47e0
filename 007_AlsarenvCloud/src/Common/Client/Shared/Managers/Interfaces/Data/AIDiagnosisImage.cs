/*
 * Defines an indexed exam image whose Id is built from the exam data id and that index instead of
 * a timestamp.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class AIDiagnosisImage : LocalExamImage
    {
        public int Index { get; set; }

        /// <summary>
        /// The base constructor first sets a timestamped Id, and this body then overwrites it, so
        /// data id "abc" with index 2 gives "abc-2".
        /// </summary>
        public AIDiagnosisImage(byte[] imageBytes, string examRecordId,string examDataId,int index) : base(imageBytes, examRecordId,examDataId)
        {
            Id = $"{examDataId}-{index}";
        }

        public AIDiagnosisImage(string id, byte[] imageBytes, string examRecordId) : base(id, imageBytes, examRecordId)
        {
        }
    }
}
