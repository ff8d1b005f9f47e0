/*
 * Holds the consultation id and data id from which the derived image and video entries build their
 * file paths.
 */
namespace Alsaren.vCloud.Common.Client.Managers.RemoteDiagnosis
{
    internal abstract class RemoteDiagnosisUploadFile
    {
        public string ConsultationId { get; }

        public string DataId { get; }

        public RemoteDiagnosisUploadFile(string id, string dataId)
        {
            ConsultationId = id;
            DataId = dataId;
        }
    }
}
