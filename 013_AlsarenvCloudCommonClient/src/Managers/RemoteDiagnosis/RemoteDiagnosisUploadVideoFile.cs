/*
 * Entry for a recorded consultation video, locating both its ".fvid" file and its ".jpg" preview
 * under {folder}/{consultation id}/Videos, each named by the data id.
 */
namespace Alsaren.vCloud.Common.Client.Managers.RemoteDiagnosis
{
    internal class RemoteDiagnosisUploadVideoFile : RemoteDiagnosisUploadFile
    {
        public string VideoFilePath { get; }

        public string PreviewFilePath { get; }

        public RemoteDiagnosisUploadVideoFile(string id, string dataId, string folderPath) : base(id, dataId)
        {
            VideoFilePath = System.IO.Path.Combine(folderPath, id, "Videos", dataId + ".fvid");
            PreviewFilePath = System.IO.Path.Combine(folderPath, id, "Videos", dataId + ".jpg");
        }
    }
}
