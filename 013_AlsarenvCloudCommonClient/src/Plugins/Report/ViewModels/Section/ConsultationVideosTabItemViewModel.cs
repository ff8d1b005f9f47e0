/*
 * Keeps a tab's list of consultation video thumbnails in step with the remote diagnosis manager,
 * and ties each thumbnail's selection to a report image value. On construction the tab copies the
 * manager's current videos. After that it follows the manager's collection-changed event, adding
 * and removing view models on the main dispatcher. SetReportElementValue hands one element value
 * to every thumbnail. Each ConsultationVideoViewModel works out IsSelected from that value and
 * writes selection changes back into it, either as a single FileImageValue or as an entry in an
 * ImageListElementValue. Dispose detaches the event handlers so the manager and the element values
 * stop referencing disposed view models.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Managers.Report;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section
{
    public class ConsultationVideosTabItemViewModel : TabItemViewModel
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Report value last passed to SetReportElementValue. It is null until then, and videos
        /// added later are bound to it so they start with the right selection.
        /// </summary>
        private IElementValue _elementValue;
        public ObservableCollection<ConsultationVideoViewModel> Videos { get; }
        public ConsultationVideosTabItemViewModel()
            : base("Video")
        {
            this.Videos = new ObservableCollection<ConsultationVideoViewModel>();
            this._platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            this._remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            this.DoubleClickImageCommand = new RelayCommand(new Action<object>(this.OnExecuteDoubleClickImage), null);
            this._remoteDiagnosisManager.ConsultationRecordVideosCollectionChanged += new EventHandler<CollectionChangedArgs<ConsultationRecordVideo>>(this.OnVideosCollectionChanged);
            // Initialize runs while _elementValue is still null, so the first videos stay
            // unselected until SetReportElementValue is called.
            this.Initialize();
        }

        
        public global::System.Windows.Input.ICommand DoubleClickImageCommand { get; }

        private async void OnExecuteDoubleClickImage(object o)
        {
            try
            {
                this.IsBusy = true;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Show remote diagnosis video page ex :{0}", ex));
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Stores the value before rebinding so that videos arriving later through
        /// OnVideosCollectionChanged bind to it too. Rebinding each existing video recomputes its
        /// IsSelected without writing anything back into the value.
        /// </summary>
        public void SetReportElementValue(IElementValue elementValue)
        {
            this._elementValue = elementValue;
            foreach (var item in this.Videos)
            {
                item.SetImageElementValue(elementValue);
            }
        }

        private void Initialize()
        {
            // Reads the manager's current list once; later changes reach this tab only through
            // OnVideosCollectionChanged.
            var sourceWorkSheets = _remoteDiagnosisManager.ConsultationRecordVideos;

            // 第一次，直接新增即可
            foreach (var video in sourceWorkSheets)
            {
                // Marshalled onto the main dispatcher, as every change to Videos in this class is.
                this._platformManager.MainDispatcher.Invoke(() =>
                {
                    this.Videos.Add(new ConsultationVideoViewModel(video));
                });
            }
        }

        /// <summary>
        /// Removals are applied before additions, and both match by Id. A removed Id with no view
        /// model here is ignored, and an added Id already present is skipped, so duplicates are
        /// never added.
        /// </summary>
        private void OnVideosCollectionChanged(object sender, CollectionChangedArgs<ConsultationRecordVideo> e)
        {
            foreach (var video in e.RemovedItems)
            {
                var removedVideo = this.Videos.FirstOrDefault(i => i.Id == video.Id);
                if (removedVideo != null)
                {
                    this._platformManager.MainDispatcher.Invoke(() => { this.Videos.Remove(removedVideo); });
                }
            }
            foreach (var video in e.AddedItems)
            {
                if (this.Videos.FirstOrDefault(i => i.Id == video.Id) == null)
                {
                    this._platformManager.MainDispatcher.Invoke(() =>
                    {
                        var videoViewModel = new ConsultationVideoViewModel(video);
                        // New videos take the current element value so their IsSelected matches
                        // the report at once. If none has been set yet, SetImageElementValue(null)
                        // leaves them unselected with no subscription.
                        videoViewModel.SetImageElementValue(this._elementValue);
                        this.Videos.Add(videoViewModel);
                    });
                }
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // A new delegate with the same target and method compares equal, so this removes the
            // handler attached in the constructor.
            this._remoteDiagnosisManager.ConsultationRecordVideosCollectionChanged -= new EventHandler<CollectionChangedArgs<ConsultationRecordVideo>>(this.OnVideosCollectionChanged);
        }
    }

    /// <summary>
    /// One video thumbnail whose IsSelected reflects whether its Id is among the image names held
    /// by the bound report value.
    /// </summary>
    public class ConsultationVideoViewModel : ViewModel
    {
        /// <summary>
        /// The bound report value. Its handlers must be detached before it is replaced or the
        /// object is disposed, as SetImageElementValue and DoDispose do.
        /// </summary>
        private IElementValue _elementValue;
        private bool _isSelected = false;
        public byte[] ImageBytes { get; }
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            // Setting the property writes the change into the element value before notifying. Code
            // that syncs from the element value assigns _isSelected directly instead, so nothing
            // is written back.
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

        public string Id { get; }

        public string ConsultationRecordId { get; }

        public ConsultationVideoViewModel(ConsultationRecordVideo consultationRecordImage)
        {
            Id = consultationRecordImage.Id;
            ImageBytes = consultationRecordImage.ImageBytes;
            ConsultationRecordId = consultationRecordImage.ConsultationRecordId;
        }

        public void SetImageElementValue(IElementValue imageElementValue)
        {
            // Detaches from the old value before rebinding, so repeated calls leave no stale
            // handlers pointing at this view model.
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
                var imageName = GetImageName(fileImageValue);
                // Assigns the field, not the property, so binding does not run OnIsSelectedChanged
                // and overwrite the report value.
                _isSelected = (Id == imageName);
                OnPropertyChanged(() => IsSelected);
                // Subscribes on every call; handlers on the previously bound value are detached
                // above, so only the current value stays attached.
                _elementValue.ValueChanged += OnElementValueChanged;
            }
            // ImageListElementValue作为图片值
            else if (_elementValue is ImageListElementValue imageListElementValue)
            {
                // Selected when any FileImageValue in the list maps to this Id; OfType skips other
                // IImageElementValue kinds.
                var images = imageListElementValue.Value.OfType<FileImageValue>();
                _isSelected = images.Any(i =>
                {
                    var imageName = GetImageName(i);
                    return imageName == Id;
                });
                OnPropertyChanged(() => IsSelected);
                imageListElementValue.ListValueChanged += OnImageListElementValueCollectionChanged;
            }
            else
            {
                // A null value or any other kind leaves the video unselected and subscribed to
                // nothing.
                _isSelected = false;
                OnPropertyChanged(() => IsSelected);
            }
        }

        private void OnImageListElementValueCollectionChanged(object sender, CollectionChangedArgs<IImageElementValue> e)
        {
            // Recomputes from the whole list rather than from the event's added or removed items,
            // so the result holds whatever the change was.
            var imageListElementValue = _elementValue as ImageListElementValue;
            if (imageListElementValue != null)
            {
                var images = imageListElementValue.Value.OfType<FileImageValue>();
                _isSelected = images.Any(i =>
                {
                    var imageName = GetImageName(i);
                    return imageName == Id;
                });
                OnPropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// Pushes a selection change into the bound value. For a list, selecting appends a new
        /// FileImageValue named by Id with the video bytes, and deselecting removes the first file
        /// entry whose raw Value or mapped name equals Id. For a single FileImageValue, selecting
        /// stores Id and the bytes, and deselecting clears them to an empty string and a null
        /// buffer.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            // ImageListElementValue作为图片值
            if (_elementValue is ImageListElementValue imageListElementValue)
            {
                if (IsSelected)
                {
                    imageListElementValue.AddValue(new FileImageValue(Id)
                    {
                        ImageBuffer = new Alsaren.IUS.Common.IO.ByteBuffer(ImageBytes)
                    });
                }
                else
                {
                    var image = imageListElementValue.Value.OfType<FileImageValue>()
                        .FirstOrDefault(v => (v.Value == Id || GetImageName(v) == Id));
                    if (image != null)
                    {
                        imageListElementValue.RemoveValue(image);
                    }
                }
            }

            if (_elementValue is FileImageValue fileImageValue)
            {
                if (IsSelected)
                {
                    fileImageValue.ImageBuffer = new Alsaren.IUS.Common.IO.ByteBuffer(ImageBytes);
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
        /// Resolves a stored Value through ImageMappingManager and falls back to the raw Value when
        /// the mapping yields null or empty, so an unmapped Value is compared against Id as it
        /// stands.
        /// </summary>
        private string GetImageName(FileImageValue fileImageValue)
        {
            var imageName = ImageMappingManager.GetImageName(fileImageValue.Value);
            if (string.IsNullOrEmpty(imageName))
            {
                imageName = fileImageValue.Value;
            }

            return imageName;
        }

        private void OnElementValueChanged(object sender, EventArgs e)
        {
            // Only FileImageValue senders are handled. The sender's current Value decides
            // selection, so when it changes every bound video recomputes and only those whose Id
            // matches stay selected.
            if (sender is FileImageValue fileImageValue)
            {
                var imageName = GetImageName(fileImageValue);
                _isSelected = (Id == imageName);
                OnPropertyChanged(() => IsSelected);
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();

            // Detaches both possible handlers; the ListValueChanged one only exists when the bound
            // value is a list.
            if (_elementValue != null)
            {
                _elementValue.ValueChanged -= OnElementValueChanged;
            }

            if (_elementValue is ImageListElementValue imageListElementValue)
            {
                imageListElementValue.ListValueChanged -= OnImageListElementValueCollectionChanged;
            }
        }
    }
}
