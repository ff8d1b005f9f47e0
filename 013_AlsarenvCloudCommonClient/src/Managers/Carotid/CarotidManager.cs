/*
 * Fetches carotid 3D model tokens for the selected exam record. It also downloads the surface and
 * mdl files of a chosen exam data item, reusing records held in local data. StartGet3DTokensInfo
 * runs GetCarotidTokensFromServer as a long-living task, on PC only, and that task passes the
 * server's items to StoreCarotidTokens; StopGet3DModels cancels it. DownloadFiles sets
 * CurrentExamData and then queues a Download worker, keyed by exam data id, on a dynamic executor.
 * Download fetches the surface file before the mdl file. It raises Carotid3DFileDownloaded only
 * while that exam data is still current, so results for an exam the user has left are dropped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid;
using Alsaren.vCloud.Common.Storage;
using Path = System.IO.Path;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid.DownloadArgs;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid
{
    internal class CarotidManager : ClientManager, ICarotidManager
     {
         public event EventHandler SelectedExamDataChanged;
        public event EventHandler<ICarotid3DDownloadArgs> Carotid3DFileDownloaded;
        public event EventHandler<Carotid3DDownloadProgressArgs> DownloadProgressChanged;
        public event EventHandler<IEnumerable<Carotid3DTokensInfo>> CarotidTokenInfosUpdated;

        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly ILocalDataManager _localDataManager;
        /// <summary>
        /// Runs the Download workers; ContainsWorker and ActivateWorker are called with the exam
        /// data id, which is also the Id of the ExamDataContext added for it.
        /// </summary>
        private readonly DynamicExecutor<ExamDataContext> _dynamicExecutor;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// The first DownloadFiles call fills this lazily as AccountIdFolder/ExamRecords/Carotid3D;
        /// GetCarotid3DFile builds file paths from it, and Download is only queued after it is set.
        /// </summary>
        private string _storageFileFolder;
        /// <summary>
        /// Handle of the running token poll; null means none is running. It is read and written
        /// only under _locker.
        /// </summary>
        private TaskToken _token;

        private readonly object _locker = new object();

        public CarotidManager()
        {
            _dynamicExecutor = new DynamicExecutor<ExamDataContext>("Download 3d dynamic queue");
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        /// <summary>
        /// Does nothing off PC. The null check under the lock means repeated calls start at most
        /// one task until StopGet3DModels clears the handle.
        /// </summary>
        public void StartGet3DTokensInfo()
        {
            if (_platformManager.OSType != OSType.PC)
            {
                return;
            }

            lock (_locker)
            {
                if (_token == null)
                {
                    _token = LongLivingTaskPool.Instance.RunLongLivingTask(GetCarotidTokensFromServer, TimeSpan.FromSeconds(20),
                                                                       "get 3d models.");
                }
            }
        }

        /// <summary>
        /// Asks the server only when an exam record is selected and flagged HasCarotid3D; an empty
        /// result stores nothing and raises no event.
        /// </summary>
        private void GetCarotidTokensFromServer()
        {
            var examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            if (examRecordManager.SelectedExamRecord != null && examRecordManager.SelectedExamRecord.HasCarotid3D)
            {
                var carotidItems = _vCloudClientManager.Carotid.GetCarotid3DModel(examRecordManager.SelectedExamRecord.Id).ToList();
                if (carotidItems.Any())
                {
                    var tokens = carotidItems.Select(m => new Carotid3DTokensInfo()
                    {
                        Id = m.ExamDataId,
                        MdlFileToken = m.MdlFileToken,
                        SurfaceFileToken = m.SurfaceFileToken
                    }).ToList();

                    StoreCarotidTokens(tokens);
                }
            }
        }

        /// <summary>
        /// Public, so callers can also supply tokens directly; on any OS other than PC it neither
        /// raises the event nor stores anything.
        /// </summary>
        public void StoreCarotidTokens(IList<Carotid3DTokensInfo> tokens)
        {
            if (_platformManager.OSType != OSType.PC)
            {
                return;
            }

            // Subscribers get every token pair, including ones with a blank mdl or surface token;
            // only complete pairs are persisted below.
            CarotidTokenInfosUpdated?.Invoke(this, tokens);

            tokens = tokens.Where(m => !string.IsNullOrWhiteSpace(m.MdlFileToken) &&
                                          !string.IsNullOrWhiteSpace(m.SurfaceFileToken)).ToList();
            if (tokens.Any())
            {
                _localDataManager.StoreMany(tokens);
            }
        }

        /// <summary>
        /// Cancels the poll and clears the handle under the same lock as StartGet3DTokensInfo, so a
        /// later start creates a fresh task.
        /// </summary>
        public void StopGet3DModels()
        {
            lock (_locker)
            {
                LongLivingTaskPool.Instance.Cancel(_token);
                _token = null;
            }
        }

        /// <summary>
        /// Reads local data only, keyed by exam data id; StoreCarotidTokens never stored ids whose
        /// mdl or surface token was blank.
        /// </summary>
        public Carotid3DTokensInfo GetCarotid3DTokens(string examDataId)
        {
            return _localDataManager.Get<Carotid3DTokensInfo>(examDataId);
        }

        public ExamData CurrentExamData { get; private set; }

        public string CurrentSelectedExamDataId => CurrentExamData?.Id;

        /// <summary>
        /// Clearing also makes any download still in flight skip its Carotid3DFileDownloaded event,
        /// because CurrentSelectedExamDataId no longer matches.
        /// </summary>
        public void ClearCurrentSelectedExamData()
        {
            CurrentExamData = null;
            SelectedExamDataChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Selecting the exam data that is already current is a no-op: no event is raised and
        /// nothing is queued again.
        /// </summary>
        public void DownloadFiles(ExamData examData, string surfaceToken, string mdlToken)
        {
            if (CurrentSelectedExamDataId == examData.Id)
            {
                return;
            }

            if (string.IsNullOrEmpty(_storageFileFolder))
            {
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                _storageFileFolder = Path.Combine(platformManager.AccountIdFolder, "ExamRecords", "Carotid3D");
            }
            // CurrentExamData must be set before the worker runs, because
            // TriggerFileDownloadedEvent compares against it to decide whether to raise results.
            CurrentExamData = examData;
            SelectedExamDataChanged?.Invoke(this, EventArgs.Empty);

            // A worker is added once per exam data id. Selecting the same item again, for example
            // after switching to another exam and back, only reactivates it with the tokens given
            // the first time.
            if (!_dynamicExecutor.ContainsWorker(examData.Id))
            {
                var context = new ExamDataContext(examData, surfaceToken, mdlToken);
                _dynamicExecutor.Add(Download, context);
            }

            _dynamicExecutor.ActivateWorker(examData.Id);
        }

        /// <summary>
        /// Fetches surface, then mdl. An exception in either is logged, and the method still
        /// returns true to the executor.
        /// </summary>
        private bool Download(ExamDataContext context)
        {
            try
            {
                DownloadImmediately(context, context.SurfaceToken,
                                    new DownloadArgsCreator(Interfaces.Data.Carotid.DownloadArgs.Carotid3DType.Surface));
                // Timing covers only the mdl download and is logged when it exceeds 7000 ms.
                var stopWatch = new Stopwatch();
                stopWatch.Start();
                DownloadImmediately(context, context.MdlToken,
                                    new DownloadArgsCreator(Interfaces.Data.Carotid.DownloadArgs.Carotid3DType.Mdl));
                if (stopWatch.ElapsedMilliseconds > 7000)
                {
                    Logger.WriteLineInfo($"Download mdl file use time : {stopWatch.ElapsedMilliseconds} with id: {context.ExamData.Id} name:  {context.ExamData.PatientInfo.PatientName}  ");
                }

                stopWatch.Stop();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Download carotid data exception {ex}");
            }

            return true;
        }
       
        private void TriggerFileDownloadedEvent(ExamDataContext context, DownloadArgsCreator argCreator, Carotid3DFile carotid3DFile)
        {
            if (CurrentSelectedExamDataId == context.ExamData.Id)
            {
                Carotid3DFileDownloaded?.Invoke(this, argCreator.CreateDownloadedArgs(carotid3DFile, context.ExamData.Id));
            }
        }

        private void DownloadImmediately(ExamDataContext context, string fileToken, DownloadArgsCreator argCreator)
        {
            var carotid3DFile = GetCarotid3DFile(fileToken, context.ExamData.Id);
            TriggerFileDownloadedEvent(context, argCreator, carotid3DFile);
        }

        /// <summary>
        /// Returns the record already in local data for this token id and exam data id. Otherwise
        /// it downloads the file into the storage folder under the new record's Id and returns that
        /// record. Any failure is logged and yields null, which CreateDownloadedArgs turns into
        /// failed args.
        /// </summary>
        private Carotid3DFile GetCarotid3DFile(string token, string examDataId)
        {
            try
            {
                // Only the parsed TokenId, together with examDataId, forms the lookup key; the
                // full token is used for the download.
                var tokenInfo = new FileTokenInfo(token);

                var carotid3DFile = _localDataManager.Get<Carotid3DFile>(Carotid3DFile.GetSearchKey(tokenInfo.TokenId, examDataId));

                if (carotid3DFile == null)
                {
                    carotid3DFile = new Carotid3DFile(tokenInfo.TokenId, examDataId);
                    string filePath = Path.Combine(_storageFileFolder, carotid3DFile.Id);
                    _vCloudClientManager.Carotid.GetFile(token, filePath);
                    carotid3DFile.FilePath = filePath;
                    return carotid3DFile;
                }

                return carotid3DFile;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Downloading carotid3D model data( {token} ) with examDataId {examDataId} failed, ex:{ex}.");
            }

            return null;
        }

        private class DownloadArgsCreator
        {
            private readonly Carotid3DType _carotid3DType;

            public DownloadArgsCreator(Carotid3DType carotid3DType)
            {
                _carotid3DType = carotid3DType;
            }

            public ICarotid3DDownloadArgs CreateDownloadedArgs(Carotid3DFile carotid3DFile, string examDataId)
            {
                // A null record or a file absent on disk yields failed args, so a record whose
                // file was deleted reports failure instead of a path.
                if(carotid3DFile == null || !File.Exists(carotid3DFile.FilePath))
                    return new Download3DFailedArgs(examDataId);

                if(_carotid3DType ==Carotid3DType.Surface )
                    return new SurfaceDownloadArgs(examDataId, carotid3DFile.FilePath);

                if (_carotid3DType == Carotid3DType.Mdl)
                    return new MdlDownloadArgs(examDataId, carotid3DFile.FilePath);

                // Only Surface and Mdl are handled; any other type throws.
                throw new ArgumentException("3d type is wrong when create download args.");
            }
        }
    }

    /// <summary>
    /// Work item for the executor; Id mirrors ExamData.Id and is null when examData is null.
    /// </summary>
    internal class ExamDataContext: IIdContext
    {
        public ExamData ExamData { get; }
        public string Id { get; }

        public string SurfaceToken { get; }
        public string MdlToken { get; }

        public ExamDataContext(ExamData examData, string surfaceToken, string mdlToken)
        {
            ExamData = examData;
            Id = examData?.Id;
            SurfaceToken = surfaceToken;
            MdlToken = mdlToken;
        }
    }
}
