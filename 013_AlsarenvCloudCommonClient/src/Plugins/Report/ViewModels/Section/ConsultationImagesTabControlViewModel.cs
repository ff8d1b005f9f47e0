/*
 * Keeps one observable list of the consultation record's images and videos from the remote
 * diagnosis manager, both shown through ConsultationImageViewModel with videos flagged IsVideo.
 * The list is filled once at construction and then kept in step through the manager's
 * collection-changed events, with each list change marshalled onto the main dispatcher. Each entry
 * ties its IsSelected to a report element value, either a single FileImageValue or an
 * ImageListElementValue. Toggling an entry writes into that value, and changes to the value update
 * the entry. The tab control view model hosts this one tab and forwards the element value to it.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.IO;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section
{
    /// <summary>
    ///     会诊影像信息tab item viewmodel
    /// </summary>
    public class ConsultationImagesTabItemViewModel : TabItemViewModel
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Last value given to SetReportElementValue, kept so entries added later by the
        /// collection-changed handlers are bound to the same value; null until then.
        /// </summary>
        private Alsaren.vCloud.Report.Shared.Models.IElementValue _elementValue;

        /// <summary>
        ///     影像Collection
        /// </summary>
        public ObservableCollection<ConsultationImageViewModel> Images { get; }

        /// <summary>
        ///     双击图片
        /// </summary>
        public ICommand DoubleClickImageCommand { get; }

        /// <summary>
        ///     构造函数
        /// </summary>
        public ConsultationImagesTabItemViewModel()
            : base("ConsultationImage")
        {
            Images = new ObservableCollection<ConsultationImageViewModel>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            DoubleClickImageCommand = new RelayCommand(OnExecuteDoubleClickImage);
            // The handlers skip Ids already in the list, so an item loaded by Initialize and later
            // reported as added is not listed twice.
            _remoteDiagnosisManager.ConsultationRecordImagesCollectionChanged += OnImagesCollectionChanged;
            _remoteDiagnosisManager.ConsultationRecordVideosCollectionChanged += OnVideosCollectionChanged;
            IsVisible = true;
            Initialize();
        }

        /// <summary>
        /// 设置元素值
        /// </summary>
        public void SetReportElementValue(Alsaren.vCloud.Report.Shared.Models.IElementValue elementValue)
        {
            // The value is stored before the loop so later additions use it, then each current
            // entry recomputes its IsSelected from it.
            _elementValue = elementValue;
            foreach (var image in Images)
                image.SetImageElementValue(elementValue);
        }

        /// <summary>
        /// Opens a viewer for the clicked entry. A video goes to the video page and an image to the
        /// image page, each with the clicked Id and a fresh list of all entries of the same kind in
        /// display order. IsBusy covers the await, is reset in finally, and exceptions are logged.
        /// </summary>
        private async void OnExecuteDoubleClickImage(object o)
        {
            try
            {
                IsBusy = true;
                var imageViewModel = o as ConsultationImageViewModel;
                if (imageViewModel != null)
                {
                    var manager = AppManager.Instance.GetManager<IUIManager>();
                    if (imageViewModel.IsVideo)//如果是视频
                    {
                        var images = new ObservableCollection<Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation.ConsultationRecordImage>();
                        foreach (var consultationRecordImage in Images.Where(c => c.IsVideo))
                        {
                            images.Add(new Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation.ConsultationRecordImage
                            (consultationRecordImage.Id, consultationRecordImage.ImageBytes, consultationRecordImage.ConsultationRecordId, consultationRecordImage.Submitter));
                        }

                        var viewModel = new LocalDiagnosisVideoPageViewModel(imageViewModel.Id, images);
                        await manager.ShowPageAsync<ILocalDiagnosisVideoPageViewModel>(viewModel, true);
                    }
                    else
                    {
                        // Image entries are rebuilt with an empty record id, whereas the video
                        // branch passes each entry's ConsultationRecordId.
                        var images = new ObservableCollection<Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation.ConsultationRecordImage>();
                        foreach (var consultationRecordImage in Images.Where(i => !i.IsVideo))
                        {
                            images.Add(new Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation.ConsultationRecordImage
                            (consultationRecordImage.Id, consultationRecordImage.ImageBytes,string.Empty, consultationRecordImage.Submitter));
                        }

                        var viewModel = new LocalDiagnosisImagePageViewModel(imageViewModel.Id, images, false);
                        await manager.ShowPageAsync<ILocalDiagnosisImagePageViewModel>(viewModel);
                    }
                }
            }
            catch (Exception e)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError($"Show remote diagnosis image page ex:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void Initialize()
        {
            // Images are loaded before videos, so 3 images and 2 videos get Index 1–3 and 4–5.
            // Each add runs synchronously on the main dispatcher because Images is bound to the
            // UI, and Count is read inside that call.
            foreach (var image in _remoteDiagnosisManager.ConsultationRecordImages)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    Images.Add(new ConsultationImageViewModel(image) { Index = Images.Count + 1 });
                });
            }
            foreach (var video in _remoteDiagnosisManager.ConsultationRecordVideos)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    // A video is wrapped as a ConsultationRecordImage with its UserName as
                    // submitter, so both kinds share one view model type and only IsVideo tells
                    // them apart.
                    var image = new Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation.ConsultationRecordImage
                        (video.Id, video.ImageBytes, video.ConsultationRecordId, video.UserName);
                    Images.Add(new ConsultationImageViewModel(image) { IsVideo = true, Index = Images.Count + 1 });
                });
            }
        }

        private void OnImagesCollectionChanged(object sender, CollectionChangedArgs<Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation.ConsultationRecordImage> e)
        {
            // Removals are applied before additions and matched by Id; an Id not in the list is
            // ignored, and the remaining entries keep their Index values.
            foreach (var image in e.RemovedItems)
            {
                var removedImage = Images.FirstOrDefault(i => i.Id == image.Id);
                if (removedImage != null)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        Images.Remove(removedImage);
                    });
                }
            }

            foreach (var image in e.AddedItems)
            {
                // An added Id already in the list is skipped; images and videos share the list, so
                // a video with the same Id also blocks it. A new entry is bound to the stored
                // element value before insertion and gets Index = Count + 1, so 4 when three
                // entries exist.
                var existImage = Images.FirstOrDefault(i => i.Id == image.Id);
                if (existImage == null)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        var viewModel = new ConsultationImageViewModel(image);
                        viewModel.SetImageElementValue(_elementValue);
                        viewModel.Index = Images.Count + 1;
                        Images.Add(viewModel);
                    });
                }
            }
        }

        /// <summary>
        /// Same removal-then-addition flow as for images, except each added video is wrapped as a
        /// ConsultationRecordImage and flagged IsVideo before binding.
        /// </summary>
        private void OnVideosCollectionChanged(object sender, CollectionChangedArgs<ConsultationRecordVideo> e)
        {
            foreach (var video in e.RemovedItems)
            {
                var removedVideo = Images.FirstOrDefault(i => i.Id == video.Id);
                if (removedVideo != null)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        Images.Remove(removedVideo);
                    });
                }
            }

            foreach (var video in e.AddedItems)
            {
                var existImage = Images.FirstOrDefault(i => i.Id == video.Id);
                if (existImage == null)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        var viewModel =
                            new ConsultationImageViewModel(new Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation.ConsultationRecordImage(video.Id, video.ImageBytes, video.ConsultationRecordId, video.UserName))
                            { IsVideo = true };
                        viewModel.SetImageElementValue(_elementValue);
                        viewModel.Index = Images.Count + 1;
                        Images.Add(viewModel);
                    });
                }
            }
        }

        protected override void DoDispose()
        {
            // Both manager events are detached so the manager stops calling into this tab.
            _remoteDiagnosisManager.ConsultationRecordImagesCollectionChanged -= OnImagesCollectionChanged;
            _remoteDiagnosisManager.ConsultationRecordVideosCollectionChanged -= OnVideosCollectionChanged;

            base.DoDispose();
        }
    }

    /// <summary>
    ///     会诊影像viewmodel
    /// </summary>
    public class ConsultationImageViewModel : ViewModel
    {
        /// <summary>
        /// The element value this entry's selection mirrors; replaced only through
        /// SetImageElementValue.
        /// </summary>
        private Alsaren.vCloud.Report.Shared.Models.IElementValue _elementValue;
        private bool _isSelected;

        /// <summary>
        ///     影像Bytes
        /// </summary>
        public byte[] ImageBytes { get; }

        /// <summary>
        ///     是否被选中
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            // A real change from the view is first written into the bound element value, then
            // announced; an equal value does nothing. Syncing from the element assigns _isSelected
            // directly instead, so reading the element never writes back into it.
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnIsSelectedChanged();
                    OnPropertyChanged(() => IsSelected);
                }
            }
        }

        /// <summary>
        /// Image Id
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// 记录Id
        /// </summary>
        public string ConsultationRecordId { get; }

        /// <summary>
        ///     影像序号
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 是否为视频
        /// </summary>
        public bool IsVideo { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string Submitter { get; set; }

        /// <summary>
        /// Copies id, bytes, record id and user name from the record; IsVideo and Index are left to
        /// the caller.
        /// </summary>
        public ConsultationImageViewModel(
            Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation.ConsultationRecordImage consultationRecordImage)
        {
            Id = consultationRecordImage.Id;
            ImageBytes = consultationRecordImage.ImageBytes;
            ConsultationRecordId = consultationRecordImage.ConsultationRecordId;
            Submitter = consultationRecordImage.UserName;
        }

        /// <summary>
        /// Handlers on the previous value are removed first, then IsSelected is recomputed from the
        /// new value and announced even if unchanged. A FileImageValue selects the entry when its
        /// resolved name equals Id, a list when any file entry resolves to Id, and null or any
        /// other kind clears it.
        /// </summary>
        public void SetImageElementValue(Alsaren.vCloud.Report.Shared.Models.IElementValue imageElementValue)
        {
            if (_elementValue != null)
            {
                _elementValue.ValueChanged -= OnElementValueChanged;
            }
            if (_elementValue is ImageListElementValue previousListValue)
            {
                previousListValue.ListValueChanged -= OnImageListElementValueCollectionChanged;
            }

            _elementValue = imageElementValue;
            if (_elementValue is FileImageValue fileImageValue)
            {
                var text = GetImageName(fileImageValue);
                _isSelected = Id == text;
                OnPropertyChanged(() => IsSelected);

                // Subscribes on every call; handlers on the previously bound value are detached
                // above, so only the current value stays attached.
                _elementValue.ValueChanged += OnElementValueChanged;
            }
            else if (_elementValue is ImageListElementValue imageListElementValue)
            {
                var fileElements = imageListElementValue.Value.OfType<FileImageValue>();
                _isSelected = fileElements.Any(i => GetImageName(i) == Id);
                OnPropertyChanged(() => IsSelected);

                imageListElementValue.ListValueChanged += OnImageListElementValueCollectionChanged;
            }
            else
            {
                _isSelected = false;
                OnPropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// The event arguments are not inspected; selection is recomputed from the whole list, so
        /// changes made by other entries are reflected here.
        /// </summary>
        private void OnImageListElementValueCollectionChanged(object sender, CollectionChangedArgs<IImageElementValue> e)
        {
            if (_elementValue is ImageListElementValue imageListElementValue)
            {
                var fileElements = imageListElementValue.Value.OfType<FileImageValue>();
                _isSelected = fileElements.Any(i => GetImageName(i) == Id);
                OnPropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// For a list, selecting appends a new FileImageValue with Id and the bytes; deselecting
        /// removes the first file entry whose raw Value or resolved name equals Id, or nothing if
        /// none matches. For a single FileImageValue, the bytes and Id are stored or cleared to
        /// null and an empty string. With no bound value nothing is written.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            if (_elementValue is ImageListElementValue imageListElementValue)
            {
                if (IsSelected)
                {
                    imageListElementValue.AddValue(new FileImageValue(Id)
                    {
                        ImageBuffer = new ByteBuffer(ImageBytes)
                    });
                }
                else
                {
                    var imageValue = imageListElementValue.Value.OfType<FileImageValue>().FirstOrDefault(v => v.Value == Id || GetImageName(v) == Id);
                    if (imageValue != null)
                        imageListElementValue.RemoveValue(imageValue);
                }
            }

            if (_elementValue is FileImageValue fileImageValue)
            {
                if (IsSelected)
                {
                    fileImageValue.ImageBuffer = new ByteBuffer(ImageBytes);
                    fileImageValue.Value = Id;
                }
                else
                {
                    fileImageValue.ImageBuffer = null;
                    fileImageValue.Value = string.Empty;
                }
            }
        }

        /// <summary>
        /// Maps the stored Value through ImageMappingManager; when that yields null or empty the
        /// raw Value is returned, so an unmapped Value is compared to Id as it stands.
        /// </summary>
        private string GetImageName(FileImageValue fileImageValue)
        {
            var text = Managers.Report.ImageMappingManager.GetImageName(fileImageValue.Value);
            if (string.IsNullOrEmpty(text))
                text = fileImageValue.Value;
            return text;
        }

        /// <summary>
        /// Selection is re-derived from the sender rather than from _elementValue.
        /// </summary>
        private void OnElementValueChanged(object sender, EventArgs e)
        {
            if (sender is FileImageValue fileImageValue)
            {
                var text = GetImageName(fileImageValue);
                _isSelected = Id == text;
                OnPropertyChanged(() => IsSelected);
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Only the element value from the most recent SetImageElementValue call is still
            // subscribed; earlier values were detached when it was set.
            if (_elementValue != null)
                _elementValue.ValueChanged -= OnElementValueChanged;

            if (_elementValue is ImageListElementValue imageListElementValue)
                imageListElementValue.ListValueChanged -= OnImageListElementValueCollectionChanged;
        }
    }

    /// <summary>
    /// 报告影像信息viewmodel
    /// </summary>
    public class ConsultationReportImagesTabControlViewModel : TabControlViewModel
    {

        /// <summary>
        /// 影像信息viewmodel
        /// </summary>
        public ConsultationImagesTabItemViewModel ImagesTabItemViewModel { get; }

        /// <summary>
        /// 是否显示视频tab
        /// </summary>
        public bool IsShowVideoTab
        {
            get => _isShowVideoTab;
            set
            {
                if (_isShowVideoTab != value)
                {
                    // Notifies only on a real change; the backing field starts as true.
                    _isShowVideoTab = value;
                    OnPropertyChanged(() => IsShowVideoTab);
                }
            }
        }

        /// <summary>
        /// 是否显示视频tab
        /// </summary>
        private bool _isShowVideoTab = true;


        /// <summary>
        /// 构造函数
        /// </summary>
        public ConsultationReportImagesTabControlViewModel(bool isReportEditor = false)
        {
            ImagesTabItemViewModel = new ConsultationImagesTabItemViewModel();
            // The only tab added here is the consultation images tab.
            TabItems.Add(ImagesTabItemViewModel);
        }

        /// <summary>
        /// 根据elementValue 设置选中状态
        /// </summary>
        /// <param name="elementValue"></param>
        public void UpdateSelectedStates(Alsaren.vCloud.Report.Shared.Models.IElementValue elementValue)
        {
            // Selection is driven by the element value, so forwarding it rebinds every image entry
            // and recomputes each IsSelected.
            ImagesTabItemViewModel.SetReportElementValue(elementValue);
        }
    }
}
