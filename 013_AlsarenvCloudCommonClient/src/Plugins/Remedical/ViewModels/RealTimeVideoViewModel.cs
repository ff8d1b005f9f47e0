/*
 * Backs a modal real-time video page. It forwards live frames from the real-time video manager to
 * its own subscribers, and it shows a local image or recorded video that the user double-selects
 * in the child image list. The constructor wires the frame, selection and upload events.
 * StartRtmpPush adds the mode-state and refresh handlers and starts the status watcher, and
 * OnExecuteClose removes those handlers and stops it. The shown item is cleared when a push
 * starts, when an upload is raised, or when the shown item's upload state changes.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using System.Linq.Expressions;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Models;
using System.IO;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Managers;


namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class RealTimeVideoViewModel : Alsaren.IUS.Common.Client.ViewModels.ModalPageViewModel, IRealTimeVideoViewModel
    {
        private readonly IRealTimeVideoManager _realTimeVideoManager;
        private readonly IPlatformManager _platformManager;
        private readonly IUIManager _uIManager;
        /// <summary>
        /// Id of the item on display, or an empty string when nothing is shown; it is compared with
        /// DataId in OnUploadStateChanged.
        /// </summary>
        private string ShowImageId;
        public event EventHandler<VideoFrameData> VideoFrameReceived;
        public event EventHandler<bool> CloseAcquisitionNotice;
        public LocalRemedicalImagesViewModel LocalRemedicalImagesViewModle { get; private set; }
        public ButtonCommand CloseShowImage { get; }

        private ExamRecord _examRecord;
        /// <summary>
        /// A null value is ignored, so an earlier record stays in place.
        /// </summary>
        public ExamRecord ExamRecord
        {
            get => _examRecord;
            set
            {
                if (value != null)
                {
                    _examRecord = value;
                }
            }
        }

        private LocalAcquisitionModePromptViewModel localAcquisitionModePromptViewModel;

        private ILocalExamImageManager _localExamImageManager;

        private string _folder;

        private string _url;
        public string Url
        {
            get => _url;
            set
            {
                if (_url != value)
                {
                    _url = value;
                    OnPropertyChanged(() => Url);
                }
            }
        }

        private byte[] _imageBytes;

        public byte[] ImageBytes
        {
            get => _imageBytes;
            set
            {
                if (_imageBytes != value)
                {
                    _imageBytes = value;
                    OnPropertyChanged(() => ImageBytes);
                }
            }
        }

        private bool _isShowVideo;


        public bool IsShowVideo
        {
            get => _isShowVideo;
            set
            {
                if (_isShowVideo != value)
                {
                    _isShowVideo = value;
                    OnPropertyChanged(() => IsShowVideo);
                }
            }
        }

        private bool _isShowImage;
        public bool IsShowImage
        {
            get => _isShowImage;
            set
            {
                if (_isShowImage != value)
                {
                    _isShowImage = value;
                    OnPropertyChanged(() => IsShowImage);
                }
            }
        }

        /// <summary>
        /// The frame, selection and upload-state handlers attached here are not removed in
        /// OnExecuteClose. They stay attached across closes, unlike the ones added in
        /// StartRtmpPush.
        /// </summary>
        public RealTimeVideoViewModel()
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _realTimeVideoManager = AppManager.Instance.GetManager<IRealTimeVideoManager>();
            LocalRemedicalImagesViewModle = new LocalRemedicalImagesViewModel();
            _realTimeVideoManager.VideoFrameReceived += OnVideoFrameReceived;
            LocalRemedicalImagesViewModle.OnUpload += OnUpload;
            LocalRemedicalImagesViewModle.OnDoubleSelectImage += OnDoubleSelectImage;
            _localExamImageManager = AppManager.Instance.GetManager<ILocalExamImageManager>();
            _localExamImageManager.LocalRemedicalUploadStateChanged += OnUploadStateChanged;
            _uIManager = AppManager.Instance.GetManager<IUIManager>();
            // Root for recorded videos. For an account folder "A" it gives "A/RealTimeRecords",
            // and OnDoubleSelectImage builds paths under it.
            _folder = Path.Combine(_platformManager.AccountIdFolder, "RealTimeRecords");
            CloseShowImage = new ButtonCommand(OnCloseShowImage);
            IsShowImage = false;
            ShowImageId = "";
        }
        /// <summary>
        /// Acts only when the state is false. It raises CloseAcquisitionNotice first, then does the
        /// prompt work through MainDispatcher.Invoke. The prompt is fetched and hooked to close
        /// this page only once; later calls reuse it, mark it failed and show it again.
        /// </summary>
        private void OnLocalMiningModeStateReceived(object sender, bool e)
        {
            if (!e)
            {
                CloseAcquisitionNotice?.Invoke(this, true);
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    if (localAcquisitionModePromptViewModel == null)
                    {
                        localAcquisitionModePromptViewModel = LocalAcquisitionModePromptViewModel.Instance();
                        localAcquisitionModePromptViewModel.OnIsCloseRealTimeVideoViewModel += OnIsCloseRealTimeVideoViewModel;
                    }
                    localAcquisitionModePromptViewModel.PromptFailed();
                    _uIManager.ShowPage<Remedical.Interfaces.ILocalAcquisitionModePromptViewModel>(localAcquisitionModePromptViewModel);
                });
            }
        }

        private void OnUpload(object sender, bool e)
        {
            OnCloseShowImage(null);
        }

        private void OnUploadStateChanged(object sender, ConsulationDataUploadEventArgs e)
        {
            // Closes the view only when the event concerns the item currently shown.
            if (ShowImageId == e.DataId)
            {
                OnCloseShowImage(null);
            }
        }


        /// <summary>
        /// ImageBytes is not cleared, so the last image's bytes stay until another image is
        /// selected.
        /// </summary>
        private void OnCloseShowImage(object obj)
        {
            IsShowImage = false;
            ShowImageId = "";
            Url = null;
        }


        public void Init(ExamRecord examRecord)
        {
            ExamRecord = examRecord;
            LocalRemedicalImagesViewModle.Init(examRecord);
        }

        private void OnDoubleSelectImage(object sender, LocalRemedicalImageViewModel e)
        {
            IsShowImage = true;
            ShowImageId = e.Id;
            // Videos are read from disk by path. For ConsultationRecordId "c1" and Id "v9", the
            // path is _folder/c1/Videos/v9.vid.
            if (e.IsVideo)
            {
                Url = Path.Combine(_folder, e.ConsultationRecordId, "Videos", e.Id + ".vid");
                IsShowVideo = true;
            }
            else
            {
                ImageBytes = e.ImageBytes;
                IsShowVideo = false;
            }
        }

        private void OnRefreshCaseHappened(object sender, RefreshStatus e)
        {
            // Other statuses leave IsBusy unchanged. The next video frame clears it in
            // OnVideoFrameReceived.
            if (e == RefreshStatus.StartLiving || e == RefreshStatus.WaitingToLoad)
            {
                IsBusy = true;
            }
        }

        private void OnIsCloseRealTimeVideoViewModel(object sender, bool e)
        {
            OnExecuteClose(null);
        }

        /// <summary>
        /// Clears any shown item so the live view is visible. Handlers are added on each call, so
        /// calling this twice without a close attaches them twice.
        /// </summary>
        public void StartRtmpPush()
        {
            OnCloseShowImage(null);
            _realTimeVideoManager.LocalMiningModeStateReceived += OnLocalMiningModeStateReceived;
            _realTimeVideoManager.RealTimeStatusWatcher.RefreshCaseHappened += OnRefreshCaseHappened;
            _realTimeVideoManager.RealTimeStatusWatcher.Start();
        }

        /// <summary>
        /// Once a prompt has been created, the field keeps it. Every later frame then executes its
        /// ConfirmCommand, so a live frame dismisses the failure prompt.
        /// </summary>
        private void OnVideoFrameReceived(object sender, VideoFrameData e)
        {
            VideoFrameReceived?.Invoke(this, e);
            if (localAcquisitionModePromptViewModel != null)
            {
                localAcquisitionModePromptViewModel.ConfirmCommand.Execute(null);
            }
            IsBusy = false;
        }

        /// <summary>
        /// Undoes StartRtmpPush's subscriptions and stops the watcher. It refreshes the image list
        /// before the base close runs.
        /// </summary>
        protected override void OnExecuteClose(object o)
        {
            _realTimeVideoManager.LocalMiningModeStateReceived -= OnLocalMiningModeStateReceived;
            _realTimeVideoManager.RealTimeStatusWatcher.RefreshCaseHappened -= OnRefreshCaseHappened;
            _realTimeVideoManager.RealTimeStatusWatcher.Stop();
            LocalRemedicalImagesViewModle.Refresh(); 
            base.OnExecuteClose(o);
        }

        /// <summary>
        /// Created when the type is first used. The constructor then looks up managers from
        /// AppManager.Instance, so they must be registered by that time.
        /// </summary>
        public static RealTimeVideoViewModel m_RealTimeVideoViewModel = new RealTimeVideoViewModel();
    }
}
