/*
 * Builds push settings from configuration parameters and the platform device list, and drives an
 * ILivePusher created by PushHelper. PushLive creates a pusher with the current configuration and
 * URL when going live or enabling preview, and disposes it when leaving live or disabling preview.
 * Preview frames and status events are forwarded to the LiveBase handlers. SetPushConfiguration
 * must be called before either path, because Start and preview read the configuration directly.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Training
{
    using System;
    using Alsaren.IUS.Common.Log;
    using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
    using vCloud.Common.Client.Shared.Common.Interfaces;
    using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Models;
    using System.Linq;
    using Interfaces;
    using Push.Configuration;

    public abstract class SmartPushConfiguration
    {
        public PushSourceModule PushSourceModule { get; }

        private readonly IDeviceManager _deviceManager;
        private readonly EnumStringParameter _micParameter;
        private readonly BoolParameter _collectPCSpeakerParameter;
        private readonly BoolParameter _isAGCParameter;

        public PushMode PushMode { get; set; }

        public int AudioDeviceIndex
        {
            get
            {
                // The mic is looked up by the parameter's id on every read. For example, with
                // devices [A, B] and the parameter set to B's id, this returns 1; with no match it
                // returns -1.
                var mic = _deviceManager.MicDevices.FirstOrDefault(d => d.Id == _micParameter.Value);
                return mic != null ? _deviceManager.MicDevices.IndexOf(mic) : -1;
            }
        }

        public AudioMode AudioMode
        {
            get
            {
                // No matching mic gives None, and the chat module always uses Mic. Otherwise the
                // collect-speaker setting picks Screen when true and Mixer when false.
                if (AudioDeviceIndex==-1)
                {
                    return AudioMode.None;
                }
                if (PushSourceModule==PushSourceModule.Chat)
                {
                    return AudioMode.Mic;
                }
                return _collectPCSpeakerParameter.Value ? AudioMode.Screen : AudioMode.Mixer;
            }
        }

        public bool IsMute { get; set; }

        /// <summary>
        /// Read from the parameter each time, so settings changes show up in the next pusher
        /// created.
        /// </summary>
        public bool IsAGC => _isAGCParameter.Value;

        protected SmartPushConfiguration(PushSourceModule pushSourceModule, EnumStringParameter micParameter,
            BoolParameter collectPCSpeakerParameter,BoolParameter isAGCParameter, bool isMute)
        {
            // Push mode starts as Video. The device manager is captured from the platform manager
            // at construction.
            PushMode = PushMode.Video;
            _micParameter = micParameter;
            _collectPCSpeakerParameter = collectPCSpeakerParameter;
            _isAGCParameter = isAGCParameter;
            IsMute = isMute;
            PushSourceModule = pushSourceModule;
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _deviceManager = platformManager.DeviceManager;
        }

        public string OutPutMicInfo()
        {
            var mic = _deviceManager.MicDevices.FirstOrDefault(d => d.Id == _micParameter.Value);
            // When no mic matches, the id and name appear empty in the string.
            return "Audio device id:" + mic?.Id + ",Audio device name:" + mic?.Name;
        }
    }

    public class SmartScreenPushConfiguration : SmartPushConfiguration
    {
        public SmartScreenPushConfiguration(PushSourceModule pushSourceModule, EnumStringParameter micParameter, BoolParameter collectPCSpeakerParameter, 
            BoolParameter isAGCParameter, bool isMute) : base(pushSourceModule, micParameter, 
            collectPCSpeakerParameter, isAGCParameter, isMute)
        {

        }
    }

    public class SmartDevicePushConfiguration : SmartPushConfiguration
    {
        private readonly StringParameter _cameraParameter;

        /// <summary>
        /// Empty in Audio mode. Otherwise it is the camera parameter's value, or null when no
        /// camera parameter was given.
        /// </summary>
        public string VideoDeviceId => PushMode == PushMode.Audio
            ? string.Empty
            : _cameraParameter?.Value;

        public SmartDevicePushConfiguration(PushSourceModule pushSourceModule,
            EnumStringParameter micParameter, BoolParameter collectPCSpeakerParameter,
            BoolParameter isAGCParameter, StringParameter cameraParameter, bool isMute)
            : base(pushSourceModule, micParameter, collectPCSpeakerParameter, isAGCParameter, isMute)
        {
            _cameraParameter = cameraParameter;
        }
    }

    public class PushLive : LiveBase
    {

        protected ILivePusher _livePusher;
        protected SmartPushConfiguration _pushConfiguration;

        /// <summary>
        /// Raised on every EnablePreview change, after any previewing pusher has been torn down.
        /// </summary>
        public event EventHandler BeforeEnablePreview;

        public PushLive()
        {
            // When true, the pusher's status events are forwarded through OnVideoStatusChanged.
            ShowVideoState = true;
        }

        public virtual void ReStart()
        {
            // Disposes the current pusher and builds a new one from the current configuration and
            // URL.
            Stop();
            Start();
        }

        private void Stop()
        {
            try
            {
                if (_livePusher != null)
                {
                    // Removing handlers follows the same PushMode and ShowVideoState checks that
                    // Start used to add them, read at stop time.
                    if (_pushConfiguration.PushMode == PushMode.Video)
                    {
                        _livePusher.PreviewImageReceived -= OnPreviewImageReceived;
                    }
                    if (ShowVideoState)
                    {
                        _livePusher.StatusChanged -= OnStatusChanged;
                    }
                    _livePusher.Dispose();
                    _livePusher = null;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Stop push live error {ex}");
            }
        }
        private void Start()
        {
            // An existing pusher, such as one created for preview, is replaced instead of reused.
            if (_livePusher != null)
            {
                _livePusher.PreviewImageReceived -= OnPreviewImageReceived;
                _livePusher.Dispose();
            }
            _livePusher = PlatformManager.PushHelper.CreatePusher(_pushConfiguration, LiveUrl);
            if (ShowVideoState)
            {
                _livePusher.StatusChanged += OnStatusChanged;
            }
            try
            {
                // A failure to enable preview is logged, and pushing still starts below.
                if (_pushConfiguration.PushMode == PushMode.Video)
                {
                    _livePusher.PreviewImageReceived += OnPreviewImageReceived;
                    _livePusher.EnablePreview = true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Start push live enable preview error {ex}");
            }
            _livePusher.Start();
        }

        private bool _enablePreview;
        public bool IsMute
        {
            // Reports muted when no configuration is set.
            get => _pushConfiguration == null || _pushConfiguration.IsMute;
            set
            {
                // Ignored until a configuration exists. A change updates the configuration, which
                // later pushers are built from, and the running pusher.
                if (_pushConfiguration != null && value != _pushConfiguration.IsMute)
                {
                    _pushConfiguration.IsMute = value;
                    if (_livePusher != null)
                    {
                        _livePusher.IsMute = value;
                    }
                }
            }
        }

        public int AudioPriority { get; set; }

        public bool EnablePreview
        {
            get { return _enablePreview; }
            set
            {
                if (_enablePreview != value)
                {
                    // Order: tear down the old pusher and raise BeforeEnablePreview, store the
                    // value, then build or reuse a pusher if preview is now on.
                    OnEnablePrevieChanging();
                    _enablePreview = value;
                    OnEnablePreviewChanged();
                }
            }
        }

        public bool ShowVideoState { get; set; }

        private void OnEnablePrevieChanging()
        {
            // Still reads the old value here, so this branch runs when preview is being turned off
            // and disposes the whole pusher.
            if (EnablePreview)
            {
                if (_livePusher != null)
                {
                    _livePusher.PreviewImageReceived -= OnPreviewImageReceived;
                    _livePusher.Dispose();
                    _livePusher = null;
                }
            }
            BeforeEnablePreview?.Invoke(this, EventArgs.Empty);
        }

        private void OnEnablePreviewChanged()
        {
            try
            {
                if (EnablePreview)
                {
                    // An existing pusher, for example one that is already live, is reused.
                    // Removing the handler before adding it keeps it subscribed only once.
                    if (_livePusher == null)
                    {
                        _livePusher = PlatformManager.PushHelper.CreatePusher(_pushConfiguration, LiveUrl);
                    }
                    _livePusher.PreviewImageReceived -= OnPreviewImageReceived;
                    _livePusher.PreviewImageReceived += OnPreviewImageReceived;
                    _livePusher.EnablePreview = true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Enable Preview Changed error:{ex}");
            }
        }

        public virtual void SetPushConfiguration(SmartPushConfiguration pushConfiguration)
        {
            _pushConfiguration = pushConfiguration;
        }

        public virtual void AttachAudioDivice()
        {
            try
            {
                IsMute = false;
                _livePusher.IsMute = false;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"After attachAudioDivice live {LiveUrl} error {ex}");
            }
        }

        protected override void OnIsLiveChanged()
        {
            try
            {
                // Starts pushing when becoming live, before the base reacts to the new state.
                if (IsLive)
                {
                    Logger.WriteLineInfo("Start live " + LiveUrl);
                    Start();
                }
                base.OnIsLiveChanged();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Start live {LiveUrl} error:{ex}");
            }
        }

        protected override void OnIsLiveChanging()
        {
            try
            {
                // Stops only when leaving the live state, before the base updates it.
                if (IsLive)
                {
                    Stop();
                }
                base.OnIsLiveChanging();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Stop live {LiveUrl} error:{ex}");
            }
        }

        protected void OnStatusChanged(object sender, LiveStatusData e)
        {
            OnVideoStatusChanged(sender, e);
        }

        public void AddImageData(object imageData, int width, int height, int bytesPerRow)
        {
            // Frames are dropped when no pusher exists.
            _livePusher?.AddImageData(imageData, width, height, bytesPerRow);
        }

        public ILivePusher GetPusher()
        {
            // Null before a start or preview, and again after a stop.
            return _livePusher;
        }
    }
}
