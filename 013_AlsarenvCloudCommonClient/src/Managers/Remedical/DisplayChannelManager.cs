/*
 * Opens a display channel for a piece of exam data on a background task, makes it the current
 * channel only when it connects, and closes the previous channel through the CurrentDisplayChannel
 * setter. Opening a channel starts its image download: data with more than one image is downloaded
 * inline for non-remote records or on a new thread for remote ones, and single-image data goes
 * straight to fetching the remaining images through the exam data manager. Channel progress is
 * scaled to a percentage, raised as DownloadProgressChanged and, for non-Alsaren images, sent to
 * the display plug-in as well. A request lock drops a repeated request for the current exam data,
 * and a channel lock keeps opening and closing of the current channel from overlapping.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DisplayPlugin.Common.Interfaces;
using DisplayPlugin.Common.Managers.Interfaces;
using DisplayPlugin.Managers.DisplayPlugin;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Report;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient.Display;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical
{
    /// <summary>
    /// Keeps one display channel open at a time for the selected exam data, reports its download
    /// progress and loading state, and passes non-Alsaren images to the current display plug-in.
    /// </summary>
    internal class DisplayChannelManager : ClientManager, IDisplayChannelManager
    {
        /// <summary>
        /// Thread running DownloadProc for remote multi-image data; it is joined, aborted and
        /// cleared in CloseDisplayChannel.
        /// </summary>
        private Thread _downloadThread;
        /// <summary>
        /// Reset before each download thread starts and set when a multi-image channel is closed.
        /// </summary>
        private readonly ManualResetEvent _downloadStopEvent;
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly IPlatformManager _platformManager;
        private readonly IExamDataManager _examDataManager;
        /// <summary>
        /// Backing field of CurrentDisplayChannel; the download and progress handlers read it and
        /// expect it to be non-null while a channel is open.
        /// </summary>
        private IDisplayChannel _currentDisplayChannel;
        private readonly IExamRecordManager _examRecordManager;
        /// <summary>
        /// Args of the latest open request; null means no request is active or the last one failed,
        /// which lets the same exam data be requested again.
        /// </summary>
        private ChannelArgs _currentChannelArgs;

        /// <summary>
        /// Gets the currrent display channel.
        /// </summary>
        /// <value>The currrent.</value>
        public IDisplayChannel CurrentDisplayChannel
        {
            get => _currentDisplayChannel;
            private set
            {
                // Only a different value closes and reopens, so assigning the same channel again
                // adds no second progress subscription and starts no second download.
                if (_currentDisplayChannel != value)
                {
                    // The old channel must be closed while the field still holds it, because
                    // CloseDisplayChannel works on the field; assigning null closes the old
                    // channel, creates nothing, and still raises the change event.
                    CloseDisplayChannel();
                    _currentDisplayChannel = value;
                    CreateDisplayChannel();
                    OnCurrentDisplayChannelChanged();
                }
            }
        }

        /// <summary>
        /// Occurs when [currrent display channel changed].
        /// </summary>
        public event EventHandler CurrentDisplayChannelChanged;

        /// <summary>
        /// Occurs when [download progress changed].
        /// </summary>
        public event EventHandler<double> DownloadProgressChanged;

        /// <summary>
        /// Occurs when [is loag state changed].
        /// </summary>
        public event EventHandler<bool> IsLoagingStateChanged;

        /// <summary>
        /// Occurs when [save local image].
        /// </summary>
        public event EventHandler<bool> SaveLocalImage;

        /// <summary>
        /// Creates the display channel.
        /// </summary>
        private void CreateDisplayChannel()
        {
            if (_currentDisplayChannel == null)
            {
                return;
            }

            _currentDisplayChannel.DownloadProgressChanged += OnCurrentDownloadImagesProgressChanged;
            // Example: ImageCount 5 downloads the channel's images first; ImageCount 1 skips that,
            // marks the data downloaded and asks for the remaining images.
            if (_currentDisplayChannel.ImageCount > 1)
            {
                var examRecord = _examRecordManager.SelectedExamRecord;
                // A record that is not Remote downloads on the calling thread, which is already a
                // worker from RequestCreateDisplayChannelAsync; a remote record, or no selected
                // record, gets its own thread.
                if (examRecord != null && examRecord.ExamDatasource != Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.ExamDatasource.Remote)
                {
                    DownloadProc(null);
                }
                else
                {
                    _downloadThread = new Thread(DownloadProc);
                    _downloadStopEvent?.Reset();
                    _downloadThread.Start();
                }
            }
            else
            {
                StartDownloadLeftImages();
            }

            // Non-Alsaren images also get a plug-in channel wrapping this one, closed again in
            // CloseDisplayChannel.
            if (!_currentDisplayChannel.ExamData.IsAlsarenImage)
            {
                CreateThirdDisplayChannel(_currentDisplayChannel);
            }
        }


        private void CreateThirdDisplayChannel(IDisplayChannel alsarenDisplayChannel)
        {
            // No plug-in channel is made when no plug-in name is set or the current plug-in is not
            // an IDisplayPlugin.
            if (!string.IsNullOrEmpty(DisplayPluginManager.Instance.CurrentDisplayPluginName))
            {
                VidFromAlsarenDisplayChannel vidDisplayChannel = new VidFromAlsarenDisplayChannel(alsarenDisplayChannel);
                (DisplayPluginManager.Instance.CurrentDisplayPlugin as IDisplayPlugin)?.CreateIVidDisplayChannel(vidDisplayChannel);
            }
        }

        /// <summary>
        /// Closes the display channel.
        /// </summary>
        private void CloseDisplayChannel()
        {         
            // Pending downloads of remaining images are cancelled even when no channel is current.
            CancelDownloadLeftImages();

            if (_currentDisplayChannel == null)
            {
                return;
            }

            if (!_currentDisplayChannel.ExamData.IsAlsarenImage)
            {
                CloseThirdDisplayChannel();
            }

            // Unsubscribing before Dispose stops the closed channel's progress from reaching this
            // manager's events.
            _currentDisplayChannel.DownloadProgressChanged -= OnCurrentDownloadImagesProgressChanged;
            _currentDisplayChannel?.Dispose();
            // Only multi-image channels can have a download thread; the stop event is set and the
            // thread gets up to one second in Join before Abort.
            if (_currentDisplayChannel?.ImageCount > 1)
            {
                _downloadStopEvent?.Set();
                try
                {
                    if (_downloadThread != null)
                    {
                        _downloadThread.Join(1000);
                        _downloadThread.Abort();
                    }
                }
                catch (Exception exception)
                {
                    Logger.WriteLineError($"MultiDisplayPanelViewModel CloseDisplayChannel error:{exception}");
                }
                finally
                {
                    // The thread field is cleared whether or not stopping threw, so the next
                    // channel starts without it.
                    _downloadThread = null;
                }
            }
        }

        private void CloseThirdDisplayChannel()
        {
            if (!string.IsNullOrEmpty(DisplayPluginManager.Instance.CurrentDisplayPluginName))
            {
                (DisplayPluginManager.Instance.CurrentDisplayPlugin as IDisplayPlugin)?.CloseIVidDisplayChannel();
            }
        }

        /// <summary>
        /// Downloads the proc.
        /// </summary>
        /// <param name="o">The o.</param>
        private void DownloadProc(object o)
        {
            try
            {
                // Progress is raised as 0 at the start and 100 once the channel's own download
                // returns; channel events report the values in between.
                OnDownloadProgressChanged(0);
                var examRecord = _examRecordManager.SelectedExamRecord;
                string path;
                if (examRecord != null && examRecord.ExamDatasource != Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.ExamDatasource.Remote)
                {
                    // Non-remote records read from AccountIdFolder/ExamRecordData/<record id>,
                    // downloading with the token of the first file only.
                    path = System.IO.Path.Combine(_platformManager.AccountIdFolder, "ExamRecordData");
                    path = System.IO.Path.Combine(path, examRecord.Id);
                    _currentDisplayChannel.DownloadImagesData(_currentDisplayChannel.ExamData.Files.FirstOrDefault()
                        .FileTokenString, path);
                }
                else
                {
                    _currentDisplayChannel.DownloadImageDatas();
                }

                OnDownloadProgressChanged(100);
                // After the channel's own images, the remaining images for this exam data index
                // are requested; any exception skips this step and is only logged.
                StartDownloadLeftImages();
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"Download images error:{exception}");
            }
        }

        private void StartDownloadLeftImages()
        {
            // Marks the exam data as Downloaded before the remaining images are requested.
            _currentDisplayChannel.ExamData.DownloadState = DownloadState.Downloaded;
            _examDataManager.DownLoadLeftImages(_currentDisplayChannel.ExamData.Index);
        }

        private void CancelDownloadLeftImages()
        {
            _examDataManager.CancelDownloadLeftImages();
        }

        /// <summary>
        /// Called when [current download images progress changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnCurrentDownloadImagesProgressChanged(object sender, Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.DownloadProgressEventArgs e)
        {
            // e.Progress is a fraction; for example 0.35 becomes 35.
            double progress = e.Progress * 100;
            if (!_currentDisplayChannel.ExamData.IsAlsarenImage)
            {
                UpdateThirdDisplayDownloadProgress(progress);
            }

            OnDownloadProgressChanged(progress);
        }

        private void UpdateThirdDisplayDownloadProgress(double progress)
        {
            if (!string.IsNullOrEmpty(DisplayPluginManager.Instance.CurrentDisplayPluginName))
            {
                if (DisplayPluginManager.Instance.CurrentDisplayPlugin is IDisplayPlugin displayPlugin)
                {
                    displayPlugin.SetDownloadProgress(progress);
                }
            }
        }

        /// <summary>
        /// Called when [current display channel changed].
        /// </summary>
        protected virtual void OnCurrentDisplayChannelChanged()
        {
            Logger.WriteLineInfo($"OnCurrentDisplayChannelChanged - current:{CurrentDisplayChannel}");
            CurrentDisplayChannelChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs ExecuteOpenChannel on the thread pool; it catches and logs its own exceptions, so
        /// the task completes whether the request succeeds, is dropped or fails.
        /// </summary>
        public async Task RequestCreateDisplayChannelAsync(ExamData examData)
        {
            await Task.Run(() => { ExecuteOpenChannel(examData);});
        }
        /// <summary>
        /// Ties a request to its exam data; ChannelCreated tells a later duplicate request whether
        /// it should clear the loading state.
        /// </summary>
        private class ChannelArgs
        {
            public ChannelArgs(ExamData examData)
            {
                ExamData = examData;
            }

            public ExamData ExamData { get; }

            public bool ChannelCreated { get; set; }
        }

        /// <summary>
        /// Guards the current channel and its args during open and close.
        /// </summary>
        private readonly object _channelLocker = new object();
        /// <summary>
        /// Serializes whole open requests, so a second request waits until the first finishes and
        /// then sees its args.
        /// </summary>
        private readonly object _createChannelRequestLock = new object();

        public DisplayChannelManager()
        {
            // Managers are resolved once here, so they must already be registered with AppManager
            // when this manager is built.
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            _examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
        }

        private void ExecuteOpenChannel(ExamData examData)
        {
            try
            {
                OnIsLoagingStateChanged(true);
                IDisplayChannel displayChannel = null;
                // Set before the duplicate check, so even a dropped request updates
                // LocalImageCreator.
                LocalImageCreator.ExamData = examData;
                lock (_createChannelRequestLock)
                {
                    // Example: two quick requests for the same exam data; the second returns here,
                    // raising loading false only if the first already created its channel, and the
                    // return skips the final loading-false call.
                    if (_currentChannelArgs != null && _currentChannelArgs.ExamData == examData)
                    {
                        Logger.WriteLineInfo("CreateDisplayChannel duplicated request cannelled");
                        if (_currentChannelArgs.ChannelCreated)
                        {
                            OnIsLoagingStateChanged(false);
                        }

                        return;
                    }

                    // Args are recorded before creation so a later request for this data is seen
                    // as a duplicate.
                    _currentChannelArgs = new ChannelArgs(examData);
                    var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                    // The cache lives in VCloudFolder/<account id>/DisplayCache and is synced for
                    // the exam record before the channel is created from it.
                    var displayCachePath = System.IO.Path.Combine(_platformManager.VCloudFolder,
                        localDataManager.AccountId, "DisplayCache");

                    _examDataManager.SyncExamDataCache(examData.ExamRecordId, displayCachePath);
                    try
                    {
                        displayChannel =
                            _vCloudClientManager.Remedical.CreateDisplayChannel(examData, displayCachePath);
                        // Shares the lock with the close methods, so opening and closing never
                        // interleave on the current channel. A channel that is null or not
                        // connected is never made current, and its args are cleared so the same
                        // exam data can be requested again.
                        lock (_channelLocker)
                        {
                            if (displayChannel != null && displayChannel.IsConnected)
                            {
                                CurrentDisplayChannel = displayChannel;
                                if (_currentChannelArgs != null)
                                {
                                    _currentChannelArgs.ChannelCreated = true;
                                }
                            }
                            else
                            {
                                _currentChannelArgs = null;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($" _vCloudClientManager.Remedical.CreateDisplayChannel ex:{e}");
                        // A failed creation clears the args so the same exam data can be retried.
                        _currentChannelArgs = null;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ExecuteOpenChannel {e}");
            }
            // Reached after success, failure or an outer exception, but not after the duplicate
            // return.
            OnIsLoagingStateChanged(false);
        }

        /// <summary>
        /// Deletes only the top-level files of the account's DisplayCache folder, leaves
        /// subfolders, and does nothing when the folder is missing.
        /// </summary>
        public async Task ClearDisplayCacheAsync()
        {
            await Task.Run(() =>
            {
                var applicationPath = _platformManager.VCloudFolder;
                var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                var path = System.IO.Path.Combine(applicationPath, localDataManager.AccountId, "DisplayCache");
                if (System.IO.Directory.Exists(path))
                {
                    var remedicalFiles = System.IO.Directory.GetFiles(path);
                    foreach (var remedicalFile in remedicalFiles)
                    {
                        FileHelper.DeleteFile(remedicalFile);
                    }
                }
            });
        }

        public async Task CloseCurrentDisplayChannelAsync()
        {
            await Task.Run(() =>
            {
                lock (_channelLocker)
                {
                    // Clearing the args first lets the same exam data be opened again; setting
                    // null then closes the old channel and raises the change event.
                    _currentChannelArgs = null;
                    CurrentDisplayChannel?.Dispose();
                    CurrentDisplayChannel = null;
                }
            });
        }

        /// <summary>
        /// Same steps as CloseCurrentDisplayChannelAsync, run on the caller's thread.
        /// </summary>
        public void CloseCurrentDisplayChannel()
        {
            lock (_channelLocker)
            {
                _currentChannelArgs = null;
                CurrentDisplayChannel?.Dispose();
                CurrentDisplayChannel = null;
            }
        }

        /// <summary>
        /// Base disposal runs first; because the method is async void, its caller continues at the
        /// await, so the channel closes after this method has returned.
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

        /// <summary>
        /// Forwards the saving flag to SaveLocalImage subscribers; nothing else in this class
        /// raises that event.
        /// </summary>
        public void SaveLocalImageStatusUpdate(bool saving)
        {
            SaveLocalImage?.Invoke(this, saving);
        }
    }
}
