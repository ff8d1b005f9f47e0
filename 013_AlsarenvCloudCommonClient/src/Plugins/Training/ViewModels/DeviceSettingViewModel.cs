/*
 * Base for device settings pages. It keeps the option list and copies AutoSave onto each option.
 * Saving makes every option record its current value and then writes the user common setting.
 * Refresh resets options to their saved values, and disposal disposes every option.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public abstract class DeviceSettingViewModel : ViewModel
    {
        private bool _autoSave;
        private bool _isBusy;

        protected ISystemManager SystemManager { get; }

        public List<ISettingOptionViewModel> Options { get; private set; }

        public bool AutoSave
        {
            get { return _autoSave; }
            set
            {
                if (_autoSave != value)
                {
                    _autoSave = value;
                    // Copies the value only on a change, and only to options already in the list
                    // at that moment.
                    Options.ForEach((o) => { o.AutoSave = value; });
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

        protected DeviceSettingViewModel()
        {
            SystemManager = AppManager.Instance.GetManager<ISystemManager>();
            Options = new List<ISettingOptionViewModel>();
            // Runs while Options is empty, so options that subclasses add afterwards are not
            // reached by it. Setting true again later is skipped because the value is unchanged.
            AutoSave = true;
        }

        public void SaveSetting()
        {
            // Each option records its value before the user common setting is written, so the
            // write includes them.
            Options.ForEach((o) => { o.UpdateSavedValue(); });
            SystemManager.SaveUserCommonSetting();
        }

        public void Refresh()
        {
            Options.ForEach((o) => { o.SetToSavedValue(); });
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Options are disposed after the base disposal.
            Options.ForEach((o) => { o.Dispose(); });
        }
    }
}
