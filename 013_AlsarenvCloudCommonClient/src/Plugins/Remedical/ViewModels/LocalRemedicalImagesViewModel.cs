/*
 * Shows the local remedical record images of one exam record as selectable tiles, tracks each
 * tile's upload state, and lets the user upload or delete the selection or open an image by double
 * click. Init sets the exam record and clears both lists; images then arrive and leave through the
 * manager's LocalRemedicalImagesCollectionChanged event, and upload progress through
 * LocalRemedicalUploadStateChanged. Images (bound tiles) and _localRemedicalRecordImages (source
 * records passed back to the manager) are kept in step by Id. While any tile is uploading, submit,
 * delete and double click are refused with a hint. The delete and submit buttons are visible only
 * when at least one tile exists.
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
    using vCloud.Common.Client.Managers;
    using vCloud.Common.Client.Managers.Interfaces;
    using vCloud.Common.Client.Managers.Interfaces.Data;
    using vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
    using AppManager = vCloud.Common.Client.Managers.AppManager;
    using RelayCommand = vCloud.Common.Client.Common.Commands.RelayCommand;

    public class LocalRemedicalImagesViewModel : ViewModel
    {
        private readonly ILocalExamImageManager _localExamImageManager;
        private readonly IPlatformManager _platformManager;
        private readonly IAccountManager _accountManager;
        private readonly IUIManager _uiManager;
        private bool _isBusy;
        /// <summary>
        /// Source records matching Images by Id; upload and delete requests are built from this
        /// list.
        /// </summary>
        private List<LocalRemedicalRecordImage> _localRemedicalRecordImages;

        /// <summary>
        /// 设置检查记录并清空当前图片数据
        /// </summary>
        /// <param name="examRecord">创建患者信息</param>
        public void Init(ExamRecord examRecord)
        {
            // Refresh and OnSubmit read ExamRecord, so Init has to run before them.
            this.ExamRecord = examRecord;
            // Both lists are cleared together on the UI thread, and Invoke waits until that is
            // done.
            this._platformManager.MainDispatcher.Invoke(() =>
            {
                this.Images.Clear();
                this._localRemedicalRecordImages.Clear();
            });
        }

        /// <summary>
        /// 刷新当前数据
        /// </summary>
        public void Refresh()
        {
            // Runs only when the manager's IsRefresh flag is set, then clears it, so repeated
            // calls do nothing until the flag is set again.
            if (this._localExamImageManager.IsRefresh)
            {
                AppManager.Instance.GetManager<ICreateNewExamManager>().RefreshList(this.ExamRecord.Id);
                this._localExamImageManager.IsRefresh = false;
            }
        }

        /// <summary>
        /// Notifies only on an actual change.
        /// </summary>
        public bool IsBusy
        {
            get => this._isBusy;
            set
            {
                if (this._isBusy != value)
                {
                    this._isBusy = value;
                    this.OnPropertyChanged(() => this.IsBusy);
                }
            }
        }

        public LocalRemedicalImagesViewModel()
        {
            this.Images = new ObservableCollection<LocalRemedicalImageViewModel>();
            this._localRemedicalRecordImages = new List<LocalRemedicalRecordImage>();
            this.DoubleClickImageCommand = new RelayCommand(this.OnExecuteDoubleClickImage);
            this.DeleteCommand = new ButtonCommand(this.OnDelete, @"Delete");
            // Unlike DeleteCommand, no label key is given to the submit button.
            this.SubmitCommand = new ButtonCommand(this.OnSubmit);
            this._platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            this._accountManager = AppManager.Instance.GetManager<IAccountManager>();
            this._uiManager = AppManager.Instance.GetManager<IUIManager>();
            this._localExamImageManager = AppManager.Instance.GetManager<ILocalExamImageManager>();
            this._localExamImageManager.LocalRemedicalImagesCollectionChanged += this.OnImagesChanged;
            // Both subscriptions are removed in DoDispose.
            this._localExamImageManager.LocalRemedicalUploadStateChanged += this.OnUploadStateChanged;
            // The field already defaults to false, so this raises no notification.
            this.IsBusy = false;
        }

        /// <summary>
        /// Raised on the main dispatcher with the double-clicked tile.
        /// </summary>
        public event EventHandler<LocalRemedicalImageViewModel> OnDoubleSelectImage;

        /// <summary>
        /// Raised with true just before the upload request is handed to the manager.
        /// </summary>
        public event EventHandler<bool> OnUpload;

        public ICommand DoubleClickImageCommand { get; }

        public ButtonCommand DeleteCommand { get; }

        public ButtonCommand SubmitCommand { get; }

        public ObservableCollection<LocalRemedicalImageViewModel> Images { get; }

        public ExamRecord ExamRecord { get; set; }

        /// <summary>
        /// 上传按钮
        /// </summary>
        /// <param name="obj">按钮所对应的数据集</param>
        private void OnSubmit(object obj)
        {
            if (this.IsUploading())
            {
                return;
            }

            // Lazy query of selected ids; it is re-run for each record tested on the next line.
            var delteCandidate = this.Images.Where(a => a.IsSelected).Select(a => a.Id);
            var uploadImages = this._localRemedicalRecordImages.Where(a => delteCandidate.Contains(a.Id)).ToList();
            // With no selected tiles matching a record, nothing is uploaded and only a hint is
            // shown.
            if (uploadImages.Count > 0)
            {
                this.OnUpload?.Invoke(this, true);
                // Tiles are not marked busy here; that happens when the manager raises upload
                // state events.
                this._localExamImageManager.UpLoadLocalRemedical(uploadImages, this.ExamRecord);
            }
            else
            {
                this._uiManager.ShowHintMessage("NoImagesSelectedToUpload");
            }
        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="obj">按钮所对应的数据集</param>
        private void OnDelete(object obj)
        {
            if (this.IsUploading())
            {
                return;
            }

            // Count() runs the query once, and Contains below runs it again for each record.
            var candidate = this.Images.Where(a => a.IsSelected).Select(a => a.Id);
            if (candidate.Count() > 0)
            {
                // Synchronous dialog; only OK goes on to delete.
                if (MessageBoxResult.OK == this._uiManager.ShowMessageBox("Warning", @"DeleteSelectedImage", MessageBoxButtonEnum.OKCancel))
                {
                    var deleteImages = this._localRemedicalRecordImages.Where(a => candidate.Contains(a.Id)).ToList();
                    // Tiles leave only when the manager reports the removal through
                    // OnImagesChanged.
                    this._localExamImageManager.DeleteLocalRemedical(deleteImages);
                }
            }
            else
            {
                this._uiManager.ShowHintMessage(@"NoImagesSelectedToDelete");
            }
        }

        /// <summary>
        /// 临床图片上传状态
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">图片上传事件</param>
        private void OnUploadStateChanged(object sender, ConsulationDataUploadEventArgs e)
        {
            // Events for ids that have no tile are ignored.
            var existImage = this.Images.FirstOrDefault(a => a.Id == e.DataId);
            if (existImage != null)
            {
                // A true state only marks the tile as busy. When uploading ends, the tile is free
                // again: an image the server accepted is deleted by the manager and its tile leaves
                // through OnImagesChanged, while one that failed stays for another try.
                existImage.IsUploading = e.IsUploading;
            }
        }

        /// <summary>
        /// 图片集合发生变化时触发
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="args">事件数据</param>
        private void OnImagesChanged(object sender, CollectionChangedArgs<LocalRemedicalRecordImage> args)
        {
            // Removals are handled before additions, so an Id removed and re-added in one event
            // ends up shown.
            if (args.RemovedItems.Any())
            {
                foreach (var item in args.RemovedItems)
                {
                    var existItem = this.Images.FirstOrDefault(x => x.Id == item.Id);
                    if (existItem != null)
                    {
                        // List.Remove matches by the record's Equals, while the tile was found by
                        // Id.
                        this._localRemedicalRecordImages.Remove(item);
                        this._platformManager.MainDispatcher.Invoke(() => this.Images.Remove(existItem));
                    }
                }
            }

            if (args.AddedItems.Any())
            {
                foreach (var item in args.AddedItems)
                {
                    // An Id already shown is skipped, so a repeated add never duplicates a tile.
                    var existItem = this.Images.FirstOrDefault(x => x.Id == item.Id);
                    if (existItem == null)
                    {
                        var imageViewModel = new LocalRemedicalImageViewModel(item);

                        // If the manager's submit cache still holds this Id, the new tile starts
                        // out busy, so an image re-added during its upload stays locked; a null
                        // cache is treated as empty.
                        var existUploadingImage = this._localExamImageManager.localSumbitRemedicalRecordImagesChache?.FirstOrDefault(a => a.Id == imageViewModel.Id);
                        if (existUploadingImage != null)
                        {
                            imageViewModel.IsUploading = true;
                        }

                        // One-based position at the time of adding: with three tiles the new one
                        // gets 4. Numbers are not reassigned later, so after tile 2 of 1, 2, 3 is
                        // removed, the next added tile also gets 3.
                        imageViewModel.Index = this.Images.Count + 1;
                        this._localRemedicalRecordImages.Add(item);
                        this._platformManager.MainDispatcher.Invoke(() => this.Images.Add(imageViewModel));
                    }
                }
            }

            // Button visibility is recomputed after every event, including one that changed
            // nothing.
            this._platformManager.MainDispatcher.Invoke(() =>
            {
                if (this.Images.Count > 0)
                {
                    this.DeleteCommand.IsVisible = true;
                    this.SubmitCommand.IsVisible = true;
                }
                else
                {
                    this.DeleteCommand.IsVisible = false;
                    this.SubmitCommand.IsVisible = false;
                }
            });
        }

        /// <summary>
        /// 查看大图片数据
        /// </summary>
        /// <param name="obj">数据参数</param>
        private void OnExecuteDoubleClickImage(object obj)
        {
            try
            {
                // Double click is refused while any tile is uploading, the same as submit and
                // delete.
                if (this.IsUploading())
                {
                    return;
                }

                // The event is raised on the UI thread, so its handlers run there.
                this._platformManager.MainDispatcher.Invoke(() =>
                {
                    if (obj is LocalRemedicalImageViewModel model)
                    {
                        this.OnDoubleSelectImage?.Invoke(this, model);
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("LocalRmedicalImagesViewModel OnExecuteDoubleClickImage Play Image Video error:{0}", ex));
            }
        }

        /// <summary>
        /// 判断是否有图片正在上传
        /// </summary>
        private bool IsUploading()
        {
            // A single uploading tile is enough to block the action and show the hint.
            var uploadingImages = this.Images.Where(a => a.IsUploading);
            if (uploadingImages != null && uploadingImages.Count() > 0)
            {
                this._uiManager.ShowHintMessage("UploadingImageUnableToOperate");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unsubscribes both handlers before the base disposal runs.
        /// </summary>
        protected override void DoDispose()
        {
            this._localExamImageManager.LocalRemedicalImagesCollectionChanged -= this.OnImagesChanged;
            this._localExamImageManager.LocalRemedicalUploadStateChanged -= this.OnUploadStateChanged;
            base.DoDispose();
        }
    }

    /// <summary>
    /// Tile for one remedical record image; Id, ImageBytes and ConsultationRecordId are read from
    /// the wrapped record on each access.
    /// </summary>
    public class LocalRemedicalImageViewModel : ViewModel
    {
        private LocalRemedicalRecordImage _recordImage;
        private bool _isUploading;
        private bool _isSelected;

        public LocalRemedicalRecordImage RecordImage
        {
            get => this._recordImage;
        }

        public string ConsultationRecordId
        {
            get => this._recordImage.ConsultationRecordId;
        }

        public string Id
        {
            get => this._recordImage.Id;
        }

        public byte[] ImageBytes
        {
            get => this._recordImage.ImageBytes;
        }

        /// <summary>
        /// Assigned by the list view model when the tile is added.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Set from upload state events or from the submit cache when the tile is created; while
        /// any tile has it set, the list refuses user actions.
        /// </summary>
        public bool IsUploading
        {
            get => this._isUploading;
            set
            {
                if (this._isUploading != value)
                {
                    this._isUploading = value;
                    this.OnPropertyChanged(() => this.IsUploading);
                }
            }
        }

        public bool IsSelected
        {
            get => this._isSelected;
            set
            {
                if (this._isSelected != value)
                {
                    this._isSelected = value;
                    this.OnPropertyChanged(() => this.IsSelected);
                }
            }
        }

        public bool IsVideo { get; set; }

        /// <summary>
        /// The record must not be null, since IsVideo is read from it here; unlike the other
        /// values, IsVideo is copied only once.
        /// </summary>
        public LocalRemedicalImageViewModel(LocalRemedicalRecordImage image)
        {
            this._recordImage = image;
            this.IsVideo = image.IsVideo;
        }
    }
}
