/*
 * Shows one report storage path per entry of the parameter's ReportsPathInfoes, after first
 * syncing that list with the account's organizations, and keeps the selected entry as the only one
 * marked default. The list is rebuilt from scratch whenever the account manager raises
 * TerminalsChanged.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Parameter;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels
{
    public class ReportStoragePathOptionViewModel : SettingOptionViewModel<EnumReportStorageParameter>
    {
        private readonly IAccountManager _accountManager;
        private ReportPathInfoViewModel _selectedPathInfo;
        private readonly IPlatformManager _platformManager;

        public ReportStoragePathOptionViewModel(EnumReportStorageParameter parameter)
            : base(parameter)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            PathInfoes = new ObservableCollection<ReportPathInfoViewModel>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            // InitializePathInfoes uses both managers and PathInfoes, so it must run after they
            // are assigned. The event is subscribed only after the first build.
            InitializePathInfoes();
            _accountManager.TerminalsChanged += OnTerminalsChanged;
        }

        public ObservableCollection<ReportPathInfoViewModel> PathInfoes { get; }

        public ReportPathInfoViewModel SelectedPathInfo
        {
            get { return _selectedPathInfo; }
            // Moves the default flag by clearing it on the old entry and setting it on the new
            // one. Each of those writes calls SaveUserSetting, so one switch can save twice.
            set
            {
                if (_selectedPathInfo != value)
                {
                    if (_selectedPathInfo != null)
                    {
                        _selectedPathInfo.IsDefault = false;
                    }
                    _selectedPathInfo = value;
                    if (_selectedPathInfo != null)
                    {
                        _selectedPathInfo.IsDefault = true;
                    }
                    OnPropertyChanged(() => SelectedPathInfo);
                }
            }
        }


        private void OnTerminalsChanged(object sender, global::System.EventArgs eventArgs)
        {

            InitializePathInfoes();
        }

        /// <summary>
        /// The sync with organizations runs on the calling thread, while the collection rebuild
        /// runs on the main dispatcher. Selection prefers the first entry already marked default,
        /// falls back to the first entry, and stays null if the list is empty.
        /// </summary>
        private void InitializePathInfoes()
        {
            Parameter.SychronizeReportPathInfoes(_accountManager.Organizations);
            _platformManager.MainDispatcher.Invoke(() =>
            {
                PathInfoes.Clear();
                foreach (var reportPathInfo in Parameter.ReportsPathInfoes)
                {
                    PathInfoes.Add(new ReportPathInfoViewModel(reportPathInfo));
                }
                SelectedPathInfo = PathInfoes.FirstOrDefault(x => x.IsDefault);
                if (SelectedPathInfo == null)
                {
                    SelectedPathInfo = PathInfoes.FirstOrDefault();
                }
            });
        }
    }
}
