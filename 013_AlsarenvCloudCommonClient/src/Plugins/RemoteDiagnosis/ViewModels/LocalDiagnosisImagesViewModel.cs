/*
 * Keeps one observable list of a consultation's pictures and videos in step with the remote
 * diagnosis manager's change events, and opens a detail page when an item is double-clicked. The
 * constructor subscribes three manager events, and DoDispose removes them again. Each handler
 * finds items by Id and edits the list on the main dispatcher. Videos are wrapped as
 * ConsultationRecordImage items flagged IsVideo, so both kinds share the list. Selecting an item
 * updates IsSelectImage, and selecting a video also fills Url with its local file path.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class LocalDiagnosisImagesViewModel:TabItemViewModel
    {
        #region Variable
        /// <summary>
        /// The manager raises the image, video and upload-state events handled below; the handlers
        /// added in the constructor have to be removed in DoDispose.
        /// </summary>
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IPlatformManager _platformManager;
        private readonly IAccountManager _accountManager;
        private ConsultationRecordImageViewModel _selectImage;
        private bool _isSelectImage;
        #endregion

        #region Properties
        /// <summary>
        /// Only the SelectImage setter changes this flag, so it is true exactly while an item is
        /// selected.
        /// </summary>
        public bool IsSelectImage
        {
            get => _isSelectImage;
            set
            {
                if (_isSelectImage != value)
                {
                    _isSelectImage = value;
                    OnPropertyChanged(()=>IsSelectImage);
                }
            }
        }
        /// <summary>
        /// Pictures and videos share this list and are told apart by IsVideo; Id is the key for
        /// duplicate checks, removal and upload-state matches.
        /// </summary>
        public ObservableCollection<ConsultationRecordImageViewModel> Images { get; set; }

        /// <summary>
        /// A null selection clears IsSelectImage. A video selection also resolves Url, while a
        /// picture selection leaves Url at whatever it was before.
        /// </summary>
        public ConsultationRecordImageViewModel SelectImage
        {
            get => _selectImage;
            set
            {
                if (_selectImage != value)
                {
                    _selectImage = value;
                    if (value==null)
                    {
                        IsSelectImage = false;
                    }
                    else
                    {                       
                        IsSelectImage = true;
                        if (value.IsVideo)
                        {
                            Url = GetVideoPath(_selectImage.RecordImage);
                        }                       
                    }
                    OnPropertyChanged(()=>SelectImage);
                }
            }
        }

        /// <summary>
        /// A plain auto-property with no change notification; it is only written when a video is
        /// selected.
        /// </summary>
        public string Url { get; set; }

        public ICommand DoubleClickImageCommand { get; }

        #endregion


        /// <summary>
        /// Managers come from the AppManager singleton, and the subscriptions made here are undone
        /// in DoDispose.
        /// </summary>
        public LocalDiagnosisImagesViewModel()
            : base("ConsultationImage")
        {
            Description = "ConsultationImage";
            Images = new ObservableCollection<ConsultationRecordImageViewModel>();
            DoubleClickImageCommand = new RelayCommand(OnExecuteDoubleClickImage);
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _remoteDiagnosisManager.ConsultationRecordImagesCollectionChanged += OnImagesChanged;
            _remoteDiagnosisManager.ConsulationDataUploadStateChanged += OnUploadStateChanged;
            _remoteDiagnosisManager.ConsultationRecordVideosCollectionChanged+=OnVideosChanged;
        }

        /// <summary>
        /// Nothing happens when no item has e.DataId as its Id; otherwise the flag is set on the
        /// main dispatcher so the item's change notice reaches the view from the UI thread.
        /// </summary>
        private void OnUploadStateChanged(object sender, ConsulationDataUploadEventArgs e)
        {
            var existItem = Images.FirstOrDefault(x => x.Id == e.DataId);
            if (existItem != null)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    existItem.IsUploading = e.IsUploading;
                });

            }
        }

        /// <summary>
        /// With AccountIdFolder "A", record id "R1" and video id "V7", the result is
        /// A/ConsultationRecords/R1/Videos/V7.fvid.
        /// </summary>
        public string GetVideoPath(ConsultationRecordImage video)
        {
            var folder = _platformManager.AccountIdFolder;
            var path = Path.Combine(Path.Combine(folder, "ConsultationRecords"), video.ConsultationRecordId, "Videos");
            return Path.Combine(path, $"{video.Id}.fvid");
        }

        /// <summary>
        /// The video page gets every video item and the picture page every non-video item, so each
        /// can step through its own kind starting at the clicked Id. Failures are logged, and
        /// IsBusy is always reset in finally.
        /// </summary>
        private async void OnExecuteDoubleClickImage(object o)
        {
            try
            {
                IsBusy = true;
                if (o is ConsultationRecordImageViewModel image)
                {
                    if (image.IsVideo)
                    {
                        await AppManager.Instance.GetManager<IUIManager>().ShowPageAsync<ILocalDiagnosisVideoPageViewModel>(new LocalDiagnosisVideoPageViewModel(image.Id, Images.Where(c => c.IsVideo).Select(c => c.RecordImage).ToList()));
                    }
                    else
                    {
                        var account = _accountManager.CurrentAccountDetail;
                        // Stays false without a signed-in account; it becomes true only for a Sub
                        // role with no superior hospitals and a non-empty ReportEditorId.
                        bool isSubmitter = false;
                        if (account != null)
                        {
                            if (account.ConsultationRoleType == ConsultationRoleType.Sub && !account
                                    .HospitalInfo.SuperiorHospitals.Any() && !string.IsNullOrEmpty(account.ReportEditorId))
                            {
                                isSubmitter = true;
                            }
                        }
                        await AppManager.Instance.GetManager<IUIManager>().ShowPageAsync<ILocalDiagnosisImagePageViewModel>(new LocalDiagnosisImagePageViewModel(image.Id, Images.Where(c => !c.IsVideo).Select(c => c.RecordImage).ToList(), isSubmitter));
                    }
                }
            }
            catch (Exception e)
            {
               Logger.WriteLineError( $"Show remote diagnosis image page ex :{e}");
            }
            finally
            {
                IsBusy = false;
            }

        }

        /// <summary>
        /// Removals run before additions. An added item whose Id is already listed is skipped, so
        /// repeated events do not duplicate entries.
        /// </summary>
        private void OnImagesChanged(object sender, CollectionChangedArgs<ConsultationRecordImage> args)
        {
            if (args.RemovedItems.Any())
            {
                foreach (var item in args.RemovedItems)
                {
                    var existItem = Images.FirstOrDefault(x => x.Id == item.Id);

                    if (existItem != null)
                    {
                        //如果删除的当前图片
                        if (existItem.Id == SelectImage?.Id)
                        {
                            // Clearing the selection before the removal also resets IsSelectImage
                            // for the item about to go.
                            SelectImage = null;
                        }

                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            Images.Remove(existItem);
                        });
                    }
                }
            }
            if (args.AddedItems.Any())
            {
                foreach (var item in args.AddedItems)
                {
                    if (Images.FirstOrDefault(x => x.Id == item.Id) == null)
                    {
                        // Index is the 1-based position at the time of adding: with 3 items listed
                        // the new one gets 4. Removals do not renumber the remaining items.
                        var viewModel = new ConsultationRecordImageViewModel(item) {Index = Images.Count + 1};
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            Images.Add(viewModel);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Works the same way as OnImagesChanged, but for videos. Because videos sit in the same
        /// list and are matched by Id, a video whose Id equals any listed item's Id is not added.
        /// </summary>
        private void OnVideosChanged(object sender, CollectionChangedArgs<ConsultationRecordVideo> e)
        {
            if (e.RemovedItems.Any())
            {
                foreach (var item in e.RemovedItems)
                {
                    var existItem = Images.FirstOrDefault(x => x.Id == item.Id);

                    if (existItem != null)
                    {
                        if (existItem.Id == SelectImage?.Id)
                        {
                            SelectImage = null;
                        }
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            Images.Remove(existItem);
                        });
                    }
                }
            }

            if (e.AddedItems.Any())
            {
                foreach (var item in e.AddedItems)
                {
                    if (Images.FirstOrDefault(x => x.Id == item.Id) == null)
                    {
                        // The video's ImageBytes go into the wrapper, so the list shows them like
                        // a picture's bytes.
                        var recordImage=new ConsultationRecordImage(item.Id, item.ImageBytes, item.ConsultationRecordId, item.UserName);
                        
                        var viewModel = new ConsultationRecordImageViewModel(recordImage) {IsVideo = true, Index = Images.Count+1};
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            Images.Add(viewModel);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Detaches all three manager events so the manager no longer calls into this view model
        /// once it is disposed.
        /// </summary>
        protected override void DoDispose()
        {
            _remoteDiagnosisManager.ConsulationDataUploadStateChanged -= OnUploadStateChanged;
            _remoteDiagnosisManager.ConsultationRecordImagesCollectionChanged -= OnImagesChanged;
            _remoteDiagnosisManager.ConsultationRecordVideosCollectionChanged -= OnVideosChanged;
            base.DoDispose();
        }
    }

    /// <summary>
    /// Wraps one ConsultationRecordImage; Id, ImageBytes and ConsultationRecordId read straight
    /// through it, while Submitter is copied once from UserName.
    /// </summary>
    public class ConsultationRecordImageViewModel:ViewModel
    {
        #region Variable
        ConsultationRecordImage _recordImage;
        private bool _isUploading;
        #endregion
        #region Properties

        public ConsultationRecordImage RecordImage => _recordImage;
        public string ConsultationRecordId => _recordImage.ConsultationRecordId;

        public string Id => _recordImage.Id;

        public byte[] ImageBytes => _recordImage.ImageBytes;

        public int Index { get; set; }

        public bool IsVideo { get; set; }
        public string Submitter { get; set; }
        /// <summary>
        /// Raises a change notice only on a real change; OnUploadStateChanged sets it on the main
        /// dispatcher.
        /// </summary>
        public bool IsUploading
        {
            get => _isUploading;
            set
            {
                if (_isUploading != value)
                {
                    _isUploading = value;
                    OnPropertyChanged(() => IsUploading);
                }
            }
        }
        #endregion

        public ConsultationRecordImageViewModel(ConsultationRecordImage image)
        {
            _recordImage = image;
            Submitter = image.UserName;
        }

    }
}
