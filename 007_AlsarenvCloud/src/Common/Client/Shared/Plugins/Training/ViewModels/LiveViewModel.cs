/*
 * Wraps a LiveBase model for binding: IsLive reads directly from the model, and setting it starts
 * or stops the live on a worker task while IsBusy is shown through the main dispatcher. Model
 * events are turned into view state: the enabled flag is copied, a live-stopped notification
 * refreshes IsLive and raises LiveStopped, and video status reports update LiveStatus and decide
 * IsBusy. Preview frames pass straight through. Disposal detaches the four handlers attached in
 * the constructor.
 */
using System;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public class LiveViewModel : ViewModel, ILiveViewModel
    {
        #region ILiveViewModel

        public event EventHandler LiveStopped;
        public event EventHandler<VideoFrameData> PreviewImageReceived;

        #endregion ILiveViewModel

        #region Private Variables

        private readonly LiveBase _live;
        private readonly IPlatformManager _platformManager;
        private readonly ITrainingManager _trainingManager;
        private readonly IAccountManager _accountManager;

        private LiveStatus _liveStatus;
        private bool _isBusy;
        private string _disableDescription;

        #endregion Private Variables

        #region Constructor

        public LiveViewModel(LiveBase live)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _live = live;
            // The initial values are copied here, and later enabled changes arrive through
            // EnabledStateChanged.
            IsEnabled = _live.IsEnabled;
            IsLive = _live.IsLive;
            _live.EnabledStateChanged += OnLiveEnabledStateChanged;
            _live.AfterLiveStopped += OnLiveStateChanged;
            _live.VideoStatusChanged += OnVideoStatusChanged;
            _live.PreviewImageReceived += OnPreviewImageReceived;
        }

        #endregion Constructor

        #region Private Method

        private void OnPreviewImageReceived(object sender, VideoFrameData e)
        {
            PreviewImageReceived?.Invoke(this, e);
        }

        /// <summary>
        /// The model assignment runs off the UI thread, and any exception is caught inside the
        /// task, so nothing escapes this async void method. The finally block clears IsBusy and
        /// re-raises IsLive even after a failure, so the binding rereads the model's actual state.
        /// </summary>
        private async void SetLive(bool live)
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
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Set Live {live} error :{ex} ");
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

        private void OnLiveStateChanged(object sender, EventArgs e)
        {
            // The notification may arrive off the UI thread, so the property change is raised
            // through the dispatcher, while LiveStopped is raised on the calling thread.
            _platformManager.MainDispatcher.Invoke(() => OnPropertyChanged(() => IsLive));
            if (!_live.IsLive)
            {
                LiveStopped?.Invoke(this, EventArgs.Empty);
                _platformManager.MainDispatcher.Invoke(() => { IsBusy = false; });
            }
        }

        private void OnLiveEnabledStateChanged(object sender, EventArgs e)
        {
            IsEnabled = _live.IsEnabled;
        }
        #endregion

        #region LiveViewBase
        public bool IsLive
        {
            get => _live.IsLive;
            set
            {
                // Nothing is stored here; the new value reaches the model through SetLive, and the
                // IsLive change notification follows only when SetLive finishes.
                if (_live.IsLive != value)
                {
                    SetLive(value);
                }
            }
        }

        public LiveBase LiveModel => _live;

        public LiveStatus LiveStatus
        {
            get => _liveStatus;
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
            get => _isBusy;
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnPropertyChanged(() => IsBusy);
                }
            }
        }

        public string DisableDescription
        {
            get => _disableDescription;
            set
            {
                if (_disableDescription != value)
                {
                    _disableDescription = value;
                    OnPropertyChanged(() => DisableDescription);
                }
            }
        }

        public void Retry()
        {
        }

        /// <summary>
        /// The base disposal runs first, and then the four model handlers are detached so the model
        /// no longer holds this view model.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            _live.AfterLiveStopped -= OnLiveStateChanged;
            _live.EnabledStateChanged -= OnLiveEnabledStateChanged;
            _live.VideoStatusChanged -= OnVideoStatusChanged;
            _live.PreviewImageReceived -= OnPreviewImageReceived;
        }

        private void OnVideoStatusChanged(object sender, LiveStatusData e)
        {
            // Status reports that arrive while the live is off are ignored completely, including
            // any IsBusy change.
            if (!IsLive)
                return;
            _platformManager.MainDispatcher.Invoke(() =>
            {
                // DownloadSpeed leaves LiveStatus unchanged and still reaches the switch, where no
                // case matches it.
                if (e.Status != LiveStatus.DownloadSpeed)
                {
                    LiveStatus = e.Status;
                }
            });
            switch (e.Status)
            {
                case LiveStatus.Connecting:
                case LiveStatus.ConnectionFail:
                case LiveStatus.NoMediaDataReceived:
                case LiveStatus.StartBuffering:
                case LiveStatus.Buffering:
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            // IsLive is checked again on the UI thread because the live may have
                            // stopped before the dispatcher runs this.
                            if (IsLive)
                            {
                                IsBusy = true;
                            }
                        });
                        break;
                    }
                case LiveStatus.StopBuffering:
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            IsBusy = false;
                        });
                        break;
                    }
                case LiveStatus.Connected:
                    // With no current course, Connected clears IsBusy. With a course, IsBusy is
                    // cleared only when the signed-in account is the course's teacher. For
                    // example, a course TeacherId of 5 and an account Id of 7 keeps the view busy
                    // while the live is on.
                    if (_trainingManager.TeacherLive.CurrentCourse == null)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            IsBusy = false;
                        });
                    }
                    else
                    {
                        if (_trainingManager.TeacherLive.CurrentCourse.TeacherId == _accountManager.CurrentAccountDetail ?.Id)
                        {
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                IsBusy = false;
                            });
                        }
                        else
                        {
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                if (IsLive)
                                {
                                    IsBusy = true;
                                }
                            });
                        }
                    }
                    break;
            }
        }
        #endregion LiveViewBase
    }
}
