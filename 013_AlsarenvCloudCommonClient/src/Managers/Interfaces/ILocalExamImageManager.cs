using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Newtonsoft.Json;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// This interface indicates what operation may be used while using LocalExamImageManager.
    /// </summary>
    public interface ILocalExamImageManager : IClientManager, IDisposable
    {
        /// <summary>
        /// This member is used to indicate whether is refreshing local exam image data just now.
        /// </summary>
        /// <value>A boolean data indicate whether is refreshing.</value>
        bool IsRefresh { get; set; }

        /// <summary>
        /// Get all the local exam images.
        /// </summary>
        /// <value>The local exam images.</value>
        INotificationList<LocalExamImage> LocalExamImages { get; }

        /// <summary>
        /// this member is used to cache the data just after the remedical is created until remote instant consultation completed
        /// </summary>
        List<LocalRemedicalRecordImage> localSumbitRemedicalRecordImagesChache { get; }

        /// <summary>
        /// Occures when the collection of local exam images changed.
        /// </summary>
        event EventHandler<CollectionChangedArgs<LocalExamImage>> LocalExamImageCollectionChanged;

        /// <summary>
        /// occres when local submit remedical images changed
        /// </summary>
        event EventHandler<CollectionChangedArgs<LocalRemedicalRecordImage>> LocalRemedicalImagesCollectionChanged;

        /// <summary>
        /// Get the upload state of the local submitted remedical
        /// </summary>
        event EventHandler<ConsulationDataUploadEventArgs> LocalRemedicalUploadStateChanged;

        /// <summary>
        /// Stores into the local database.
        /// </summary>
        /// <param name="localExamImage">Local exam image.</param>
        void Store(LocalExamImage localExamImage);

        /// <summary>
        /// Gets the local exam image by the exam record identifier.
        /// </summary>
        /// <returns>The local exam image by exam record identifier.</returns>
        /// <param name="examRecordId">Exam record identifier.</param>
        /// <param name="loadAIDiagnosisImage">Load need upAI diagnosis image flag</param>
        IEnumerable<LocalExamImage> GetLocalExamImageByExamRecordId(string examRecordId,bool loadAIDiagnosisImage=false);

        /// <summary>
        /// Clears all the local exam images.
        /// </summary>
        Task ClearAllAsync();

        /// <summary>
        /// Batch delete multiple LocalExamImages.
        /// </summary>
        /// <param name="localExamImages"></param>
        void Delete(List<LocalExamImage> localExamImages);

        //Upload Locally Submited Remedical
        void UpLoadLocalRemedical(List<LocalRemedicalRecordImage> localRemedicalRecordImages, ExamRecord examRecord);
       
        //Delete Uploaded Locally Submited Remedical by ID
        void DeleteLocalRemedical(List<LocalRemedicalRecordImage> localExamImages);

        /// <summary>
        /// create local remedical image of the id and data
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        void AddLocalRemedicalImage(string id, byte[] data);

        /// <summary>
        /// create local remedical video of the id and data
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        void AddLocalRemedicalVideo(string id, byte[] data);

    }
}
