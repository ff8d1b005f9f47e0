/*
 * Builds the entries of the system settings page and keeps an after-sales entry in step with the
 * account's features. The constructor fills a fixed list and adds the after-sales entry if a
 * Service or SalesAgent feature is already present. It then appends the quit entry. Later feature
 * changes from the account manager add or remove the after-sales entry, checked by its key. The
 * quit entry's status changes drive the page's busy flag.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public class SystemSettingPageViewModel : BasePageViewModel, ISystemSettingPageViewModel
    {
        private readonly ILoginManager _loginManager;
        private readonly IAccountManager _accountManager;

        /// <summary>
        /// The constructor appends the quit entry last, and the after-sales entry is placed by
        /// index relative to whatever item is last at that moment.
        /// </summary>
        public ObservableCollection<ItemDetailBaseViewModel> SettingPageItems { get; }

        public SystemSettingPageViewModel()
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _accountManager.FeatureCollectionChanged += AccountManager_FeatureCollectionChanged;
            _loginManager = AppManager.Instance.GetManager<ILoginManager>();

            SettingPageItems = new ObservableCollection<ItemDetailBaseViewModel>
            {
                new SystemSettingItemDetailViewModel("AlterPassword", true),
                new SystemSettingItemDetailViewModel("Server", true),
                new SystemSettingItemDetailViewModel("ClearCache"),
                new CheckNewVersionItemVewiModel("CheckNewVersion"),
                new AboutSystemItemVewiModel("AboutFenritor", true)
            };
            // If Features is null, the after-sales entry is left out.
            if (_accountManager.Features != null && _accountManager.Features.Any(x => x.Name == "Service" || x.Name == "SalesAgent"))
            {
                if (SettingPageItems.FirstOrDefault(x => x.Key == "AfterSales") != null) return;

                int i;
                if (SettingPageItems.Count() > 0)
                {
                    // Inserting at Count - 1 puts the entry just before the current last item.
                    // With the five fixed items, i is 4, so it lands ahead of AboutFenritor.
                    i = SettingPageItems.Count() - 1;
                }
                else
                {
                    i = 0;
                    Logger.WriteLineError("MobileSystemSetting items count:0");
                }

                SettingPageItems.Insert(i, new SystemSettingItemDetailViewModel("AfterSales", true));
                OnPropertyChanged(() => SettingPageItems);
            }
            else
            {
                var vm = SettingPageItems.FirstOrDefault(x => x.Key == "AfterSales");
                if (vm != null)
                {
                    SettingPageItems.Remove(vm);
                    OnPropertyChanged(() => SettingPageItems);
                }
            }

            // The quit entry is added after the after-sales decision so that it ends up last, and
            // later insertions at Count - 1 land just before it.
            var quitViewModel = new SystemSettingItemDetailViewModel("Quit");
            quitViewModel.StatusChangeEvent += LogoffViewModel_StatusChangeEvent;
            SettingPageItems.Add(quitViewModel);
        }

        private void AccountManager_FeatureCollectionChanged(object sender, CollectionChangedArgs<Feature> e)
        {
            // Additions are checked first, so an event that both adds and removes a matching
            // feature only adds the entry.
            if (e.AddedItems.Any(x => x.Name == "Service" || x.Name == "SalesAgent"))
            {
                // The key check stops a second after-sales entry from being inserted when more
                // matching features arrive.
                if (SettingPageItems.FirstOrDefault(x => x.Key == "AfterSales") != null) return;

                int i = 0;
                if (SettingPageItems.Count() > 0)
                {
                    // With the quit entry at the end, six items give i = 5, so the new entry sits
                    // after AboutFenritor and before Quit.
                    i = SettingPageItems.Count() - 1;
                }
                else
                {
                    Logger.WriteLineError("MobileSystemSetting items count:0");
                }

                SettingPageItems.Insert(i, new SystemSettingItemDetailViewModel("AfterSales", true));
                OnPropertyChanged(() => SettingPageItems);
            }
            else if (e.RemovedItems.Any(x => x.Name == "Service" || x.Name == "SalesAgent"))
            {
                var vm = SettingPageItems.FirstOrDefault(x => x.Key == "AfterSales");
                if (vm != null)
                {
                    SettingPageItems.Remove(vm);
                    OnPropertyChanged(() => SettingPageItems);
                }
            }
        }

        /// <summary>
        /// Copies the quit entry's status flag onto the page's busy state.
        /// </summary>
        private void LogoffViewModel_StatusChangeEvent(object sender, bool e)
        {
            IsBusy = e;
        }
    }
}
