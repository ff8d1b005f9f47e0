/*
 * Keeps a tab's observable list of local exam images in step with the local exam image manager.
 * The manager pushes additions and removals through an event that the constructor subscribes to
 * and DoDispose unsubscribes from. The list starts empty and is changed only by that handler,
 * which marshals each add or remove onto the main dispatcher. Double-clicking an image opens a
 * full page showing its bytes while the tab is marked busy.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.IUS.Common.Log;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    public class LocalExamImagesViewModel : TabItemViewModel
    {
        public ObservableCollection<LocalExamImage> Images { get; }

        public ICommand DoubleClickImageCommand { get; }

        private readonly ILocalExamImageManager _localExamImageManager;
        private readonly IPlatformManager _platformManager;

        public LocalExamImagesViewModel() : base("LoadingLocalImages")
        {
            var appManager = AppManager.Instance;
            var clientConfigurationManager = appManager.GetManager<IClientConfigurationManager>();
            // The tab label depends on whether the client runs as the all-in-one version.
            Description = clientConfigurationManager.IsAllInOneVersion ? "LocalPreservation" : "Local";
            Images = new ObservableCollection<LocalExamImage>();
            DoubleClickImageCommand = new RelayCommand(OnExecuteDoubleClickImage);
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _localExamImageManager = AppManager.Instance.GetManager<ILocalExamImageManager>();
            _localExamImageManager.LocalExamImageCollectionChanged += OnLocalExamImageCollectionChanged;
        }

        private async void OnExecuteDoubleClickImage(object o)
        {
            try
            {
                IsBusy = true;
                // Any command parameter that is not a LocalExamImage is ignored.
                if (o is LocalExamImage image)
                {
                    var uiManager = AppManager.Instance.GetManager<IUIManager>();
                    // Shown as a full page rather than a popup, and its result is not kept.
                    await uiManager.ShowPageAsync<ILocalExamImagePageViewModel>(new LocalExamImagePageViewModel(image.ImageBytes), showInPopup: false, savePageResult: false, modalCallBackMessage: null);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Show local exam image page ex :{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void OnLocalExamImageCollectionChanged(object sender, CollectionChangedArgs<LocalExamImage> args)
        {
            // Removals are applied before additions, and either list may be null.
            if (args.RemovedItems != null)
            {
                foreach (var item in args.RemovedItems)
                {
                    // Items are matched by Id, not by reference, so a removed item that was never
                    // listed is skipped.
                    var existItem = Images.FirstOrDefault(x => x.Id == item.Id);
                    if (existItem != null)
                    {
                        // Invoke runs the change synchronously on the main dispatcher, so the
                        // bound collection is mutated only on that thread.
                        _platformManager.MainDispatcher.Invoke(() => Images.Remove(existItem));
                    }
                }
            }
            if (args.AddedItems != null)
            {
                foreach (var item in args.AddedItems)
                {
                    //不要顯示obGraph或worksheet的影像
                    if (item is WorkSheetImage || item is ObGraphImage)
                    {
                        continue;
                    }

                    // An Id already present is not added again, so repeated notifications create
                    // no duplicates.
                    var existItem = Images.FirstOrDefault(x => x.Id == item.Id);
                    if (existItem == null)
                    {
                        _platformManager.MainDispatcher.Invoke(() => Images.Add(item));
                    }
                }
            }
        }

        protected override void DoDispose()
        {
            // Without this the manager would keep the view model alive and keep updating it after
            // disposal.
            _localExamImageManager.LocalExamImageCollectionChanged -= OnLocalExamImageCollectionChanged;
        }
    }
}
