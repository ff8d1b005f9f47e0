/*
 * Lists the patches fetched for a given set of terminals, keeping only those not flagged
 * IsSonopost, and reports the one the user picks. The constructor starts a fire-and-forget load of
 * every such patch. The search bar and the refresh button both fetch again from the manager and
 * filter by the search text. IsBusy is raised around each fetch and cleared in finally. OkCommand
 * requests closing the page and raises SelectedPatch with the chosen patch's data only when one is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class SelectPatchPageViewModel : BasePageViewModel,ISelectPatchPageViewModel
    {
        #region private fields
        private readonly IRemoteManagementManager _remoteManagementManager;
        private PatchInfoViewModel _selectPatch;
        /// <summary>
        /// Copied to a list at construction, so later changes to the caller's sequence are not seen
        /// by the fetches.
        /// </summary>
        private readonly List<TerminalDetail> _terminals;
        #endregion

        #region public properties
        public ObservableCollection<PatchInfoViewModel> PatchInfos { get; set; }


        public PatchInfoViewModel SelectPatch
        {
            get => _selectPatch;
            set
            {
                if(_selectPatch != value)
                {
                    _selectPatch = value;
                    OnPropertyChanged(() => SelectPatch);
                }
            }
        }
        #endregion

        #region events
        public event EventHandler<PatchInfo> SelectedPatch;
        #endregion

        #region commands
        public PrimarySearchBarViewModel PrimarySearchBar { get; }
        private void OnSelectedPatch()
        {
            // Passes the underlying PatchInfo, not the view model; the caller must ensure
            // SelectPatch is not null.
            SelectedPatch?.Invoke(this, SelectPatch.Patch);
        }
        public ButtonCommand RefreshCommand { get; }
        public ButtonCommand OkCommand { get; }
        #endregion

        #region ctor
        public SelectPatchPageViewModel(IEnumerable<TerminalDetail> terminalDetails) 
        {
            _remoteManagementManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            PatchInfos = new ObservableCollection<PatchInfoViewModel>();
            OkCommand = new ButtonCommand(OnOkCommand, "OK");
            _terminals = terminalDetails.ToList();
            PrimarySearchBar = new PrimarySearchBarViewModel(OnSearchCommand);
            RefreshCommand = new ButtonCommand(OnRefreshCommand, "Refresh");
            // async void, so the constructor returns before the patches arrive, and a failure is
            // only logged, not surfaced to the creator.
            GetAvailablePatchs();
        }
        /// <summary>
        /// Search and refresh share one path; errors are caught inside UpdatePatchInfos, so these
        /// async void handlers do not throw.
        /// </summary>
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
                //刷新补丁包信息.
                string searchKey = (PrimarySearchBar.SearchBarText ?? string.Empty).ToLower();
                var patchInfos = await _remoteManagementManager.GetPatchesAsync(_terminals);

                //刷新列表.
                PatchInfos.Clear();
                if (!patchInfos.Any()) return;
                var patches = new List<PatchInfo>();
                // Matches are gathered first, then added in fetch order. For example, the key "v2"
                // keeps a patch whose MaxVersion is "V2.1".
                foreach (var info in patchInfos.Where(p => !p.IsSonopost))
                {
                    if (ValidPatch(info, searchKey))
                    {
                        patches.Add(info);
                    }
                }
                if (!patches.Any()) return;
                foreach (var info in patches)
                {
                    PatchInfos.Add(new PatchInfoViewModel(info));
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Refresh patch error:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// A patch matches when the key occurs in its name, description, min version or max
        /// version, with case ignored through ToLower. The checks stop at the first hit, but a null
        /// field reached before a hit throws, and UpdatePatchInfos logs that error.
        /// </summary>
        private bool ValidPatch(PatchInfo info, string key)
        {
            return info.PatchName.ToLower().Contains(key) ||
                info.Description.ToLower().Contains(key) ||
                info.MinVersion.ToLower().Contains(key) ||
                info.MaxVersion.ToLower().Contains(key);
        }


        /// <summary>
        /// Unlike UpdatePatchInfos, it neither clears the list nor applies the search text; it is
        /// called only from the constructor, when the list is still empty.
        /// </summary>
        private async void GetAvailablePatchs()
        {
            try
            {
                IsBusy = true;
                var patchInfos = await _remoteManagementManager.GetPatchesAsync(_terminals);
                if (patchInfos.Count() > 0)
                {
                    foreach (var info in patchInfos.Where(p => !p.IsSonopost))
                    {
                        PatchInfos.Add(new PatchInfoViewModel(info));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetAvailablePatchs error:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion

        #region private methods
        private void OnOkCommand(object obj)
        {
            // Close is requested whether or not a patch is selected; with no selection the page
            // closes without raising SelectedPatch.
            OnClosedRequest();
            if(SelectPatch != null)
            {
                OnSelectedPatch();
            }
        }
        #endregion
    }
}
