/*
 * Modal page holding two background tabs, image and scale, with the first tab preselected.
 * Submitting runs on the main dispatcher: it calls Submit on every tab, then the base submit
 * handling.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class BackgroundSettingPageViewModel : ModalPageViewModel, IBackgroundSettingPageViewModel
    {
        private BaseBackgroundSettingViewModel _selectedSettingViewModel;
        /// <summary>
        /// Used here only to reach MainDispatcher.
        /// </summary>
        private IPlatformManager platformManager;

        public ObservableCollection<BaseBackgroundSettingViewModel> BackgroundSettings { get; set; }

        public BaseBackgroundSettingViewModel SelectedSettingViewModel
        {
            get { return _selectedSettingViewModel; }
            set
            {
                if (_selectedSettingViewModel != value)
                {
                    _selectedSettingViewModel = value;
                    OnPropertyChanged(() => SelectedSettingViewModel);
                }
            }
        }

        public BackgroundSettingPageViewModel()
        {
            platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            BackgroundSettings = new ObservableCollection<BaseBackgroundSettingViewModel>();
            BackgroundSettings.Add(new BackgroundImageSettingViewModel("BackgroundSelection"));
            BackgroundSettings.Add(new BackgroundScaleSettingViewModel("BackgroundRatio"));

            // The field is set directly, so no change is raised during construction.
            _selectedSettingViewModel = BackgroundSettings.FirstOrDefault();
        }

        protected override void OnExecuteSubmitCommand(object o)
        {
            // Invoke blocks until both tab submits and the base call have run, in that order, on
            // the main thread.
            platformManager.MainDispatcher.Invoke(() =>
            {
                // Every tab is applied, so changes made on either tab are submitted.
                foreach (var setting in BackgroundSettings)
                {
                    setting?.Submit();
                }
                // Runs only after every tab has sent its value.
                base.OnExecuteSubmitCommand(o);
            });
        }
    }
}
