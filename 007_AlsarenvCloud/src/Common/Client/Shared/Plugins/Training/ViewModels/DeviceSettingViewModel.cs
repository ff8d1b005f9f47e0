/*
 * Shared base for device setup pages. It resolves the system manager and owns the list of option
 * view models that derived constructors fill. It then fans page-level actions out to every option:
 * AutoSave changes, saving, reverting to saved values and disposal.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public abstract class DeviceSettingViewModel : ViewModel
    {
        private bool _autoSave;
        private bool _isBusy;
        protected ISystemManager SystemManager { get; }
        public List<ISettingOptionViewModel> Options { get; private set; }

        public bool AutoSave
        {
            get => _autoSave;
            set
            {
                if (_autoSave != value)
                {
                    _autoSave = value;
                    Options.ForEach(o => o.AutoSave = value);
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
        protected DeviceSettingViewModel()
        {
            // These are set before any derived constructor body runs, so subclasses can call
            // SystemManager.GetParameter and Options.Add in their own constructors.
            SystemManager = AppManager.Instance.GetManager<ISystemManager>();
            Options = new List<ISettingOptionViewModel>();

            // Options is still empty at this point, so this sets only the flag. Options added
            // later by derived constructors are not touched by it, and the setter forwards a value
            // only when it differs from the current one.
            AutoSave = true;
        }

        public void SaveSetting()
        {
            // Settings are persisted first, and then each option records its current value as
            // saved, so a later Refresh reverts to this state.
            SystemManager.SaveUserCommonSetting();
            Options.ForEach(o => o.UpdateSavedValue());
        }

        public void Refresh()
        {
            Options.ForEach(o => o.SetToSavedValue());
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            Options.ForEach(o=>o.Dispose());
        }
    }
}
