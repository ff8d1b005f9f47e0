/*
 * Provides a base view model for a string option that shows a live video preview and lets the user
 * switch its video source. The constructor subscribes to an IVideoPreviewer. The previewer's
 * source list, current source and status are copied into bindable properties on the main
 * dispatcher, and preview frames are re-raised to this object's own listeners. Commands and the
 * enable/disable calls run previewer work on a background task while IsBusy is true, and they log
 * failures instead of rethrowing them. DoDispose detaches every handler the constructor attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Dependencies.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Helpers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.ViewModels.ContentViewModels;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.IUS.Common.Shared.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Device.Status;
using Alsaren.vCloud.Common.Client.Shared.Managers.OperationConfig;
using Alsaren.vCloud.Common.Client.Shared.Managers.Workflowss;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Application.Services;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.IUS.Common.Log;


namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public abstract class BaseLivePreviewOptionViewModel : StringOptionViewModel, IVideoCaptureViewModel, ILiveViewModel
    {
        #region events
        /// <summary>
        /// Raised only from OnPreviewImageReceived, with this view model as the sender instead of
        /// the previewer.
        /// </summary>
        public event EventHandler<VideoFrameData> PreviewImageReceived;

        public event EventHandler<LiveStatus> VideoStatusChanged;

        public event EventHandler VideoCaptureChanged;
        #endregion
        #region lazy properties

        private IList<LiveDataSourceInfo> _dataSourceInfos = new List<LiveDataSourceInfo>(); 
        public IList<LiveDataSourceInfo> DataSourceInfos
        {
            get
            {
                return _dataSourceInfos;
            }
            set
            {
                // For a List<T>, Equals is reference equality, so assigning a new list with the
                // same items still raises the change notification.
                if (!Equals(_dataSourceInfos, value))
                {
                    _dataSourceInfos = value;
                    OnPropertyChanged(() => DataSourceInfos);
                }
            }
        }

        private LiveDataSourceInfo _selectedDataSource;

        public LiveDataSourceInfo SelectedDataSource
        {
            get
            {
                return _selectedDataSource;
            }
            set
            {
                // This is a reference comparison, so a different instance carrying the same data
                // still counts as a change.
                if (!ReferenceEquals(_selectedDataSource, value))
                {
                    _selectedDataSource = value;
                    OnPropertyChanged(() => SelectedDataSource);
                }
            }
        }

        private bool _showStatus;
        public bool ShowStatus
        {
            get => _showStatus;
            set
            {
                if (!Equals(_showStatus, value))
                {
                    _showStatus = value;
                    OnPropertyChanged(() => ShowStatus);
                }
            }
        }
        /// <summary>
        /// OnVideoStatusChanged never writes DownloadSpeed here, so this keeps the last connection
        /// or buffering state.
        /// </summary>
        private LiveStatus _liveStatus;
        public LiveStatus LiveStatus
        {
            get => _liveStatus;
            set
            {
                if (!Equals(_liveStatus, value))
                {
                    _liveStatus = value;
                    OnPropertyChanged(() => LiveStatus);
                }
            }
        }
        #region IsBusy

        private bool _isBusy;

        /// <summary>
        /// True while a ChangeDevice or IsActive call is running in the background.
        /// OnVideoStatusChanged reads it to keep the status overlay hidden during those calls.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if (!Equals(_isBusy, value))
                {
                    _isBusy = value;
                    OnPropertyChanged(() => IsBusy);
                }
            }
        }
        #endregion
        #endregion

        #region commands

        public ButtonCommand ChangeCommand { get; }
        public ButtonCommand SelectDataSourceCommand { get; }

        #endregion commands


        protected readonly IVideoPreviewer _videoPreviewer;
        /// <summary>
        /// Cached once by the constructor and used by OnVideoStatusChanged. The other handlers look
        /// the manager up again on each call.
        /// </summary>
        private IPlatformManager _platformManager;


        /// <summary>
        /// The previewer is dereferenced at once, so it must not be null. Every subscription added
        /// here is removed in DoDispose.
        /// </summary>
        protected BaseLivePreviewOptionViewModel(StringParameter parameter, IVideoPreviewer videoPreviewer) : base(parameter)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            ChangeCommand = new ButtonCommand(OnChangeDevice, "Change", null);
            SelectDataSourceCommand = new ButtonCommand(OnExecuteSelectDataSource, "SelectDataSource", null);

            _videoPreviewer = videoPreviewer;
            _videoPreviewer.DataSourceChanged += OnDataSourceChanged;
            _videoPreviewer.CurrentDataSourceInfoChanged += OnCurrentDataSourceInfoChanged;
            _videoPreviewer.PreviewImageReceived += OnPreviewImageReceived;
            _videoPreviewer.VideoStatusChanged += OnVideoStatusChanged;
        }

        /// <summary>
        /// The platform manager converts the command parameter into a data source. If the
        /// conversion yields null, nothing happens and IsBusy is left untouched.
        /// </summary>
        private async void OnExecuteSelectDataSource(object obj)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var dataSourceInfo = platformManager.ConvertLiveDataSourceParameter(obj);
            if (dataSourceInfo != null)
            {
                try
                {
                    IsBusy = true;
                    // ChangeDevice runs on a thread-pool thread. IsBusy is cleared in finally
                    // whether the call succeeds or throws, and a failure is logged under the
                    // OnChangeDevice name.
                    await Task.Run(() => _videoPreviewer.ChangeDevice(dataSourceInfo));
                }
                catch (Exception e)
                {
                    Logger.WriteLineInfo($"{GetType()} OnChangeDevice ex:{e}");
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        /// <summary>
        /// The main-dispatcher lookup matches on Id in the current DataSourceInfos, so an Id that
        /// is not in the list sets SelectedDataSource to null. SaveValue runs afterwards on the
        /// raising thread, once that synchronous Invoke has returned.
        /// </summary>
        private void OnCurrentDataSourceInfoChanged(object sender, LiveDataSourceInfo e)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            platformManager.MainDispatcher.Invoke(() =>
            {
                SelectedDataSource = DataSourceInfos.FirstOrDefault(x => x.Id == e.Id);
            });

            if (AutoSave)
            {
                SaveValue();
            }
        }

        /// <summary>
        /// The whole list reference is swapped on the main dispatcher, so bound views see a single
        /// property change.
        /// </summary>
        private void OnDataSourceChanged(object sender, IList<LiveDataSourceInfo> e)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            platformManager.MainDispatcher.Invoke(() =>
            {
                DataSourceInfos = e;
            });
        }


        /// <summary>
        /// Calls the parameterless ChangeDevice, which leaves the choice of device to the
        /// previewer. The audit log lines bracket the background work so its start and end can be
        /// traced.
        /// </summary>
        private async void OnChangeDevice(object obj)
        {

            try
            {
                Logger.WriteLineInfo("ChangeDevice audit - begin change");
                IsBusy = true;
                await Task.Run(() =>
                {
                    Logger.WriteLineInfo("ChangeDevice audit - run change");
                    _videoPreviewer.ChangeDevice();
                    Logger.WriteLineInfo("ChangeDevice audit - end change");
                });

            }
            catch (Exception e)
            {
                Logger.WriteLineInfo($"{GetType()} OnChangeDevice ex:{e}");
            }
            finally
            {
                IsBusy = false;
            }

        }


        /// <summary>
        /// No dispatcher is used here, so subscribers get frames on whatever thread the previewer
        /// raises them.
        /// </summary>
        protected void OnPreviewImageReceived(object sender, VideoFrameData e)
        {
            PreviewImageReceived?.Invoke(this, e);
        }



        /// <summary>
        /// Deactivates the previewer off the calling thread, with IsBusy raised for the duration.
        /// Exceptions are logged as errors and are not rethrown.
        /// </summary>
        public async void DisablePreview()
        {
            try
            {
                IsBusy = true;
                await Task.Run(() =>
                {
                    _videoPreviewer.IsActive = false;
                });
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"{GetType()} DisablePreview ex: {e}");
            }
            finally
            {
                IsBusy = false;
            }
        }


        /// <summary>
        /// The previewer is activated only when ChangeCommand is enabled. Otherwise IsBusy just
        /// flips true and back to false with no previewer call.
        /// </summary>
        public virtual async void EnablePreview()
        {
            try
            {
                IsBusy = true;
                if (ChangeCommand.IsEnabled)
                {
                    await Task.Run(() => { _videoPreviewer.IsActive = true; });
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"{GetType()} EnablePreview ex: {e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Unsubscribes the same four handlers so the previewer no longer keeps this view model
        /// reachable, then lets the base class finish disposal.
        /// </summary>
        protected override void DoDispose()
        {
            _videoPreviewer.DataSourceChanged -= OnDataSourceChanged;
            _videoPreviewer.CurrentDataSourceInfoChanged -= OnCurrentDataSourceInfoChanged;
            _videoPreviewer.PreviewImageReceived -= OnPreviewImageReceived;
            _videoPreviewer.VideoStatusChanged -= OnVideoStatusChanged;
            base.DoDispose();
        }

        /// <summary>
        /// A DownloadSpeed status, for example, is logged, leaves LiveStatus unchanged and matches
        /// no case below, so ShowStatus also stays as it was.
        /// </summary>
        protected virtual void OnVideoStatusChanged(object sender, LiveStatus e)
        {
            Logger.WriteLineDebug($"Debug log - LiveStatus: {e}");
            _platformManager.MainDispatcher.Invoke(() =>
            {
                if (e != LiveStatus.DownloadSpeed)
                {
                    LiveStatus = e;
                }
            });
            switch (e)
            {
                case LiveStatus.Connecting:
                case LiveStatus.ConnectionFail:
                case LiveStatus.NoMediaDataReceived:
                case LiveStatus.StartBuffering:
                case LiveStatus.Buffering:
                    // IsBusy is read here off the dispatcher. A Connecting or Buffering status
                    // that arrives during a device change therefore does not show the overlay.
                    if (!IsBusy)
                    {
                        _platformManager.MainDispatcher.Invoke(() => ShowStatus = true);
                    }
                    break;
                // Connected and StopBuffering hide the overlay whatever IsBusy is. Statuses that
                // match no case leave ShowStatus unchanged.
                case LiveStatus.Connected:
                case LiveStatus.StopBuffering:
                    _platformManager.MainDispatcher.Invoke(() => ShowStatus = false);
                    break;
            }
        }
    }
}
