/*
 * Describes one video awaiting remedical upload. Besides the ids and patient info held by the base
 * class, the constructor derives two files in the same Videos folder: the clip and its preview
 * still.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical
{
    internal class LocalRemedicalUploadVideoFile : LocalRemedicalUploadFile
    {
        #region Const

        #endregion

        #region Fields
        #endregion

        #region Property

        public string VideoFilePath { get; }

        public LocalRemedicalRecordImage localRemedicalRecord { get; set; }

        public string PreviewFilePath { get; }

        #endregion

        #region Constructor

        public LocalRemedicalUploadVideoFile(string id, string dataId, PatientInfo patientInfo, string folderPath) : base(id, dataId, patientInfo)
        {
            VideoFilePath = System.IO.Path.Combine(folderPath, id, @"Videos", dataId + ".vid");
            // The preview has the same folder and name as the clip and differs only in its
            // extension, so Videos\7.vid pairs with Videos\7.jpg.
            PreviewFilePath = System.IO.Path.Combine(folderPath, id, @"Videos", dataId + ".jpg");
        }
        #endregion
    }
}
