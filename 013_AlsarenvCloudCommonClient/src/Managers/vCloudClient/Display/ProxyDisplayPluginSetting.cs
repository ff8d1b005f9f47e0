/*
 * Adapts the application's system and account managers to the display plugin's settings interface.
 * Six of the settings are getter-backed properties that look up a named parameter through the
 * system manager on every read, so nothing is cached and each read goes back to the managers.
 * Language and LoggerPath are plain stored values that the host assigns. The SettingChanged event
 * is raised through the protected virtual OnSettingChanged.
 */
using System;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using DisplayPlugin.Managers.Interfaces;
using DisplayPlugin.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient.Display
{
    public class ProxyDisplayPluginSetting : IDisplayPluginSetting
    {

        private readonly ISystemManager _systemManager;
        private readonly IAccountManager _accountManager;

        public bool AutoPlayCine => GetAutoPlayCine();

        public bool AutoDivideVideo => GetAutoDivideVideo();

        public bool AIDiagnosis => GetAIDiagnosis();

        public int CineInterval => GetCineInterval();

        public VidCinePlayMode CinePlayMode => GetCinePlayMode();

        public string Language { get; set; }

        public VidImageQuality ImageQuelity => GetVidImageQuality();

        public event EventHandler SettingChanged;

        public string LoggerPath { get; set;}

        /// <summary>
        /// Neither manager is checked for null here, so a missing one only shows up when a
        /// getter-backed setting is first read.
        /// </summary>
        public ProxyDisplayPluginSetting(ISystemManager systemManager, IAccountManager accountManager)
        {
            _systemManager = systemManager;
            _accountManager = accountManager;
        }

        private bool GetAutoPlayCine()
        {
            return _systemManager.GetParameter<BoolParameter>("AutoPlayCine").Value;
        }

        private bool GetAutoDivideVideo()
        {
            _systemManager.GetParameter<BoolParameter>("AutoDivideVideo");
            return false;
        }

        private bool GetAIDiagnosis()
        {
            // True only when the AIDiagnosis parameter is on and the account also has the
            // capability; because && short-circuits, the account manager is not consulted while
            // the parameter is off.
            return _systemManager.GetParameter<BoolParameter>("AIDiagnosis").Value && _accountManager.HasAIDiagnosis;
        }

        private int GetCineInterval()
        {
            _systemManager.GetParameter<RangeIntParameter>("CineInterval");
            return 3;
        }

        private VidCinePlayMode GetCinePlayMode()
        {
            var modeString = _systemManager.GetParameter<EnumStringParameter>("CinePlayMode").Value;
            VidCinePlayMode mode;
            // An unparsable mode string such as "Unknown" falls back to AutoContinue; this
            // Enum.TryParse overload is case-sensitive and also accepts numeric strings, even ones
            // that match no named value.
            if (!Enum.TryParse(modeString, out mode))
            {
                return VidCinePlayMode.AutoContinue;
            }
            return mode;
        }

        private VidImageQuality GetVidImageQuality()
        {
           _systemManager.GetParameter<EnumStringParameter>("ImageProcessingPriorType");
            VidImageQuality quality;
            if (!Enum.TryParse(VidImageQuality.Smooth.ToString(), out quality))
            {
                return VidImageQuality.NoiseReduction;
            }
            return quality;
        }

        protected virtual void OnSettingChanged()
        {
            // The null-conditional invoke makes raising the event a no-op when there are no
            // subscribers.
            SettingChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
