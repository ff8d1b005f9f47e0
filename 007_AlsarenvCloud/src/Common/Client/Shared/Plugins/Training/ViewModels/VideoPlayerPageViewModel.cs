/*
 * Page for playing a video that, while open, records a browse of the video through the training
 * manager on a background loop every 20 seconds. _waitEvent controls the loop: setting it ends the
 * loop, and resetting it before calling StartToCreateBrowseRecord starts a new one. Pause, account
 * re-login start and disposal set it; resume and re-login completion reset it and restart
 * recording. The relogin events are subscribed in the constructor and unsubscribed in DoDispose,
 * which closing the page triggers.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using System.Threading;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.IUS.Common.Log;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    internal class VideoPlayerPageViewModel : BasePageViewModel, IVideoPlayerPageViewModel, ITrainingPageViewModel
    {
        private readonly IvCloudClientManager _vCloudClientManager;
        /// <summary>
        /// While unsignalled, the loop keeps recording; once set, WaitOne returns true at once and
        /// the loop exits.
        /// </summary>
        readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);
        private string _id;
        private string _url;
        public string Url
        {
            get => _url;
            set
            {
                // Unlike Title, this notifies even when the value hasn't changed.
                _url = value;
                OnPropertyChanged(() => Url);
            }
        }

        private string _description;

        private string _title;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged(() => Title);
                }
            }
        }

        private byte[] _posterBytes;
        public byte[] PosterBytes
        {
            get => _posterBytes;
            set
            {
                _posterBytes = value;
                OnPropertyChanged(() => PosterBytes);
            }
        }

        public VideoPlayerPageViewModel(string id)
        {
            _id = id;
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _vCloudClientManager.AccountRelogining += OnAccountRelogining;
            _vCloudClientManager.AccountRelogin += OnAccountRelogin;
            StartToCreateBrowseRecord();
        }

        /// <summary>
        /// Each call starts a new task that records immediately and then every 20 seconds until the
        /// event is set. Example: a page open for 65 seconds records at 0, 20, 40 and 60 seconds.
        /// </summary>
        public void StartToCreateBrowseRecord()
        {
            var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            Task.Run(() =>
            {
                do
                {
                    try
                    {
                        trainingManager.CreateBrowseTrainingRecord(_id, TrainingType.Video);
                    }
                    catch (Exception ex)
                    {
                        // A failed record is logged, and the loop waits for the next interval.
                        Logger.WriteLineError($"Create browse record error:{ex}");
                    }
                }
                while (!_waitEvent.WaitOne(20*1000));
            });

        }

        private void OnAccountRelogining(object sender, EventArgs e)
        {
            _waitEvent.Set();
        }

        private void OnAccountRelogin(object sender, EventArgs e)
        {
            _waitEvent.Reset();
            StartToCreateBrowseRecord();
        }

        private bool _isPaused;

        /// <summary>The video is paused (the app went to the background); the page's player follows it.</summary>
        public bool IsPaused
        {
            get => _isPaused;
            private set
            {
                if (_isPaused != value)
                {
                    _isPaused = value;
                    OnPropertyChanged(() => IsPaused);
                }
            }
        }

        /// <summary>Pauses the video and its browse records (the app calls it when going to sleep).</summary>
        public void PauseVideo()
        {
            IsPaused = true;
            _waitEvent.Set();
        }

        /// <summary>Resumes the video and its browse records (the app calls it when coming back).</summary>
        public void ResumeVideo()
        {
            // Resume acts only after a pause, so repeated calls don't start extra loops.
            if (IsPaused)
            {
                IsPaused = false;
                _waitEvent.Reset();
                StartToCreateBrowseRecord();
            }
        }

        protected override void OnClosedRequest()
        {
            // Disposing first unsubscribes from the relogin events and stops the record loop, then
            // the base close runs.
            Dispose();
            base.OnClosedRequest();
        }

        protected override void DoDispose()
        {
            _vCloudClientManager.AccountRelogining -= OnAccountRelogining;
            _vCloudClientManager.AccountRelogin -= OnAccountRelogin;
            _waitEvent.Set();
        }
    }
}
