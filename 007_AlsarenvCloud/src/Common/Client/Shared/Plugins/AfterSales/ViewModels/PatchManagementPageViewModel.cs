/*
 * Lists patches for a modal page and keeps the list in step with the server through the patch
 * manager. On construction it loads every patch returned for empty search text. Search and Refresh
 * both replace the list with the results for the search bar text. Delete asks for confirmation,
 * removes the selected patch on the server and then from the list. Upload and Edit open pages over
 * this one, tied to the cached page of IPatchManagementPageViewModel, and a successful upload
 * triggers a refresh. IsBusy is raised around each server call and cleared in a finally block.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;
using Xamarin.Forms;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class PatchManagementPageViewModel : ModalPageViewModel, IPatchManagementPageViewModel
    {
        private readonly IPatchManager _patchManager;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// Backing field for SelectPatch; OnDeleteCommand reads the patch id from this field
        /// directly.
        /// </summary>
        private PatchInfoViewModel _selectPatch;

        public ObservableCollection<PatchInfoViewModel> PatchInfos { get; set; }
        public PrimarySearchBarViewModel PrimarySearchBar { get; }

        /// <summary>
        /// Bound to the list selection; the equality check skips redundant change notifications,
        /// and Delete and Edit both act on whatever this holds.
        /// </summary>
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

        public ButtonCommand DeleteCommand { get; }
        public ButtonCommand RefreshCommand { get; }
        public ButtonCommand EditCommand { get; }
        public ButtonCommand UploadCommand { get; }

        /// <summary>
        /// Managers and commands are set before Initialize runs, and PatchInfos must exist before
        /// it because Initialize appends to it; Initialize is async void, so the constructor
        /// returns before loading finishes.
        /// </summary>
        public PatchManagementPageViewModel()
        {
            _patchManager = AppManager.Instance.GetManager<IPatchManager>();

            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            DeleteCommand = new ButtonCommand(OnDeleteCommand, "Delete");
            RefreshCommand = new ButtonCommand(OnRefreshCommand, "Refresh");
            EditCommand = new ButtonCommand(OnEditCommand, "Edit");
            UploadCommand = new ButtonCommand(OnUploadCommand, "Upload");

            PatchInfos = new ObservableCollection<PatchInfoViewModel>();

            PrimarySearchBar = new PrimarySearchBarViewModel(OnSearchCommand);

            Initialize();
        }

        /// <summary>
        /// Appends results without clearing first, so it relies on PatchInfos being empty;
        /// exceptions cannot reach a caller of an async void method and are only logged here.
        /// </summary>
        public async void Initialize()
        {
            try
            {
                IsBusy = true;

                var infos = await _patchManager.GetPatchesAsync(string.Empty);

                // The count check only skips the loop, so an empty result leaves the list
                // unchanged.
                if (infos.Count() > 0)
                {
                    foreach (var info in infos)
                    {
                        PatchInfos.Add(new PatchInfoViewModel(info));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Initialize PatchManagementPageViewModel error:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void OnDeleteCommand(object obj)
        {
            try
            {
                IsBusy = true;

                // The message box is owned by the cached page of this view model, so it opens over
                // the modal page.
                var result = await _uiManager.ShowMessageBoxAsync("DeletePatch", "DeletePatchMessage", MessageBoxButtonEnum.YesNo, _uiManager.GetCachedPage(typeof(IPatchManagementPageViewModel)), "Cancel", "OK");
                if (result == MessageBoxResult.Yes)
                {
                    // The patch leaves the collection only after the server reports success, so
                    // after a failure the list still shows it.
                    var success = await _patchManager.RemovePatchesAsync(_selectPatch.Patch.Id);
                    if (success)
                    {
                        // The entry is removed while SelectPatch still refers to it, and only then
                        // is the selection cleared.
                        PatchInfos.Remove(SelectPatch);
                        SelectPatch = null;
                        _uiManager.ShowHintMessage("DeletePatchSuccess");
                    }
                    else
                    {
                        _uiManager.ShowHintMessage("DeletePatchFailed");
                    }
                };
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Delete patch error:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void OnSearchCommand()
        {
            try
            {
                IsBusy = true;

                // Null search text becomes an empty string, so GetPatchesAsync never receives
                // null.
                var searchText = (PrimarySearchBar.SearchBarText == null) ? string.Empty : PrimarySearchBar.SearchBarText;
                var patchs = await _patchManager.GetPatchesAsync(searchText);

                // The list is cleared only after the fetch returns, so if the fetch throws the old
                // entries stay visible.
                PatchInfos.Clear();

                if (patchs.Count() > 0)
                {
                    foreach (var patch in patchs)
                    {
                        PatchInfos.Add(new PatchInfoViewModel(patch));
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Search patch error:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Same steps as OnSearchCommand but with the command signature; OnCreatePatchSucessEvent
        /// also calls it after an upload.
        /// </summary>
        private async void OnRefreshCommand(object obj)
        {
            try
            {
                IsBusy = true;

                var searchText = (PrimarySearchBar.SearchBarText == null) ? string.Empty : PrimarySearchBar.SearchBarText;

                var infos = await _patchManager.GetPatchesAsync(searchText);

                PatchInfos.Clear();

                if (infos.Count() > 0)
                {
                    foreach (var info in infos)
                    {
                        PatchInfos.Add(new PatchInfoViewModel(info));
                    }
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

        private async void OnUploadCommand(object obj)
        {
            try
            {
                UploadPatchPageViewModel uploadModel = new UploadPatchPageViewModel();

                // The upload page is created for each command, and this page refreshes when that
                // page raises its success event.
                uploadModel.CreatePatchSucessEvent += OnCreatePatchSucessEvent;

                await _uiManager.ShowPageAsync<IUploadPatchPageViewModel>(uploadModel, false, true, typeof(IPatchManagementPageViewModel));
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Upload patch error:{ex}");
            }
        }

       private void OnCreatePatchSucessEvent(object sender, EventArgs e)
        {
            // Passes null because OnRefreshCommand ignores its command parameter.
            OnRefreshCommand(null);
        }

        private async void OnEditCommand(object obj)
        {
            try
            {
                // The current SelectPatch is handed to the edit page as it is.
                await _uiManager.ShowPageAsync<IEditPatchPageViewModel>(new EditPatchPageViewModel(SelectPatch), false, true, typeof(IPatchManagementPageViewModel));
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Edit patch error:{ex}");
            }
        }
    }
}
