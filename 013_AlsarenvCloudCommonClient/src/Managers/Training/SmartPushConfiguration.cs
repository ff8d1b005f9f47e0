/*
 * Holds push settings for a source module and works out the audio setup from configuration
 * parameters. The microphone is located by matching the mic parameter against the platform's
 * devices. The audio mode depends on whether that mic is found, whether the source is the screen
 * and whether PC speaker capture is enabled. The parameters are read on every access, so changes
 * to them show up without building a new configuration.
 */
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using System.Linq;
using PushMode = Alsaren.vCloud.Common.Client.Common.Interfaces.PushMode;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public abstract class SmartPushConfiguration
    {
        private readonly IDeviceManager _deviceManager = null;
        private readonly EnumStringParameter _micParameter;
        private readonly BoolParameter _collectPCSpeakerParameter;
        private readonly BoolParameter _isAGCParameter;
        public PushSourceModule PushSourceModule { get; }
        public PushMode PushMode { get; set; }

        /// <summary>
        /// Finds the device whose id equals the mic parameter value and returns its position in
        /// MicDevices, or -1 when none matches.
        /// </summary>
        public int AudioDeviceIndex
        {
            get
            {
                var device = _deviceManager.MicDevices.FirstOrDefault(d => d.Id == _micParameter.Value);
                return device != null ? _deviceManager.MicDevices.IndexOf(device) : -1;
            }
        }

        public AudioMode AudioMode => GetAudioMode();

        public bool IsMute { get; set; }
        public bool IsAGC => _isAGCParameter.Value;

        protected SmartPushConfiguration(PushSourceModule pushSourceModule, EnumStringParameter micParameter, BoolParameter collectPCSpeakerParameter, BoolParameter isAGCParameter, bool isMute)
        {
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
           var device = _deviceManager.MicDevices.FirstOrDefault(d => d.Id == _micParameter.Value);
            return "Audio device id:" + device?.Id + ",Audio device name:" + device?.Name;
        }

        /// <summary>
        /// A missing mic is checked first. For example, a found mic with a Screen source gives
        /// OnlyMicrophone even when speaker capture is on, while a non-screen source with speaker
        /// capture on gives MicrophoneAndPCSpeaker.
        /// </summary>
        protected virtual AudioMode GetAudioMode()
        {
            if (AudioDeviceIndex == -1)
            {
                return AudioMode.NoAudio;
            }

            if (PushSourceModule == PushSourceModule.Screen)
            {
                return AudioMode.OnlyMicrophone;
            }

            if (_collectPCSpeakerParameter.Value == false)
            {
                return AudioMode.OnlyMicrophone;
            }

            return AudioMode.MicrophoneAndPCSpeaker;
        }
        
        public virtual void SetPCSpeakerParameter(bool isMix)
        {
        }
    }

    /// <summary>
    /// Adds nothing to the base class and passes every constructor argument through unchanged.
    /// </summary>
    public class SmartScreenPushConfiguration : SmartPushConfiguration
    {
        public SmartScreenPushConfiguration(PushSourceModule pushSourceModule, EnumStringParameter micParameter, BoolParameter collectPCSpeakerParameter, BoolParameter isAGCParameter, bool isMute) : base(pushSourceModule, micParameter, collectPCSpeakerParameter, isAGCParameter, isMute)
        {
        }
    }
}
