/*
 * Opens, swaps and closes a single current display channel for an exam at a chosen image quality,
 * and reports loading state and download progress through events. Open requests run on a
 * thread-pool task and are serialized by one lock; a request whose exam and quality match the last
 * recorded request is dropped. Assigning CurrentDisplayChannel drives the lifecycle: the old
 * channel is closed first (remaining-image download cancelled, plugin channel closed, handler
 * detached, disposed, download thread stopped), then the new one is set up and listeners are
 * notified. Multi-image channels download on a dedicated thread before the exam manager fetches
 * the remaining images; single-image channels go straight to that last step.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using DisplayPlugin.Common.Client.Shared.Common.Interfaces;
using DisplayPlugin.Common.Client.Shared.Managers.DisplayPlugin;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient.Display;
using Alsaren.vCloud.Common.Client.Shared.Managers.Exam.ExamDataCache;
using ExamData = Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.ExamData;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Remedical
{
    internal class DisplayChannelManager : ClientManager, IDisplayChannelManager
    {
        #region members
        /// <summary>
        /// Thread running DownloadProc, created only for channels with more than one image and set
        /// back to null by the close path after it is joined.
        /// </summary>
        private Thread _downloadThread;
        /// <summary>
        /// Reset when a download thread starts and set when a multi-image channel closes, before
        /// the close path waits on that thread.
        /// </summary>
        private readonly ManualResetEvent _downloadStopEvent;

        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly IPlatformManager _platformManager;
        private readonly IExamDataManager _examDataManager;

        /// <summary>
        /// Backing field of CurrentDisplayChannel; assign it through the property so the close and
        /// create steps run.
        /// </summary>
        private IDisplayChannel _currentDisplayChannel;
        /// <summary>
        /// Held while a connected channel is installed and while the close methods clear it, so a
        /// close cannot interleave with that assignment.
        /// </summary>
        private readonly object _channelLocker = new object();
        /// <summary>
        /// Serializes ExecuteOpenChannel calls, so the duplicate check, cache sync and channel
        /// creation run one request at a time.
        /// </summary>
        private readonly object _createChannelRequestLock = new object();
        /// <summary>
        /// 記錄原始的請求參數
        /// </summary>
        private ChannelArgs _currentChannelArgs;
        #endregion

        #region Constructor
        public DisplayChannelManager()
        {
            // These collaborators are resolved once here, while the local data manager is looked
            // up on each use, so the account id is read at that moment.
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// 請求打開一個影像頻道
        /// 允許的話其他模式會關閉當前影像頻道
        /// 目前只會關閉當前影像頻道
        /// </summary>
        /// <param name="examData">檢查的資料</param>
        /// <param name="imageQuality">影像品質</param>
        /// <returns>一個Task，用於一步的建立影像頻道</returns>
        public async Task RequestCreateDisplayChannelAsync(ExamData examData, ImageQuality imageQuality)
        {
            // ExecuteOpenChannel blocks on a lock and on channel creation, so it runs on the
            // thread pool; it catches its own exceptions, so this task completes normally even
            // when opening fails.
            await Task.Run(() => { ExecuteOpenChannel(examData, imageQuality); });
        }

        /// <summary>
        /// 取得或設置當前的影像頻道
        /// </summary>
        public IDisplayChannel CurrentDisplayChannel
        {
            get { return _currentDisplayChannel; }
            private set
            {
                //除了賦值之外，還要文化一些事情
                if (_currentDisplayChannel != value)
                {
                    // The old channel must be closed and its download thread stopped before the
                    // field changes, because CloseDisplayChannel works on the field; assigning the
                    // same instance does nothing.
                    CloseDisplayChannel();
                    _currentDisplayChannel = value;
                    // With a null value CreateDisplayChannel returns at once, so setting null only
                    // closes the old channel and notifies.
                    CreateDisplayChannel();
                    OnCurrentDisplayChannelChanged();
                }
            }
        }

        private void CreateDisplayChannel()
        {
            if (_currentDisplayChannel == null)
            {
                return;
            }
            // Only images that are not Alsaren images get a third-party viewer channel, and the
            // close path checks the same flag.
            if (!_currentDisplayChannel.ExamData.IsAlsarenImage)
            {
                CreateThirdDisplayChannel(_currentDisplayChannel);
            }
            //開啟成功下載影像數據
            _currentDisplayChannel.DownloadProgressChanged += OnCurrentDownloadImagesProgressChanged;
            // Example: a channel with 5 images gets its own thread running DownloadProc; with 1
            // image it skips the bulk download and starts the remaining-image download on the
            // caller's thread.
            if (_currentDisplayChannel.ImageCount > 1)
            {
                //開啟一個新的下載線程
                _downloadThread = new Thread(DownloadProc);
                _downloadStopEvent?.Reset();
                _downloadThread.Start();
            }
            else
            {
                StartDownloadLeftImages();
            }
        }

        /// <summary>
        /// Wraps the channel for the current display plugin and hands it over; nothing happens when
        /// no plugin name is set.
        /// </summary>
        private void CreateThirdDisplayChannel(IDisplayChannel alsarenDisplayChannel)
        {
            string pluginName = DisplayPluginManager.Instance.CurrentDisplayPluginName;
            if (!string.IsNullOrEmpty(pluginName))
            {
                var vidDisplayChannel = new VidFromAlsarenDisplayChannel(alsarenDisplayChannel);
                var iDisplayPlugin = (IDisplayPlugin)DisplayPluginManager.Instance.CurrentDisplayPlugin;
                iDisplayPlugin.CreateIVidDisplayChannel(vidDisplayChannel);
            }
        }

        private void CloseDisplayChannel()
        {
            // Cancelled first, even when there is no channel, so a remaining-image download for
            // the previous exam stops before anything else.
            CancelDownloadLeftImages();
            if (_currentDisplayChannel == null)
            {
                return;
            }
            if (!_currentDisplayChannel.ExamData.IsAlsarenImage)
            {
                CloseThirdDisplayChannel();
            }
            // The handler is detached before Dispose so later progress events from the outgoing
            // channel no longer reach this manager.
            _currentDisplayChannel.DownloadProgressChanged -= OnCurrentDownloadImagesProgressChanged;
            _currentDisplayChannel?.Dispose();

            // This matches the ImageCount check in CreateDisplayChannel, so only channels that
            // started a download thread stop one here.
            if (_currentDisplayChannel?.ImageCount > 1)
            {
                _downloadStopEvent?.Set();
                try
                {
                    //RWCM:在這裡使用線程的終止需要考慮中，當前的下載很可能已經使用C++，或者下載太大的資料無法停下當前的下載
                    if (_downloadThread != null)
                    {
                        // Waits up to one second for the thread to end, then aborts it; any
                        // exception from joining or aborting is logged and the thread field is
                        // cleared either way.
                        _downloadThread.Join(1000);
                        _downloadThread.Abort();
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"MultiDisplayPanelViewModel CloseDisplayChannel error:{ex}");
                }
                finally
                {
                    _downloadThread = null;
                }
            }
        }

        private void CloseThirdDisplayChannel()
        {
            string pluginName = DisplayPluginManager.Instance.CurrentDisplayPluginName;
            if (!string.IsNullOrEmpty(pluginName))
            {
                var iDisplayPlugin = (IDisplayPlugin)DisplayPluginManager.Instance.CurrentDisplayPlugin;
                iDisplayPlugin.CloseIVidDisplayChannel();
            }
        }

        /// <summary>
        /// Runs on the download thread: reports 0, blocks on the full image download, reports 100,
        /// then marks the exam downloaded and starts the remaining images. An exception skips the
        /// later steps and is only logged, so no 100 is sent.
        /// </summary>
        private void DownloadProc(object o)
        {
            try
            {
                OnDownloadProgressChanged(0);
                //重點
                _currentDisplayChannel.DownloadImageDatas();
                OnDownloadProgressChanged(100);
                //開始下載剩餘的影像
                StartDownloadLeftImages();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Download images error:{e}");
            }
        }

        private void StartDownloadLeftImages()
        {
            // The exam is marked downloaded before the exam manager is asked for the remaining
            // images of the exam at this index.
            _currentDisplayChannel.ExamData.DownloadState = DownloadState.Downloaded;
            _examDataManager.DownLoadLeftImages(_currentDisplayChannel.ExamData.Index);
        }

        private void CancelDownloadLeftImages()
        {
            _examDataManager.CancelDownloadLeftImages();
        }

        private void OnCurrentDownloadImagesProgressChanged(object sender, DownloadProgressEventArgs e)
        {
            // Channel progress is scaled by 100 to match the 0 and 100 that DownloadProc reports;
            // for example 0.42 becomes 42.
            double progress = e.Progress * 100;

            //如果不是VINNO影像，則需要通知
            if (!_currentDisplayChannel.ExamData.IsAlsarenImage)
            {
                UpdateThirdDisplayDownloadProgress(progress);
            }

            OnDownloadProgressChanged(progress);
        }

        private void UpdateThirdDisplayDownloadProgress(double progress)
        {
            // Progress is forwarded only when a plugin name is set and the current plugin
            // implements IDisplayPlugin; otherwise it is dropped.
            if (!string.IsNullOrEmpty(DisplayPluginManager.Instance.CurrentDisplayPluginName) &&
                DisplayPluginManager.Instance.CurrentDisplayPlugin is IDisplayPlugin displayPlugin)
            {
                displayPlugin.SetDownloadProgress(progress);
            }
        }
        #endregion

        #region events
        /// <summary>
        /// 當前創建影像頻道改變後需要通知所屬的模式更新資訊
        /// </summary>
        public event EventHandler CurrentDisplayChannelChanged;

        /// <summary>
        /// 變化给影像头加载进度
        /// 现在是发送当前进度的
        /// </summary>
        public event EventHandler<double> DownloadProgressChanged;

        /// <summary>
        /// 表示是否正在取得影像數據
        /// </summary>
        public event EventHandler<bool> IsLoagingStateChanged;
        #endregion


        #region private methods
        private void ExecuteOpenChannel(ExamData examData, ImageQuality imageQuality)
        {
            try
            {
                // Loading is signalled before the lock is taken, so a caller waiting behind
                // another request already shows the loading state.
                OnIsLoagingStateChanged(true);
                IDisplayChannel openInstance = null;
                lock (_createChannelRequestLock)
                {
                    // The exam is compared by reference and the quality by value, so asking twice
                    // for the same exam object at the same quality returns here; loading is
                    // cleared only if the recorded request reached a connected channel.
                    if (_currentChannelArgs != null && _currentChannelArgs.ExamData == examData && _currentChannelArgs.ImageQuality == imageQuality)
                    {
                        Logger.WriteLineInfo("CreateDisplayChannel duplicated request cannelled");
                        if (_currentChannelArgs.ChannelCreated)
                        {
                            OnIsLoagingStateChanged(false);
                        }
                        return;
                    }
                    //客戶端都因為這個邏輯被調用，導致無法建立影像頻道綁定錯誤的客戶端
                    CurrentDisplayChannel = null;
                    _currentChannelArgs = new ChannelArgs(examData, imageQuality);
                    ILocalDataManager localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                    // The cache path is VCloudFolder, then AccountId, then DisplayCache, the same
                    // folder ClearDisplayCacheAsync empties; the exam's cache is synced there
                    // before the channel is created.
                    string cacheFolder = Path.Combine(_platformManager.VCloudFolder, localDataManager.AccountId, "DisplayCache");
                    _examDataManager.SyncExamDataCache(examData.ExamRecordId, cacheFolder);
                    try
                    {
                        //當CurrentDisplayChannel為空時，使用本地緩存的ImageDatas會使得載入的影像回到一張，所以在這裡設置為null
                        openInstance = _vCloudClientManager.Remedical.CreateDisplayChannel(examData, imageQuality, cacheFolder);
                    }
                    catch (Exception exception)
                    {
                        Logger.WriteLineError($" _vCloudClientManager.Remedical.CreateDisplayChannel ex:{exception}");
                        // Clearing the args on failure lets an identical request retry instead of
                        // being dropped as a duplicate.
                        _currentChannelArgs = null;
                    }
                    lock (_channelLocker)
                    {
                        // A channel that was created but is not connected is not installed, and
                        // the args are cleared so the request can be retried.
                        if (openInstance != null && openInstance.IsConnected)
                        {
                            CurrentDisplayChannel = openInstance;
                        }
                        else
                        {
                            _currentChannelArgs = null;
                        }
                    }
                    // The request is marked created only when the channel connected; otherwise
                    // the args were cleared so the same request can be made again.
                    if (_currentChannelArgs != null)
                    {
                        _currentChannelArgs.ChannelCreated = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ExecuteOpenChannel {ex}");
            }
            // Reached after success and after a caught exception, but not after the
            // duplicate-request return above.
            OnIsLoagingStateChanged(false);
        }

        /// <summary>
        /// 更改影像品質
        /// </summary>
        public async Task ChangeImageQulityAsync(ImageQuality selectedImageQuality)
        {
            // Reopens the current exam at the new quality through the normal request path; with no
            // current channel nothing happens, and asking for the current quality is dropped as a
            // duplicate.
            if (CurrentDisplayChannel != null)
            {
                Logger.WriteLineInfo("ChangeImageQulity");
                ExamData examData = CurrentDisplayChannel.ExamData;
                await RequestCreateDisplayChannelAsync(examData, selectedImageQuality);
            }
        }

        /// <summary>
        /// 通知當前影像頻道發生了變化
        /// </summary>
        protected virtual void OnCurrentDisplayChannelChanged()
        {
            Logger.WriteLineInfo($"OnCurrentDisplayChannelChanged - current:{CurrentDisplayChannel}");
            CurrentDisplayChannelChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Deletes only the files directly inside the account's DisplayCache folder; subfolders
        /// stay and a missing folder does nothing.
        /// </summary>
        public async Task ClearDisplayCacheAsync()
        {
            await Task.Run(() =>
            {
                string folderPath = _platformManager.VCloudFolder;
                ILocalDataManager localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                string accountId = localDataManager.AccountId;
                string cachePath = Path.Combine(folderPath, accountId, "DisplayCache");
                if (Directory.Exists(cachePath))
                {
                    string[] files = Directory.GetFiles(cachePath);
                    foreach (string s in files)
                    {
                        FileHelper.DeleteFile(s);
                    }
                }
            });
        }

        public async Task CloseCurrentDisplayChannelAsync()
        {
            await Task.Run(() =>
            {
                //在這裡應該加锁防止新影像頻道建立
                lock (_channelLocker)
                {
                    // The args are cleared along with the channel, so a later request for the same
                    // exam and quality is not taken as a duplicate.
                    _currentChannelArgs = null;
                    CurrentDisplayChannel = null;
                }
            });
        }

        /// <summary>
        /// Same steps as CloseCurrentDisplayChannelAsync, run on the caller's thread.
        /// </summary>
        public void CloseCurrentDisplayChannel()
        {
            //在這裡應該加锁防止新影像頻道建立
            lock (_channelLocker)
            {
                _currentChannelArgs = null;
                CurrentDisplayChannel = null;
            }
        }
        #endregion

        #region private types
        /// <summary>
        /// Record of the last open request; ChannelCreated is set only after a connected channel
        /// was installed for it.
        /// </summary>
        private class ChannelArgs
        {
            public ChannelArgs(ExamData examData, ImageQuality imageQuality)
            {
                ExamData = examData;
                ImageQuality = imageQuality;
            }

            public ExamData ExamData { get; }
            public ImageQuality ImageQuality { get; }

            public bool ChannelCreated { get; set; }
        }
        #endregion

        /// <summary>
        /// Because this method is async void, disposal returns before the channel close on the
        /// thread pool has finished.
        /// </summary>
        protected override async void OnDisposeManagedResource()
        {
            base.OnDisposeManagedResource();
            await CloseCurrentDisplayChannelAsync();
        }

        protected virtual void OnIsLoagingStateChanged(bool e)
        {
            IsLoagingStateChanged?.Invoke(this, e);
        }

        protected virtual void OnDownloadProgressChanged(double e)
        {
            DownloadProgressChanged?.Invoke(this, e);
        }
    }
}
