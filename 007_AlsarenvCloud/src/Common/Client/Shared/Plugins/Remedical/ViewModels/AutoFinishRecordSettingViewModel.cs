/*
 * Dialog view model that asks whether records should finish automatically and saves the answer in
 * user settings. The Yes and No commands each set AutoFinishRecord to their answer. Each also
 * copies the NoLongerShown choice into NoLongerShownSettingPage. Settings are saved only when one
 * of those values actually changed. Both commands then request that the page close, even if
 * reading or saving a parameter throws. In that case the exception is only logged.
 */
using System;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    class AutoFinishRecordSettingViewModel : BasePageViewModel, IAutoFinishRecordSettingViewModel
    {
        private readonly ISystemManager _systemManager;
        public ButtonCommand YesCommand { get; private set; }

        public ButtonCommand NoCommand { get; private set; }

        /// <summary>
        /// This starts false, and both commands copy it into the NoLongerShownSettingPage
        /// parameter.
        /// </summary>
        public bool NoLongerShown { get; set; }

        

        public AutoFinishRecordSettingViewModel()
        {
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();

            YesCommand = new ButtonCommand(OnYesAction, "Yes");
            NoCommand = new ButtonCommand(OnNoAction, "No");

            NoLongerShown = false;
        }

        private void OnYesAction(object o)
        {
            try
            {
                // This tracks whether anything changed. For example, if the user answers Yes while
                // AutoFinishRecord is already true and the choice already matches, nothing is
                // saved.
                var shouldSave = false;
                var autoFinishRecordParameter = _systemManager.GetParameter<BoolParameter>("AutoFinishRecord");
                if (!autoFinishRecordParameter.Value)
                {
                    autoFinishRecordParameter.Value = true;
                    shouldSave = true;
                }
                var hideSettingsParameter = _systemManager.GetParameter<BoolParameter>("NoLongerShownSettingPage");
                if (hideSettingsParameter.Value != NoLongerShown)
                {
                    hideSettingsParameter.Value = NoLongerShown;
                    shouldSave = true;
                }
                if (shouldSave)
                {
                    _systemManager.SaveUserSetting();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Set auto finish record to Yes failed, error: {ex}");
            }
            finally
            {
                // Because this is in finally, the dialog closes both on success and after a logged
                // failure.
                OnClosedRequest();
            }
        }

        /// <summary>
        /// This mirrors OnYesAction but clears AutoFinishRecord instead of setting it.
        /// </summary>
        private void OnNoAction(object o)
        {
            try
            {
                var shouldSave = false;
                var autoFinishRecordParameter = _systemManager.GetParameter<BoolParameter>("AutoFinishRecord");

                if (autoFinishRecordParameter.Value)
                {
                    autoFinishRecordParameter.Value = false;
                    shouldSave = true;
                }

                var hideSettingsParameter = _systemManager.GetParameter<BoolParameter>("NoLongerShownSettingPage");
                if (hideSettingsParameter.Value != NoLongerShown)
                {
                    hideSettingsParameter.Value = NoLongerShown;
                    shouldSave = true;
                }
                if (shouldSave)
                {
                    _systemManager.SaveUserSetting();
                }            
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Set auto finish record to No failed, error: {ex}");
            }
            finally
            {
                OnClosedRequest();
            }

        }
    }
}
