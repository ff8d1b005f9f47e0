/*
 * Keeps a list of report storage path entries in step with the account's organizations and tracks
 * which entry is the default. The list is rebuilt on construction and each time the account
 * manager raises TerminalsChanged. Each rebuild first synchronizes the parameter and then refills
 * the observable list on the main dispatcher. Choosing an entry moves the IsDefault flag onto it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class ReportStoragePathOptionViewModel : SettingOptionViewModel<EnumReportStorageParameter>
    {
        private readonly IAccountManager _accountManager;
        private ReportPathInfoViewModel _selectedPathInfo;
        private readonly IPlatformManager _platformManager;

        public ObservableCollection<ReportPathInfoViewModel> PathInfoes { get; }
        /// <summary>
        /// The previous entry loses IsDefault and the new one gains it; setting null only clears
        /// the old entry. Assigning the same instance does nothing and raises no notification.
        /// </summary>
        public ReportPathInfoViewModel SelectedPathInfo
        {
            get => _selectedPathInfo;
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
        public ReportStoragePathOptionViewModel(EnumReportStorageParameter parameter) : base(parameter)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            PathInfoes = new ObservableCollection<ReportPathInfoViewModel>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            InitializePathInfoes();

            _accountManager.TerminalsChanged += OnTerminalsChanged;
        }

        private void OnTerminalsChanged(object sender, EventArgs eventArgs)
        {
            InitializePathInfoes();
        }

        private void InitializePathInfoes()
        {
            // Runs before the dispatcher block so the list is rebuilt from the synchronized
            // ReportsPathInfoes.
            Parameter.SychronizeReportPathInfoes(_accountManager.Organizations);
            _platformManager.MainDispatcher.Invoke(() =>
            {
                PathInfoes.Clear();
                foreach (var pathInfo in Parameter.ReportsPathInfoes)
                {
                    PathInfoes.Add(new ReportPathInfoViewModel(pathInfo));
                }

                // The first entry already flagged as default wins; otherwise the first entry is
                // chosen, and an empty list leaves the selection null.
                SelectedPathInfo = PathInfoes.FirstOrDefault(x => x.IsDefault);
                if (SelectedPathInfo == null)
                {
                    SelectedPathInfo = PathInfoes.FirstOrDefault();
                }
            });
        }
    }
}
