/*
 * Mirrors the local exam images reported by the local exam image manager into a bindable list, and
 * lets the user export or delete the selected ones or open one in a large view. The constructor
 * gets its managers from the AppManager singleton and subscribes to the manager's
 * collection-change event, which is the only way images enter or leave the list; DoDispose
 * unsubscribes. Two collections are kept in step by Id: Images holds the tile view models bound to
 * the UI and is changed on the main dispatcher, while _localExamImages holds the source records
 * that export and delete hand back to the platform and the manager. Both export and delete first
 * pass through ValidateData, which rejects an empty selection.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Linq;
    using global::System.Windows.Input;
    using IUS.Common.Args;
    using IUS.Common.Client.Enums;
    using IUS.Common.Client.ViewModels;
    using IUS.Common.Log;
    using vCloud.Common.Client.Common.Interfaces;
    using vCloud.Common.Client.Common.ViewModels;
    using vCloud.Common.Client.Managers;
    using vCloud.Common.Client.Managers.Interfaces;
    using vCloud.Common.Client.Managers.Interfaces.Data;
    using vCloud.Common.Client.Managers.Interfaces.Page;
    using AppManager = vCloud.Common.Client.Managers.AppManager;
    using RelayCommand = vCloud.Common.Client.Common.Commands.RelayCommand;

    /// <summary>
    /// Display the local exam images from ultrasonic and pacs
    /// </summary>
    public partial class LocalExamImagesViewModel : TabItemViewModel
    {
        /// <summary>
        /// Supplies the collection-change events that fill the lists and receives delete requests.
        /// </summary>
        private readonly ILocalExamImageManager _localExamImageManager;
        /// <summary>
        /// Provides ImageHelper for export and MainDispatcher for every change to Images.
        /// </summary>
        private readonly IPlatformManager _platformManager;
        private IUIManager _uiManager;

        /// <summary>
        /// Gets the images.
        /// </summary>
        /// <value>
        /// The images.
        /// </value>
        public ObservableCollection<LocalImageViewModel> Images { get; }

        /// <summary>
        /// the datacontent for the images
        /// </summary>
        private List<LocalExamImage> _localExamImages { get; }

        /// <summary>
        /// Command when double clicking the local images
        /// </summary>
        public ICommand DoubleClickImageCommand { get; }

        /// <summary>
        /// Button labelled "Export" that runs OnSaveCommand.
        /// </summary>
        public ButtonCommand SaveCommand { get; }

        public ButtonCommand DeleteCommand { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalExamImagesViewModel"/> class.
        /// </summary>
        public LocalExamImagesViewModel()
            : base(@"LoadingLocalImages")
        {
            var configManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            // The description resource key depends on whether the client is the all-in-one
            // version.
            Description = configManager.IsAllInOneVersion ? "LocalPreservation" : "LocalImage";
            this.Images = new ObservableCollection<LocalImageViewModel>();
            // Starts empty; like Images, it fills only when the manager raises
            // LocalExamImageCollectionChanged, not from existing records at construction.
            this._localExamImages = new List<LocalExamImage>();
            this.DoubleClickImageCommand = new RelayCommand(this.OnExecuteDoubleClickImage);
            this.SaveCommand = new ButtonCommand(this.OnSaveCommand, "Export");
            this.DeleteCommand = new ButtonCommand(this.OnDeleteCommand, "Delete");
            this._platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            this._localExamImageManager = AppManager.Instance.GetManager<ILocalExamImageManager>();
            // DoDispose removes this handler, so the manager stops calling into a disposed view
            // model.
            this._localExamImageManager.LocalExamImageCollectionChanged += this.OnLocalExamImageCollectionChanged;
            this._uiManager = AppManager.Instance.GetManager<IUIManager>();
        }

        /// <summary>
        /// On Delete Button Clicked
        /// </summary>
        /// <param name="obj"></param>
        private async void OnDeleteCommand(object obj)
        {
            try
            {
                if (this.ValidateData())
                {
                    // Only an OK answer deletes; Cancel or closing the dialog leaves everything as
                    // it was.
                    if (MessageBoxResult.OK == await this._uiManager.ShowMessageBoxAsync(@"Warning", @"DeleteLocalImage", MessageBoxButtonEnum.OKCancel, null, @"Cancel", @"OK"))
                    {
                        // The query is never materialized, so it re-runs over Images for every
                        // record tested below.
                        var delteCandidate = this.Images.Where(c => c.IsSelected).Select(d => d.Id);
                        var needDeleteImages = this._localExamImages.Where(x => delteCandidate.Contains(x.Id)).ToList();
                        // Neither list is touched here; tiles go away only when the manager
                        // reports them as removed items in OnLocalExamImageCollectionChanged.
                        this._localExamImageManager.Delete(needDeleteImages);
                        this._uiManager.ShowHintMessage("DeleteSuccess");
                    }
                }
            }
            catch (Exception ex)
            {
                this._uiManager.ShowHintMessage("ExportLocalImageFailed");
                // Because the method is async void, nothing outside can observe an exception, so
                // failures end here in the hint and the log.
                Logger.WriteLineError($@"Delete local image failed:{ex}");
            }
        }

        /// <summary>
        /// Exports the selected images to the device's album.
        /// </summary>
        private void OnSaveCommand(object obj)
        {
            try
            {
                if (this.ValidateData())
                {
                    // ToList evaluates the selection once, so the lookup below tests a fixed list
                    // of ids.
                    var selected = this.Images.Where(c => c.IsSelected).Select(d => d.Id).ToList();
                    // All stops at the first false: with three selected images where the second
                    // fails to store, the third is never attempted and the failure hint is shown.
                    // If no records match, All returns true and the success hint appears.
                    var saved = this._localExamImages.Where(x => selected.Contains(x.Id)).ToList()
                        .All(x => this._platformManager.ImageHelper.StoreImageToLocal(x.ImageBytes));
                    this._uiManager.ShowHintMessage(saved ? "SaveImageSuccess" : "ExportLocalImageFailed");
                }
            }
            catch (Exception ex)
            {
                this._uiManager.ShowHintMessage("ExportLocalImageFailed");
                Logger.WriteLineError($@"Export local image failed:{ex}");
            }
        }

        /// <summary>
        /// Validates the data.
        /// </summary>
        /// <returns></returns>
        public bool ValidateData()
        {
            // At least one selected tile is enough to pass.
            if (this.Images.Any(c => c.IsSelected))
            {
                return true;
            }

            this._uiManager.ShowHintMessage(@"SelectLocalImageValidation");
            return false;
        }

        /// <summary>
        /// On Display large image
        /// </summary>
        /// <param name="o"></param>
        private async void OnExecuteDoubleClickImage(object o)
        {
            try
            {
                // The finally block clears IsBusy even if the page fails to open.
                this.IsBusy = true;
                o.GetType();
                // Any argument other than a LocalImageViewModel does nothing beyond toggling
                // IsBusy.
                if (o is LocalImageViewModel localImage)
                {
                    // A new page view model is built from the tile's image bytes each time.
                    await AppManager.Instance
                        .GetManager<IUIManager>()
                        .ShowPageAsync<ILocalExamImagePageViewModel>(new LocalExamImagePageViewModel(localImage.ImageBytes));
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($@"Show local exam image page ex :{ex}");
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Called when [collection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="CollectionChangedArgs{LocalExamImage}"/> instance containing the event data.</param>
        private void OnLocalExamImageCollectionChanged(object sender, CollectionChangedArgs<LocalExamImage> args)
        {
            // Either list in the event may be null, so each is checked separately.
            if (args.RemovedItems != null)
            {
                foreach (var item in args.RemovedItems)
                {
                    // A removed record only counts if a tile with its Id is shown; unknown ids are
                    // ignored.
                    LocalImageViewModel existItem = this.Images.FirstOrDefault(x => x.Id == item.Id);
                    if (existItem != null)
                    {
                        // List.Remove matches by the record's Equals, while the tile was found by
                        // Id.
                        this._localExamImages.Remove(item);
                        // Invoke blocks until the UI thread has removed the tile, so the two lists
                        // are updated together before the next item.
                        this._platformManager.MainDispatcher.Invoke(() => this.Images.Remove(existItem));
                    }
                }
            }

            if (args.AddedItems != null)
            {
                foreach (var item in args.AddedItems)
                {
                    // Worksheet and OB graph images are never shown in this list.
                    if (item is WorkSheetImage || item is ObGraphImage)
                    {
                        continue;
                    }

                    // An Id that is already shown is skipped, so repeated add events never
                    // duplicate a tile.
                    LocalImageViewModel existItem = this.Images.FirstOrDefault(x => x.Id == item.Id);
                    if (existItem == null)
                    {
                        this._localExamImages.Add(item);
                        this._platformManager.MainDispatcher.Invoke(() => this.Images.Add(new LocalImageViewModel(item)));
                    }
                }
            }
        }

        protected override void DoDispose()
        {
            // Undoes the subscription made in the constructor.
            this._localExamImageManager.LocalExamImageCollectionChanged -= this.OnLocalExamImageCollectionChanged;
        }
    }

    /// <summary>
    /// 超声自身产生的图片
    /// </summary>
    public class LocalImageViewModel : ViewModel
    {
        private bool _isSelected;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalImageViewModel" /> class.
        /// </summary>
        /// <param name="localExamImage">The source.</param>
        public LocalImageViewModel(LocalExamImage localExamImage)
        {
            // Values are read once here; later changes to the record's properties do not reach the
            // tile.
            this.ImageBytes = localExamImage.ImageBytes;
            this.ExamRecordId = localExamImage.ExamRecordId;
            this.Id = localExamImage.Id;
        }

        public string ExamRecordId { get; }

        public string Id { get; set; }

        public byte[] ImageBytes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected
        {
            get => this._isSelected;
            set
            {
                // Assigning the same value again raises no change notification.
                if (this._isSelected != value)
                {
                    this._isSelected = value;
                    this.OnPropertyChanged(() => this.IsSelected);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is a video.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is a video; otherwise, <c>false</c>.
        /// </value>
        public bool IsVideo { get; set; }
    }
}
