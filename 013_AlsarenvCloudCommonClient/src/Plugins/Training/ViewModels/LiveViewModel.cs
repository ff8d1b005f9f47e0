/*
 * Wraps a LiveBase model as a bindable view model by turning its events into change notifications
 * for IsLive, LiveStatus, IsBusy and IsTerminalRefreshVisible. Setting IsLive hands the change to
 * a background task, which raises IsBusy on the main dispatcher, writes the model, then clears
 * IsBusy and re-raises IsLive. Video status events drive LiveStatus and the busy flag. Refresh
 * events and RefreshCommand either call ReStartLive with a Terminal device change or show the
 * terminal refresh option. Every model subscription made in the constructor is removed in
 * DoDispose.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class LiveViewModel : ViewModel, ILiveViewModel
    {
        /// <summary>
        /// Raised from OnLiveStateChanged on the thread that delivered the model event, not
        /// marshalled to the dispatcher.
        /// </summary>
        public event EventHandler LiveStopped;
        /// <summary>
        /// Relays each model preview frame with this view model as sender.
        /// </summary>
        public event EventHandler<VideoFrameData> PreviewImageReceived;

        private readonly LiveBase _live;
        private readonly IPlatformManager _platformManager;
        private readonly ITrainingManager _trainingManager;
        private readonly IAccountManager _accountManager;
        /// <summary>
        /// Filled by OnVideoStatusChanged with every status except Send.
        /// </summary>
        private LiveStatus _liveStatus;

        private bool _isBusy;
        private string _disableDescription;
        private bool _isTerminalRefreshVisible;

        /// <summary>
        /// Has no backing field, so the getter reads the model's flag directly.
        /// </summary>
        public bool IsLive
        {
            get { return _live.IsLive; }
            set
            {
                // SetLive is async void, so the setter returns before the model changes; the
                // getter keeps the old value until the background task finishes and raises IsLive.
                if(_live.IsLive != value)
                {
                    SetLive(value);
                }
            }
        }

        public LiveBase LiveModel
        {
            get { return _live; }
        }

        public LiveStatus LiveStatus
        {
            get { return _liveStatus; }
            set
            {
                if(_liveStatus != value)
                {
                    _liveStatus = value;
                    this.OnPropertyChanged(() => LiveStatus);
                }

            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if(_isBusy != value)
                {
                    _isBusy = value;
                    this.OnPropertyChanged(() => IsBusy);
                }
            }
        }

        public string DisableDescription
        {
            get { return _disableDescription; }
            set
            {
                if(_disableDescription != value)
                {
                    _disableDescription = value;
                    this.OnPropertyChanged(() => DisableDescription);
                }
            }
        }
        /// <summary>
        /// Its handler OnRetry hides the refresh option and asks the training manager to restart
        /// the terminal.
        /// </summary>
        public ButtonCommand RefreshCommand { get; }
         

        public bool IsTerminalRefreshVisible
        {
            get { return _isTerminalRefreshVisible; }
            set
            {
                if(_isTerminalRefreshVisible != value)
                {
                    _isTerminalRefreshVisible = value;
                    OnPropertyChanged(() => IsTerminalRefreshVisible);
                }
            }
        }

        public LiveViewModel(LiveBase live)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>(); 
            RefreshCommand = new ButtonCommand(OnRetry, "", null);

            _live = live;

            IsEnabled = _live.IsEnabled;
            // The setter compares against the model's own flag, so this assignment is always equal
            // and never starts SetLive.
            IsLive = _live.IsLive;


            // Any handler added here must also be removed in DoDispose, or the model keeps this
            // instance alive.
            _live.EnabledStateChanged += OnLiveEnabledStateChanged;
            _live.AfterLiveStopped += OnLiveStateChanged;
            _live.VideoStatusChanged += OnVideoStatusChanged;
            _live.PreviewImageReceived += OnPreviewImageReceived;
             _live.RefreshCaseHappened += OnRefreshCaseHappened;
        }

        /// <summary>
        /// ImageTimeoutDuringLiving restarts the terminal and returns with visibility unchanged.
        /// TerminalIsOffline shows a hint and the refresh option. Success and StartLiving hide the
        /// option, and any other status shows it. These property writes run on the raising thread,
        /// without the dispatcher.
        /// </summary>
        private void OnRefreshCaseHappened(object sender, RefreshStatus e)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            if (e == RefreshStatus.ImageTimeoutDuringLiving)
            {
                trainingManager.ReStartLive(new global::System.Collections.Generic.List<DeviceChangedType>() { DeviceChangedType.Terminal });
                return;
            }
            else if (e == RefreshStatus.TerminalIsOffline)
            {
                uiManager.ShowHintMessage("TerminalOffLine");
            }
            if (e == RefreshStatus.Success || e == RefreshStatus.StartLiving)
            { 
                IsTerminalRefreshVisible = false;
            }
            else
            { 
                IsTerminalRefreshVisible = true;
            }
        }

        private void OnPreviewImageReceived(object sender, VideoFrameData e)
        {
            // A newly arriving frame hides the refresh option, so the button does not outlive a
            // working feed.
            if (IsTerminalRefreshVisible)
            {
                IsTerminalRefreshVisible = false;
            }
            PreviewImageReceived?.Invoke(this, e);
        }

        /// <summary>
        /// Task.Run moves the model's IsLive setter off the UI thread. Dispatcher Invoke blocks
        /// until IsBusy is set, so the busy state shows before the model call starts.
        /// </summary>
        private  async void SetLive(bool live)
        {
            await Task.Run(() =>
                {
                    try
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            IsBusy = true;
                        });
                        _live.IsLive = live; 
                    }
                    catch(Exception e)
                    {
                        Logger.WriteLineError($"Set Live {live} error :{e} ");
                    }
                    finally
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            IsBusy = false;
                            OnPropertyChanged(() => IsLive);
                        });
                    }
                });
        }

        /// <summary>
        /// Handles AfterLiveStopped. The IsLive notification goes through the dispatcher; the live
        /// check then reads the model directly.
        /// </summary>
        private void OnLiveStateChanged(object sender, EventArgs e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                OnPropertyChanged(() => IsLive);
            });

            if(!_live.IsLive)
            {
                // LiveStopped fires before IsBusy is cleared, so handlers may still see IsBusy as
                // true.
                LiveStopped?.Invoke(this, EventArgs.Empty);
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    IsBusy = false;
                });
            }
        }

        private void OnLiveEnabledStateChanged(object sender, EventArgs e)
        {
            // Runs on whatever thread the model raises EnabledStateChanged on.
            IsEnabled = _live.IsEnabled;
        }

     
        private void OnRetry(object obj)
        {
            IsTerminalRefreshVisible = false;
            AppManager.Instance.GetManager<ITrainingManager>().ReStartLive(new global::System.Collections.Generic.List<DeviceChangedType>() { DeviceChangedType.Terminal });
        }

        protected override void DoDispose()
        {
            // The base cleanup runs first, and the model handlers are detached afterwards.
            base.DoDispose();
            _live.AfterLiveStopped -= OnLiveStateChanged;
            _live.EnabledStateChanged -= OnLiveEnabledStateChanged;
            _live.VideoStatusChanged -= OnVideoStatusChanged;
            _live.PreviewImageReceived -= OnPreviewImageReceived;
            _live.RefreshCaseHappened -= OnRefreshCaseHappened;
        }

        private void OnVideoStatusChanged(object sender, LiveStatusData e)
        {
            // Status events arriving while the model is not live change neither LiveStatus nor
            // IsBusy.
            if(!IsLive)
            {
                return;
            }

            _platformManager.MainDispatcher.Invoke(() => 
            {
                // Send 之前不能设置为 Send.
                if (e.Status != LiveStatus.Send)
                {
                    LiveStatus = e.Status;
                }
            
            });

            switch(e.Status)
            {
                // Connection-in-progress states mark the view busy. IsLive is checked again inside
                // the dispatcher call in case live was stopped in between.
                case LiveStatus.Start:
                case LiveStatus.Connecting:
                case LiveStatus.Retry:
                case LiveStatus.Retrying:
                case LiveStatus.Reconnected:
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        if(IsLive)
                        {
                            IsBusy = true;
                        }
                    });

                    break;
                // Connected is the only status here that clears IsBusy unconditionally.
                case LiveStatus.Connected:
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        IsBusy = false;
                    });
                    break;
                // Waiting clears IsBusy when there is no current course or when the signed-in
                // account is the course teacher. Otherwise the view shows busy while live. For
                // example, a TeacherId equal to the current account Id clears IsBusy.
                case LiveStatus.Waiting:
                    {
                       if(_trainingManager.TeacherLive.CurrentCourse == null)
                       {
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                IsBusy = false;
                            });

                            return;
                        }
                       

                        if(_trainingManager.TeacherLive.CurrentCourse.TeacherId == _accountManager.CurrentAccountDetail?.Id)
                        { 
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                IsBusy = false; 
                            });
                            return;
                        }
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            if (IsLive)
                            {
                                IsBusy = true;
                            } 
                        }); 
                    }
                    break;
            }
        }
    }
}
