/*
 * Shows the patches available for a set of terminals and reports the one the user confirms. The
 * constructor starts an unawaited load that fills PatchInfos with every non-Sonopost patch. The
 * search bar and the Refresh button both call UpdatePatchInfos, which fetches again and keeps only
 * patches whose name, description or version bounds contain the search text. OkCommand asks the
 * page to close and raises SelectedPatch with the chosen PatchInfo when a row is selected. IsBusy
 * stays true while either fetch runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Plugins.AppSettings.ViewModels;
using Alsaren.IUS.Common.Client.PopupViewModels;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class SelectPatchPageViewModel : BasePageViewModel, ISelectPatchPageViewModel
    {
        private readonly IRemoteManagementManager _remoteManagementManager;
        public ObservableCollection<PatchInfoViewModel> PatchInfos { get; set; }
        public event EventHandler<PatchInfo> SelectedPatch;

        private PatchInfoViewModel _selectPatch;
        private readonly List<TerminalDetail> _terminals;

        public PatchInfoViewModel SelectPatch
        {
            get => _selectPatch; 
            set
            {
                if (_selectPatch != value)
                {
                    _selectPatch = value;
                    OnPropertyChanged(() => SelectPatch);
                }
            }
        }

        public PrimarySearchBarViewModel PrimarySearchBar { get; }
        private void OnSelectedPatch()
        {
            SelectedPatch?.Invoke(this, SelectPatch.Patch);
        }

        public ButtonCommand RefreshCommand { get; }

        public ButtonCommand OkCommand { get; }

        /// <summary>
        /// The terminals are copied to a list once, so every later fetch uses that same set.
        /// GetAvailablePatchs is async void, so the constructor returns before the list is filled,
        /// and a failure there is only logged.
        /// </summary>
        public SelectPatchPageViewModel(IEnumerable<TerminalDetail> terminalDetails)
        {
            _remoteManagementManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            PatchInfos = new ObservableCollection<PatchInfoViewModel>();
            OkCommand = new ButtonCommand(OnOkCommand, "OK");
            _terminals = terminalDetails.ToList();
            PrimarySearchBar = new PrimarySearchBarViewModel(OnSearchCommand);
            RefreshCommand = new ButtonCommand(OnRefreshCommand, "Refresh");
            GetAvailablePatchs();
        }

        private async void OnSearchCommand()
        {
            await UpdatePatchInfos();
        }

        private async void OnRefreshCommand(object obj)
        {
            await UpdatePatchInfos();
        }

        /// <summary>
        /// The search text is lower-cased and a null text is treated as empty. An empty key matches
        /// every patch, because any string contains the empty string. PatchInfos is cleared only
        /// after the fetch returns, so if GetPatchesAsync throws, the old list stays shown and the
        /// error is logged.
        /// </summary>
        private async Task UpdatePatchInfos()
        {
            try
            {
                IsBusy = true;
                var searchKey = (PrimarySearchBar.SearchBarText ?? string.Empty).ToLower();
                var patches = await _remoteManagementManager.GetPatchesAsync(_terminals);
                PatchInfos.Clear();
                if (patches.Any())
                {
                    var needPatches = new List<PatchInfo>();
                    foreach (var patch in patches.Where(p=>p.IsSonopost == false))
                    {
                        if (ValidPatch(patch, searchKey))
                        {
                            needPatches.Add(patch);
                        }
                    }
                    if (needPatches.Any())
                    {
                        foreach (var patch in needPatches)
                        {
                            PatchInfos.Add(new PatchInfoViewModel(patch));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Refresh patch error:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Matching on any one of the four fields is enough, and case is ignored on both sides: the
        /// key "v2" matches a MinVersion of "V2.1".
        /// </summary>
        private bool ValidPatch(PatchInfo info ,string key)
        {
            var isValid = info.PatchName.ToLower().Contains(key) ||
                info.Description.ToLower().Contains(key) ||
                info.MinVersion.ToLower().Contains(key) ||
                info.MaxVersion.ToLower().Contains(key);
            return isValid;
        }

        /// <summary>
        /// Unlike UpdatePatchInfos, this first load applies no search filter and does not clear
        /// PatchInfos beforehand.
        /// </summary>
        private async void GetAvailablePatchs()
        {
            try
            {
                IsBusy = true;
                var patches = await _remoteManagementManager.GetPatchesAsync(_terminals);
                if (patches.Count() > 0)
                {
                    foreach (var patch in patches.Where(p => p.IsSonopost == false))
                    {
                        PatchInfos.Add(new PatchInfoViewModel(patch));
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetAvailablePatchs error:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }


        /// <summary>
        /// The close request is made whether or not a patch was chosen. The event fires only when a
        /// patch row is selected.
        /// </summary>
        private void OnOkCommand(object obj)
        {
            OnClosedRequest();
            if (SelectPatch != null)
            {
                OnSelectedPatch();
            }
        }
    }
}
