/*
 * Lists the Sonopost patches available for a given set of terminals and lets the user pick one.
 * The constructor copies the terminals and starts an unfiltered load. Search and refresh both
 * refetch the patches, clear the list, and keep only Sonopost patches whose name, description,
 * minimum or maximum version contains the lowercased search text. OK closes the page and, if a
 * patch is selected, raises SelectedPatch with that patch's PatchInfo.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class SelectSonopostPatchPageViewModel : BasePageViewModel, ISelectSonopostPatchPageViewModel
    {
        private readonly IRemoteManagementManager _remoteManagementManager;
        private PatchInfoViewModel _selectPatch;
        /// <summary>
        /// Copied to a list once at construction, so every fetch reuses the same terminals even if
        /// the caller's sequence later changes.
        /// </summary>
        private readonly List<TerminalDetail> _terminals;
        #region ISelectPatchPageViewModel

        public ObservableCollection<PatchInfoViewModel> PatchInfos { get; set; }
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

        public event EventHandler<PatchInfo> SelectedPatch;
        
        public PrimarySearchBarViewModel PrimarySearchBar { get; }
        
        /// <summary>
        /// Requires SelectPatch to be non-null; OnOkCommand checks this before calling.
        /// </summary>
        private void OnSelectedPatch()
        {
            SelectedPatch?.Invoke(this, SelectPatch.Patch);
        }

        public ButtonCommand RefreshCommand { get; }

        public ButtonCommand OkCommand { get; }
        #endregion
        public SelectSonopostPatchPageViewModel(IEnumerable<TerminalDetail> terminalDetails)
        {
            _remoteManagementManager =
                AppManager.Instance.GetManager<IRemoteManagementManager>();
            PatchInfos = new ObservableCollection<PatchInfoViewModel>();
            OkCommand = new ButtonCommand(OnOkCommand, "OK");
            _terminals = terminalDetails.ToList();
            PrimarySearchBar = new PrimarySearchBarViewModel(OnSearchCommand);
            RefreshCommand = new ButtonCommand(OnRefreshCommand, "Refresh");
            // The load is not awaited. The constructor returns at once, and PatchInfos fills when
            // the fetch completes.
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

        private async Task UpdatePatchInfos()
        {
            try
            {
                IsBusy = true;
                // Null text becomes empty. Every string contains the empty string, so an empty
                // search keeps all Sonopost patches.
                var searchKey = (PrimarySearchBar.SearchBarText??string.Empty).ToLower();
                var patches = await _remoteManagementManager.GetPatchesAsync(_terminals);
                // The list is cleared only after the fetch returns. Old entries stay visible
                // during the call, and a failed fetch leaves them in place.
                PatchInfos.Clear();
                if (patches.Any())
                {
                    var needPatches = new List<PatchInfo>();
                    foreach (var patch in patches.Where(p=>p.IsSonopost))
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
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Refresh patch error:{0}", ex));
            }
            finally
            {
                IsBusy = false;
            }
        }
        
        private bool ValidPatch(PatchInfo info, string key)
        {
            // Both sides are lowercased, so the match ignores case: the key "v2" matches a
            // MinVersion of "V2.1".
            var result = info.PatchName.ToLower().Contains(key) ||
                         info.Description.ToLower().Contains(key) ||
                         info.MinVersion.ToLower().Contains(key) ||
                         info.MaxVersion.ToLower().Contains(key);
            return result;
        }


        private async void GetAvailablePatchs()
        {
            try
            {
                IsBusy = true;
                var patches = await _remoteManagementManager.GetPatchesAsync(_terminals);
                // Unlike UpdatePatchInfos, this applies no search filter and does not clear the
                // list; it only appends.
                if (patches.Count() > 0)
                {
                    foreach (var patch in patches.Where(p=>p.IsSonopost))
                    {
                        PatchInfos.Add(new PatchInfoViewModel(patch));
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("GetAvailablePatchs error:{0}", ex));
            }
            finally
            {
                IsBusy = false;
            }
        }
        
        private void OnOkCommand(object obj)
        {
            // The page closes first either way. With no selection it closes without raising
            // SelectedPatch.
            OnClosedRequest();
            if (SelectPatch == null)
            {
                return;
            }
            OnSelectedPatch();
        }
    }
}
