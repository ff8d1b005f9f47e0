/*
 * Keeps an observable in-memory list of local exam images that follows the selected exam record,
 * backed by the local data store. When IExamRecordManager reports a new selection, the list is
 * cleared and refilled from GetLocalExamImageByExamRecordId. Store writes to the store first and
 * then appends to the list, and list changes reach subscribers through
 * LocalExamImageCollectionChanged via the callback handed to the NotificationList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Remedical
{
    class LocalExamImageManager : ClientManager, ILocalExamImageManager
    {
        private NotificationList<LocalExamImage> _localExamImages;
        public event EventHandler<CollectionChangedArgs<LocalExamImage>> LocalExamImageCollectionChanged;
        private readonly IExamRecordManager _examRecordManager;
        private readonly ILocalDataManager _localDataManager;
        public Alsaren.IUS.Common.INotificationList<LocalExamImage> LocalExamImages => _localExamImages;

        public LocalExamImageManager()
        {
            // The callback given here forwards each list change to
            // LocalExamImageCollectionChanged, so subscribers listen to this manager rather than
            // to the list.
            _localExamImages = new NotificationList<LocalExamImage>(LoalImageCollectionChangedCallback);
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();

            _examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            // The handler is removed in OnDisposeManagedResource; until then the exam record
            // manager keeps a reference to this instance.
            _examRecordManager.SelectedExamRecordChanged += OnSelectedExamRecordChanged;
        }


        public void Store(LocalExamImage localExamImage)
        {
            _localDataManager.Store(localExamImage);
            _localExamImages.Add(localExamImage);
        }


        private void LoalImageCollectionChangedCallback(object sender, CollectionChangedArgs<LocalExamImage> collectionChangedArgs)
        {
            OnLocalExamImageCollectionChanged(collectionChangedArgs);
        }


        /// <summary>
        /// Results are concatenated per type in a fixed order: OB graph images, worksheet images,
        /// AI diagnosis images only when loadAIDiagnosisImage is true, then plain local exam
        /// images. When no query matches, the result is an empty list rather than null.
        /// </summary>
        public IEnumerable<LocalExamImage> GetLocalExamImageByExamRecordId(string examRecordId, bool loadAIDiagnosisImage = false)
        {
            var result = new List<LocalExamImage>();
            var obGraphImages = _localDataManager.GetMany<ObGraphImage>(x => x.ExamRecordId == examRecordId).ToList();

            if (obGraphImages.Any())
            {
                result.AddRange(obGraphImages);
            }
         
            //文档
            var workSheetImages = _localDataManager.GetMany<WorkSheetImage>(x => x.ExamRecordId == examRecordId).ToList();
            if (workSheetImages.Any())
            {
                result.AddRange(workSheetImages);
            }

            if (loadAIDiagnosisImage)
            {
                //智能诊断
                var aiDiagnosisImages = _localDataManager.GetMany<AIDiagnosisImage>(x => x.ExamRecordId == examRecordId).ToList();
                if (aiDiagnosisImages.Any())
                {
                    result.AddRange(aiDiagnosisImages);
                }
            }


            //媒体库等
            var localExamImages = _localDataManager.GetMany<LocalExamImage>(x => x.ExamRecordId == examRecordId).ToList();
            if (localExamImages.Any())
            {
                result.AddRange(localExamImages);
            }
            return result;
        }


        /// <summary>
        /// The list is cleared even when the new selection is null, so images of the previous
        /// record are always dropped. The reload uses the default loadAIDiagnosisImage of false, so
        /// AI diagnosis images are left out of this list.
        /// </summary>
        private void OnSelectedExamRecordChanged(object sender, EventArgs eventArgs)
        {
            var examRecord = _examRecordManager.SelectedExamRecord;
            _localExamImages.Clear();

            if (examRecord != null)
            {
                using (_localExamImages.LockOnCollectionChanged())
                {
                    _localExamImages.AddRange(GetLocalExamImageByExamRecordId(examRecord.Id));
                }
            }
        }

        protected virtual void OnLocalExamImageCollectionChanged(CollectionChangedArgs<LocalExamImage> e)
        {
            LocalExamImageCollectionChanged?.Invoke(this, e);
        }

        protected override void OnDisposeManagedResource()
        {
            _examRecordManager.SelectedExamRecordChanged -= OnSelectedExamRecordChanged;
        }

        /// <summary>
        /// Empties only the in-memory list; stored images stay in the local data store and are read
        /// again on the next selection change.
        /// </summary>
        public void ClearCache()
        {
            _localExamImages.Clear();
        }

        /// <summary>
        /// Both steps run inside Task.Run on a thread-pool thread, and the in-memory list is
        /// cleared before the stored LocalExamImage records are deleted.
        /// </summary>
        public async Task ClearAllAsync()
        {
            await Task.Run(() =>
            {
                _localExamImages.Clear();
                _localDataManager.DeleteAll<LocalExamImage>();
            });

        }
    }
}
