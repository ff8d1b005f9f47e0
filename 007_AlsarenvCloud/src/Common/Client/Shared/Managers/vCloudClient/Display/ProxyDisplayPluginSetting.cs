/*
 * Exposes display plugin settings by reading named parameters from the system manager each time a
 * property is read, so values always reflect the current parameters and nothing is cached.
 * Language and LoggerPath are plain stored properties. SettingChanged is raised through
 * OnSettingChanged.
 */
using System;
using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces;
using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient.Display
{
    public class ProxyDisplayPluginSetting : IDisplayPluginSetting
    {
        private readonly ISystemManager _systemManager;

        public bool AutoPlayCine => this.GetAutoPlayCine();

        public bool AutoDivideVideo => this.GetAutoDivideVideo();

        public string Language { get; set; }

        public int CineInterval => this.GetCineInterval();

        public VidCinePlayMode CinePlayMode => GetCinePlayMode();

        public VidImageQuality ImageQuelity => GetVidImageQuality();

        public string LoggerPath { get; set; }

        public event EventHandler SettingChanged;

        public ProxyDisplayPluginSetting(ISystemManager systemManager)
        {
            this._systemManager = systemManager;
        }

        /// <summary>
        /// Reads the "AutoPlayCine" parameter on every access to the property.
        /// </summary>
        private bool GetAutoPlayCine()
        {
            var command =
                  _systemManager.GetParameter<BoolParameter>("AutoPlayCine");
            return command.Value;
        }

        private bool GetAutoDivideVideo()
        {
            var command =
                  _systemManager.GetParameter<BoolParameter>("AutoDivideVideo");
            return command.Value;
        }

        private bool GetAIDiagnosis()
        {
            var command =
                   _systemManager.GetParameter<BoolParameter>("AIDiagnosis");
            return command.Value;
        }

        /// <summary>
        /// Returns the parameter's integer value as stored, with no added range check.
        /// </summary>
        private int GetCineInterval()
        {
            var command = _systemManager
                .GetParameter<RangeIntParameter>("CineInterval");
            return command.Value;
        }

        private VidCinePlayMode GetCinePlayMode()
        {
            var command = _systemManager
                .GetParameter<EnumStringParameter>("CinePlayMode");
            // A value that is not a VidCinePlayMode name falls back to Circle.
            return Enum.TryParse(command.Value, out VidCinePlayMode x) ? x : VidCinePlayMode.Circle;
        }

        private VidImageQuality GetVidImageQuality()
        {
            var command =
                  _systemManager.GetParameter<EnumStringParameter>("ImageProcessingPriorType");

            // Only the exact string "Quality" selects QualityPriority; any other value, including
            // null, gives SpeedPriority.
            VidImageQuality q = command.Value == "Quality" ? VidImageQuality.QualityPriority : VidImageQuality.SpeedPriority;
            // Parses the name of a value just chosen, so the result equals q.
            return Enum.TryParse(q.ToString(), out VidImageQuality x) ? x : VidImageQuality.SpeedPriority;
        }

        /// <summary>
        /// Called when [setting changed].
        /// </summary>
        protected virtual void OnSettingChanged()
        {
            SettingChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
