/*
 * Fetches carotid 3D model file tokens for the selected exam record, caches them locally, and
 * downloads the surface and mdl files for one exam data at a time. On PC only,
 * StartGet3DTokensInfo starts a single long-living task with a 20-second TimeSpan that queries the
 * server and passes the results to StoreCarotidTokens. StoreCarotidTokens raises
 * CarotidTokenInfosUpdated and stores the complete token pairs, and StopGet3DModels cancels the
 * task. DownloadFiles makes an exam data current and queues one download worker per exam data id;
 * Download then fetches the surface file and then the mdl file. Each result is raised as
 * Carotid3DFileDownloaded only while its exam data is still the current one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Shared.Common;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Carotid;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid.DownloadArgs;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid
{
    internal class CarotidManager : ClientManager, ICarotidManager
    {
        #region Fields

        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly ILocalDataManager _localDataManager;
        private readonly DynamicExecutor<ExamDataContext> _dynamicExecutor;
        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Guards _token, so start and stop calls see a consistent value and at most one token task
        /// runs between stops.
        /// </summary>
        private readonly object _locker = new object();

        /// <summary>
        /// Built lazily on the first DownloadFiles call, before any worker is queued, because
        /// GetCarotid3DFile combines it into every download path.
        /// </summary>
        private string _storageFileFolder;
        /// <summary>
        /// Handle of the running token task; null means none is running, which lets
        /// StartGet3DTokensInfo start one again after StopGet3DModels.
        /// </summary>
        private TaskToken _token;

        #endregion

        #region Properties

        public ExamData CurrentExamData { get; private set; }

        /// <summary>
        /// Null when nothing is selected; compared against exam data ids to skip repeat selections
        /// and to drop stale download results.
        /// </summary>
        public string CurrentSelectedExamDataId => CurrentExamData?.Id;

        #endregion

        #region Events

        public event EventHandler SelectedExamDataChanged;

        public event EventHandler<ICarotid3DDownloadArgs> Carotid3DFileDownloaded;

        public event EventHandler<Carotid3DDownloadProgressArgs> DownloadProgressChanged;

        public event EventHandler<IEnumerable<Carotid3DTokensInfo>> CarotidTokenInfosUpdated;

        #endregion

        #region Constructors

        public CarotidManager()        // setup process
        {
            // Workers in this queue are looked up by exam data id, so each id gets at most one
            // download worker.
            _dynamicExecutor = new DynamicExecutor<ExamDataContext>("Download 3d dynamic queue");

            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        #endregion

        #region Api

        public void StartGet3DTokensInfo()
        {
            // Token fetching runs only on PC; on other platforms this call does nothing.
            if (_platformManager.OSType != OSType.PC)
            {
                return;
            }

            lock (_locker)
            {
                // Only the first call starts the task; later calls leave the existing one running.
                if (_token == null)
                {
                    _token = LongLivingTaskPool.Instance.RunLongLivingTask(GetCarotidTokensFromServer, TimeSpan.FromSeconds(20), "get 3d models.");
                }
            }
        }

        private void GetCarotidTokensFromServer()
        {
            var examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            // Skips the server call when no record is selected or the record has no carotid 3D
            // data.
            if (examRecordManager.SelectedExamRecord == null || !examRecordManager.SelectedExamRecord.HasCarotid3D)
            {
                return;
            }

            var carotidItems = _vCloudClientManager.Carotid.GetCarotid3DModel(examRecordManager.SelectedExamRecord.Id).ToList();
            // An empty reply leaves the stored tokens and the listeners untouched.
            if (!carotidItems.Any())
            {
                return ;
            }

            var carotidInfos = carotidItems.Select(m => new Carotid3DTokensInfo
            {
                Id = m.ExamDataId,
                MdlFileToken = m.MdlFileToken,
                SurfaceFileToken = m.SurfaceFileToken
            }).ToList();

            StoreCarotidTokens(carotidInfos);
        }

        public void StoreCarotidTokens(IList<Carotid3DTokensInfo> tokens)
        {
            if (_platformManager.OSType != OSType.PC)
            {
                return;
            }

            // Listeners get the full list, including entries with a blank token, before the
            // filtering below.
            CarotidTokenInfosUpdated?.Invoke(this, tokens);

            // Only entries with both an mdl and a surface token are stored; an entry with a
            // surface token but a blank mdl token is reported above but not persisted.
            tokens = tokens.Where(m => !string.IsNullOrWhiteSpace(m.MdlFileToken) && !string.IsNullOrWhiteSpace(m.SurfaceFileToken)).ToList();
            if (tokens.Any())
            {
                _localDataManager.StoreMany(tokens);
            }
        }

        public void StopGet3DModels()
        {
            lock (_locker)
            {
                // Clearing _token after cancelling lets the next StartGet3DTokensInfo call start a
                // fresh task.
                LongLivingTaskPool.Instance.Cancel(_token);
                _token = null;
            }
        }

        public Carotid3DTokensInfo GetCarotid3DTokens(string examDataId)
        {
            // Reads only the local store filled by StoreCarotidTokens and does not query the
            // server.
            var model = _localDataManager.Get<Carotid3DTokensInfo>(examDataId);
            return model;
        }

        #endregion

        public void ClearCurrentSelectedExamData()
        {
            CurrentExamData = null;
            // Raised after the reset, so handlers read a null CurrentExamData.
            SelectedExamDataChanged?.Invoke(this, EventArgs.Empty);
        }

        public void DownloadFiles(ExamData examData, string surfaceToken, string mdlToken)
        {
            // Selecting the exam data that is already current does nothing: no event is raised and
            // no download is queued again.
            if (CurrentSelectedExamDataId == examData.Id)
            {
                return;
            }

            if (string.IsNullOrEmpty(_storageFileFolder))
            {
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                _storageFileFolder = Path.Combine(platformManager.AccountIdFolder, "ExamRecords", "Carotid3D");
            }

            // The selection changes before the worker is queued, so from now on
            // TriggerFileDownloadedEvent drops results for the previously selected exam data.
            CurrentExamData = examData;
            SelectedExamDataChanged?.Invoke(this, EventArgs.Empty);

            // A worker is added once per exam data id and keeps the tokens from that first call;
            // later calls for the same id only reactivate it.
            if (!_dynamicExecutor.ContainsWorker(examData.Id))
            {
                var context = new ExamDataContext(examData, surfaceToken, mdlToken);
                _dynamicExecutor.Add(Download, context);
            }
            _dynamicExecutor.ActivateWorker(examData.Id);
        }

        private bool Download(ExamDataContext context)
        {
            try
            {
                // Surface first, then mdl; an exception thrown here skips the mdl download, though
                // GetCarotid3DFile itself catches download errors and returns null.
                DownloadImmediately(context, context.SurfaceToken, new DownloadArgsCreator(Carotid3DType.Surface));
                DownloadImmediately(context, context.MdlToken, new DownloadArgsCreator(Carotid3DType.Mdl));
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Download carotid data exception {e}");
            }
            // Always reports true to the executor, whether or not the files arrived.
            return true;
        }

        private void TriggerFileDownloadedEvent(ExamDataContext context, DownloadArgsCreator argCreator, Carotid3DFile carotid3DFile)
        {
            // Results for an exam data that is no longer current are discarded, not raised.
            if (CurrentSelectedExamDataId == context.ExamData.Id)
            {
                Carotid3DFileDownloaded?.Invoke(this, argCreator.CreateDownloadedArgs(carotid3DFile, context.ExamData.Id));
            }
        }

        private void DownloadImmediately(ExamDataContext context, string fileToken, DownloadArgsCreator argCreator)
        {
            var file = GetCarotid3DFile(fileToken, context.ExamData.Id); 
            TriggerFileDownloadedEvent(context, argCreator, file);
        }

        private Carotid3DFile GetCarotid3DFile(string token, string examDataId)
        {
            try
            {
                // A file already in the local store under this token and exam data id is reused
                // without downloading.
                var model = _localDataManager.Get<Carotid3DFile>(Carotid3DFile.GetSearchKey(token, examDataId));
                if (model != null)
                {
                    return model;
                }

                model = new Carotid3DFile(token, examDataId);

                // The file is saved in the account's Carotid3D folder and named by the new model's
                // Id.
                var filePath = Path.Combine(_storageFileFolder, model.Id);
                _vCloudClientManager.Carotid.GetFile(token, filePath);

                model.FilePath = filePath;
                return model;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Downloading carotid3D model data( {token} ) with examDataId {examDataId} failed, ex:{e}.");
            }
            // A null return makes CreateDownloadedArgs report a failed download.
            return null;
        }

        /// <summary>
        /// Turns a downloaded file into the event argument that matches the file kind given to the
        /// constructor.
        /// </summary>
        private class DownloadArgsCreator
        {
            private readonly Carotid3DType _carotid3DType;
            public DownloadArgsCreator(Carotid3DType carotid3DType)
            {
                _carotid3DType = carotid3DType;
            }

            public ICarotid3DDownloadArgs CreateDownloadedArgs(Carotid3DFile carotid3DFile, string examDataId)
            {
                // A null result, or a path with no file on disk, yields a failure argument for the
                // exam data, whatever the file kind.
                if (carotid3DFile == null || !File.Exists(carotid3DFile.FilePath))
                {
                    return new Download3DFailedArgs(examDataId);
                }

                if (_carotid3DType == Carotid3DType.Surface)
                {
                    return new SurfaceDownloadArgs(examDataId, carotid3DFile.FilePath);
                }

                if (_carotid3DType == Carotid3DType.Mdl)
                {
                    return new MdlDownloadArgs(examDataId, carotid3DFile.FilePath);
                }

                // Reached only for a Carotid3DType other than Surface or Mdl.
                throw new ArgumentException("3d type is wrong when create download args.");
            }
        }
    }
}
