/*
 * Option view model that wraps an IVideoPreviewer for live preview. The constructor subscribes to
 * five previewer events, and DoDispose removes the same five. Data source and selection changes
 * are marshalled onto the main dispatcher into DataSourceInfos and SelectedDataSource, while frame
 * and status events are re-raised to the view. In small class mode the list is filtered to
 * terminals. Selecting a source there also sets TerminalId on the small class manager, quits the
 * previous terminal's live through ILiveUSManager and requests the new one, whose frames feed
 * PreviewImageReceived. Device changes and preview toggling run on worker threads with IsBusy set,
 * which also holds back the status overlay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Managers.Training;

using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Messages.Client.Training;
using Log = Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public abstract class BaseLivePreviewOptionViewModel : StringOptionViewModel, IVideoCaptureViewModel, ILiveViewModel
    {
        public event EventHandler<VideoFrameData> PreviewImageReceived;

        public event EventHandler<LiveStatus> VideoStatusChanged;

        public event EventHandler VideoCaptureChanged;
        public event EventHandler<VideoFrameData> AuxiliaryImageReceived;

        public IList<LiveDataSourceInfo> DataSourceInfos
        {
            get
            {
                // In small class mode each read builds a new list of terminals only; e.g. [Device
                // A, Terminal B, Terminal C] yields [B, C]. Otherwise the stored list itself is
                // returned.
                if (IsSmallClass)
                {
                    List<LiveDataSourceInfo> firstOrDefaultDataSource = new List<LiveDataSourceInfo>();
                    foreach (var item in _dataSourceInfos)
                    {
                        if (item.LiveDataSourceType == LiveDataSourceType.Terminal)
                        {
                            firstOrDefaultDataSource.Add(item);
                        }
                    }
                    return firstOrDefaultDataSource;
                }
                return _dataSourceInfos;
            }
            set
            {
                // Notification is raised only when the incoming list does not compare equal to the
                // stored one.
                if (!object.Equals(_dataSourceInfos, value))
                {
                    _dataSourceInfos = value;
                    OnPropertyChanged(() => DataSourceInfos);
                }
            }
        }

        public LiveDataSourceInfo SelectedDataSource
        {
            get { return _selectedDataSource; }
            set
            {
                if (_selectedDataSource != value)
                {
                    // The previous selection is passed in so its terminal live can be quit before
                    // the new one is stored.
                    OnSelectedDataChanging(_selectedDataSource);
                    if (IsSmallClass)
                    {
                        // In small class mode a device cannot be selected; the first terminal, or
                        // null if there is none, is stored instead, and its terminal live is requested.
                        if (value != null && value.LiveDataSourceType == LiveDataSourceType.Device)
                        {
                            _selectedDataSource = DataSourceInfos.FirstOrDefault();
                            AppManager.Instance.GetManager<Managers.Interfaces.ISmallClassTrainingManager>().TerminalId = _selectedDataSource?.Id;
                            OnPropertyChanged(() => SelectedDataSource);
                            OnSelectedDataChanged(_selectedDataSource);
                            return;
                        }
                        else
                        {
                            //通知终端视频块
                            Managers.Interfaces.ISmallClassTrainingManager manager = AppManager.Instance.GetManager<Managers.Interfaces.ISmallClassTrainingManager>();
                            // Clearing the selection sets TerminalId to null.
                            manager.TerminalId = value?.Id;
                        }
                    }
                    // Common path for non-small-class mode and for terminal or null selections in
                    // small class mode; the change hook then requests the new terminal's live.
                    _selectedDataSource = value;
                    OnPropertyChanged(() => SelectedDataSource);
                    OnSelectedDataChanged(value);
                }
            }
        }

        private void OnSelectedDataChanging(LiveDataSourceInfo value)
        {
            // Acts only in small class mode and when something was selected before. Handlers are
            // detached first so the old player's frames stop reaching this view model. QuitLive is
            // called with the old Id even when no player was held.
            if (IsSmallClass && value != null)
            {
                if (_terminalPlayer != null)
                {
                    _terminalPlayer.TerminalFrameDataReceived -= OnTerminalDataRecived;
                    _terminalPlayer.TerminalVideoStatusChanged -= OnTerminalStatusChanged;
                }
                _liveUsManager.UltrasonicMachineLive.QuitLive(value.Id, Alsaren.vCloud.Protocol.Infrastructures.FeatureSource.Live);
                _terminalPlayer = null;
            }
        }

        private void OnTerminalStatusChanged(object sender, LiveStatusData e)
        {
            OnVideoStatusChanged(sender, e.Status);
        }
        private void OnSelectedDataChanged(LiveDataSourceInfo value)
        {
            if (IsSmallClass)
            {
                Log.Logger.WriteLineError("OnSelectedDataChanged Preview terminalId:" + value?.Id + ",terminalName:" + value?.Name);
                // Live is requested only for terminal sources. If RequestLive returns null, no
                // handlers are attached and _terminalPlayer stays null, so the next changing hook
                // skips the unhooking.
                if (value != null && value.LiveDataSourceType == LiveDataSourceType.Terminal)
                {
                    _terminalPlayer = _liveUsManager.UltrasonicMachineLive.RequestLive(new TerminalInfo()
                    {
                        Id = value.Id
                    }, Alsaren.vCloud.Protocol.Infrastructures.FeatureSource.Live, "", "", false, false);
                    if (_terminalPlayer == null)
                    {
                        Log.Logger.WriteLineError("Preview terminal errror");
                        return;
                    }
                    _terminalPlayer.TerminalFrameDataReceived += OnTerminalDataRecived;
                    _terminalPlayer.TerminalVideoStatusChanged += OnTerminalStatusChanged;
                }
            }
        }

        /// <summary>
        /// Terminal frames keep their original sender, unlike OnPreviewImageReceived, which
        /// re-raises with this view model as sender.
        /// </summary>
        protected virtual void OnTerminalDataRecived(object sender, VideoFrameData e)
        {
            PreviewImageReceived?.Invoke(sender, e);
        }
        /// <summary>
        /// Starts as an empty list, so the small class getter can enumerate it before the first
        /// DataSourceChanged arrives.
        /// </summary>
        private IList<LiveDataSourceInfo> _dataSourceInfos = new List<LiveDataSourceInfo>();
        private bool _isBusy;
        private LiveDataSourceInfo _selectedDataSource;

        protected readonly IVideoPreviewer _videoPreviewer;
        private IPlatformManager _platformManager;
        private LiveStatus _liveStatus;
        private bool _showStatus;
        private bool _forceLoading;

        public bool ShowStatus
        {
            get { return _showStatus; }
            set
            {
                if (_showStatus != value)
                {
                    _showStatus = value;
                    OnPropertyChanged(() => ShowStatus);
                }
            }
        }

        public LiveStatus LiveStatus
        {
            get { return _liveStatus; }
            set
            {
                if (_liveStatus != value)
                {
                    _liveStatus = value;
                    OnPropertyChanged(() => LiveStatus);
                }
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnPropertyChanged(() => IsBusy);
                }
            }
        }

        public ButtonCommand ChangeCommand { get; }

        public ButtonCommand SelectDataSourceCommand { get; }
        private IUsLivePlayer _terminalPlayer;
        private readonly ILiveUSManager _liveUsManager;
        /// <summary>
        /// Fixed at construction; it selects the terminal-only behaviour in the list, the
        /// selection, the change hooks and DisablePreview.
        /// </summary>
        protected readonly bool IsSmallClass;

        /// <summary>
        /// videoPreviewer must be non-null, since its events are hooked here and unhooked in
        /// DoDispose.
        /// </summary>
        protected BaseLivePreviewOptionViewModel(StringParameter parameter, IVideoPreviewer videoPreviewer,bool isSmallClass = false)
            : base(parameter)
        {
            this._platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            this.ChangeCommand = new ButtonCommand(OnChangeDevice, "Change");
            this.SelectDataSourceCommand = new ButtonCommand(OnExecuteSelectDataSource, "SelectDataSource");
            this.IsSmallClass = isSmallClass;
            this._videoPreviewer = videoPreviewer;
            this._videoPreviewer.DataSourceChanged += OnDataSourceChanged;
            this._videoPreviewer.CurrentDataSourceInfoChanged += this.OnCurrentDataSourceInfoChanged;
            this._videoPreviewer.PreviewImageReceived += OnPreviewImageReceived;
            this._videoPreviewer.AuxiliaryImageReceived += OnAuxiliaryImageReceived;
            this._videoPreviewer.VideoStatusChanged += OnVideoStatusChanged;
            _liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
        }

        private async void OnExecuteSelectDataSource(object obj)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // The command argument is converted by the platform manager; if that yields null,
            // nothing happens and IsBusy is left untouched.
            var dataSourceInfo = platformManager.ConvertLiveDataSourceParameter(obj);
            if (dataSourceInfo != null)
            {
                // Exceptions from ChangeDevice are logged rather than rethrown. The finally block
                // clears IsBusy even on failure; being async void, the handler cannot be awaited
                // by callers.
                try
                {
                    IsBusy = true;
                    await Task.Run(() =>
                    {
                        _videoPreviewer.ChangeDevice(dataSourceInfo);
                    });
                }
                catch (Exception ex)
                {
                    Log.Logger.WriteLineInfo($"{GetType()} OnChangeDevice ex:{ex}");
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        private void OnCurrentDataSourceInfoChanged(object sender, LiveDataSourceInfo e)
        {
            // Invoke completes the selection update on the UI thread before the AutoSave check
            // below runs. An unknown Id falls back to the first terminal in small class mode and
            // otherwise clears the selection.
            AppManager.Instance.GetManager<IPlatformManager>().MainDispatcher.Invoke(() =>
            {
                LiveDataSourceInfo liveDataSourceInfo = DataSourceInfos.FirstOrDefault(x => x.Id == e.Id);
                if (liveDataSourceInfo == null)
                {
                    if (IsSmallClass)
                    {
                        liveDataSourceInfo = DataSourceInfos.FirstOrDefault();
                    }
                }
                SelectedDataSource = liveDataSourceInfo;
            });
            if (AutoSave)
            {
                SaveValue();
            }
        }
      
        private void OnDataSourceChanged(object sender, IList<LiveDataSourceInfo> e)
        {
            // Assigning on the dispatcher makes the DataSourceInfos PropertyChanged fire on the UI
            // thread.
            AppManager.Instance.GetManager<IPlatformManager>().MainDispatcher.Invoke(() =>
            {
                DataSourceInfos = e;
            });

        }

        /// <summary>
        /// Asks the previewer for its own next device with no target; same busy, logging and
        /// finally pattern as selecting a source.
        /// </summary>
        private async void OnChangeDevice(object obj)
        {
            try
            {
                Log.Logger.WriteLineInfo($"ChangeDevice audit - begin change");
                IsBusy = true;
                await Task.Run(() =>
                {
                    Log.Logger.WriteLineInfo($"ChangeDevice audit - run change");
                    _videoPreviewer.ChangeDevice();

                    Log.Logger.WriteLineInfo($"ChangeDevice audit - end change");
                });
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineInfo($"{GetType()} OnChangeDevice ex:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected void OnPreviewImageReceived(object sender, VideoFrameData e)
        {
            // Re-raised with this view model as sender so subscribers see the option, not the
            // previewer.
            this.PreviewImageReceived?.Invoke(this, e);
        }

        private void OnAuxiliaryImageReceived(object sender, VideoFrameData e)
        {
            this.AuxiliaryImageReceived?.Invoke(this, e);
        }
        /// <summary>
        /// In small class mode the terminal live for the current selection is quit first, then the
        /// previewer is deactivated on a worker thread. IsBusy stays set for the whole call.
        /// </summary>
        public async void DisablePreview()
        {
            try
            {
                IsBusy = true;
                if (IsSmallClass)
                {
                    if (!string.IsNullOrEmpty(SelectedDataSource?.Id))
                    {
                        _liveUsManager.UltrasonicMachineLive.QuitLive(SelectedDataSource?.Id, Alsaren.vCloud.Protocol.Infrastructures.FeatureSource.Live);
                    }
                }
                await Task.Run(() =>
                {
                    _videoPreviewer.IsActive = false;
                });
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"{GetType()} DisablePreview ex: {ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        public virtual async void EnablePreview()
        {
            try
            {
                IsBusy = true;
                // The previewer is activated only while ChangeCommand is enabled; otherwise the
                // call just toggles IsBusy.
                if (ChangeCommand.IsEnabled)
                {
                    await Task.Run(() =>
                    {
                        _videoPreviewer.IsActive = true;
                    });
                }

            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"{GetType()} EnablePreview ex: {ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// While forced, OnVideoStatusChanged only shows the status overlay and ignores the
        /// reported status.
        /// </summary>
        public void SetForceLoading(bool force)
        {
            this._forceLoading = force;
        }

        protected override void DoDispose()
        {
            this._videoPreviewer.PreviewImageReceived -= OnPreviewImageReceived;
            this._videoPreviewer.CurrentDataSourceInfoChanged -= this.OnCurrentDataSourceInfoChanged;
            this._videoPreviewer.AuxiliaryImageReceived -= OnAuxiliaryImageReceived;
            this._videoPreviewer.DataSourceChanged -= OnDataSourceChanged;
            this._videoPreviewer.VideoStatusChanged -= OnVideoStatusChanged;
            base.DoDispose();
        }

        protected virtual void OnVideoStatusChanged(object sender, LiveStatus e)
        {
            // Under forced loading, LiveStatus is not updated and the switch below is skipped.
            if (_forceLoading)
            {
                this._platformManager.MainDispatcher.Invoke(() =>
                {
                    ShowStatus = true;
                });
                return;
            }

            Log.Logger.WriteLineDebug($"Debug log - LiveStatus: {e}");
            this._platformManager.MainDispatcher.Invoke(() =>
            {
                // StartPublishError is never stored, so LiveStatus keeps its previous value. It is
                // also absent from the switch, so ShowStatus is left unchanged.
                if (e != LiveStatus.StartPublishError)
                {
                    LiveStatus = e;
                }

            });
            switch (e)
            {
                case LiveStatus.Inited:
                case LiveStatus.Connecting:
                case LiveStatus.PauseConnecting:
                case LiveStatus.Started:
                case LiveStatus.RequestTimeout:
                    // Transitional or timed-out statuses show the overlay only when no busy
                    // operation is running; statuses not listed here leave ShowStatus as it is.
                    if (!IsBusy)
                    {
                        this._platformManager.MainDispatcher.Invoke(() =>
                        {
                            ShowStatus = true;
                        });
                    }           

                    break;
                // Once connected or publishing, the overlay is hidden regardless of IsBusy.
                case LiveStatus.Connected:
                case LiveStatus.StartPublish:
                    this._platformManager.MainDispatcher.Invoke(() =>
                    {
                        ShowStatus = false;
                    });
                    break;
            }
        }
    }
}
