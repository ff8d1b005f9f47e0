/*
 * Describes one image awaiting remedical upload. The base class holds the ids and patient info,
 * the constructor derives the file path, and the linked record is assigned later through its
 * setter.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical
{
    internal class LocalRemedicalUploadImageFile : LocalRemedicalUploadFile
    {
        #region Const

        #endregion

        #region Fields

        #endregion

        #region Property

        public string ImageFilePath { get; }

        public LocalRemedicalRecordImage localRemedicalRecord { get; set; }

        #endregion

        #region Constructor

        public LocalRemedicalUploadImageFile(string id, string dataId, PatientInfo patientInfo, string folderPath) : base(id, dataId, patientInfo)
        {
            // For folderPath D:\cache, id a1 and dataId 7, the path is D:\cache\a1\Images\7.vid.
            ImageFilePath = System.IO.Path.Combine(folderPath, id, @"Images", dataId + ".vid");
        }

        #endregion
    }
}
