/*
 * Entry for a consultation snapshot at {folder}/{consultation id}/Images/{data id}.jpg, the layout
 * snapshots are saved in.
 */
namespace Alsaren.vCloud.Common.Client.Managers.RemoteDiagnosis
{
    internal class RemoteDiagnosisUploadImageFile : RemoteDiagnosisUploadFile
    {
        public string ImageFilePath { get; }

        public RemoteDiagnosisUploadImageFile(string id, string dataId, string folderPath): base(id, dataId)
        {
            ImageFilePath = System.IO.Path.Combine(folderPath, id, "Images", dataId + ".jpg");
        }
    }
}
