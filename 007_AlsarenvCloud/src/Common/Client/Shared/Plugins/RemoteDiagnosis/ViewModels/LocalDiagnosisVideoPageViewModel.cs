/*
 * Shows one consultation record video at a time from a list shared with the caller, and saves
 * captured frames as images. The constructor finds the starting video by id, loads it through
 * SetVideoInfo and sets button visibility. Previous and Next move _currentIndex and reload through
 * ChangeVideo. AddCaptureImage picks a file name that is unused under the account's
 * ConsultationRecords folder and hands the frame to the remote diagnosis manager. The
 * _consultationRecordId set by SetVideoInfo decides which record a capture belongs to.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels {
    public class LocalDiagnosisVideoPageViewModel : BasePageViewModel, ILocalDiagnosisVideoPageViewModel {
        private readonly IPlatformManager _platformManager;
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IUIManager _uiManager;
        private string _url;
        private string _description;
        private string _title;
        private bool _isCaptureEnabled = true;
        private byte[] _posterBytes;
        /// <summary>
        /// This is the position of the shown video in Videos. It is -1 when the constructor's id is
        /// not found.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// This is the record id of the shown video. AddCaptureImage saves nothing while it is
        /// empty.
        /// </summary>
        private string _consultationRecordId;
        private string _folder;


        public bool IsCaptureEnabled {
            get => _isCaptureEnabled;
            set {
                if (_isCaptureEnabled == value) return;
                _isCaptureEnabled = value;
                OnPropertyChanged(() => IsCaptureEnabled);
            }
        }
        /// <summary>
        /// Unlike Title, this setter raises a notification even when the value is unchanged.
        /// </summary>
        public string Url {
            get => _url;
            set {
                _url = value;
                OnPropertyChanged(() => Url);
            }
        }

        public string Title {
            get => _title;
            set {
                if (_title == value) return;
                _title = value;
                OnPropertyChanged(() => Title);
            }
        }

        public byte[] PosterBytes {
            get => _posterBytes;
            set {
                _posterBytes = value;
                OnPropertyChanged(() => PosterBytes);
            }
        }

        public string VideoId { get; set; }

        /// <summary>
        /// The caller's collection instance is kept, so additions and removals made by its owner
        /// appear here.
        /// </summary>
        public ObservableCollection<ConsultationRecordVideo> Videos { get; }

        public ButtonCommand PreviousCommand { get; }
        public ButtonCommand NextCommand { get; }

        public LocalDiagnosisVideoPageViewModel(string id,
            ObservableCollection<ConsultationRecordVideo> videos) {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            PreviousCommand = new ButtonCommand(OnPreviousImage, "视频_上一个");
            NextCommand = new ButtonCommand(OnNextImage, "视频_下一个");
            _folder = Path.Combine(_platformManager.AccountIdFolder, "ConsultationRecords");
            Title = "";
            Videos = videos;
            var item = Videos.FirstOrDefault(a => a.Id == id);
            // When the id is missing, item is null and IndexOf gives -1. No video info is loaded,
            // and Previous stays visible because -1 is not 0.
            _currentIndex = Videos.IndexOf(item);
            if (item != null) {
                SetVideoInfo(item);
            }

            SetButtonVisible();
        }

        public void AddCaptureImage(byte[] data) {
            try {
                // Capture is disabled for the whole call and turned back on in finally, including
                // after the early returns.
                IsCaptureEnabled = false;
                var selectImage = _remoteDiagnosisManager.SelectedConsultationRecord?.Id;
                // The folder is <root>/<selected record id>/Images. The record comes from the
                // manager's selection, which can differ from the record of the shown video.
                var folder = Path.Combine(_folder,
                    selectImage,
                    "Images");

                // Without a selected record, the method returns before any folder is created.
                if (string.IsNullOrEmpty(selectImage)) return;
                if (!Directory.Exists(folder)) {
                    Directory.CreateDirectory(folder);
                }
                
                var fileCount = Directory.GetFiles(folder);

                // Name is today's date plus the existing file count plus one, two digits minimum:
                // with 4 files on 20240105 it becomes "2024010505". The count covers all days, not
                // only today. The count steps on while that name is already taken.
                var count = fileCount.Length + 1;
                var imageName = DateTime.Now.ToString("yyyyMMdd") + count.ToString("D2");
                // The folder of the shown video's record is checked as well, so the name is unused
                // in both places. With no current record, the same folder is checked twice.
                var recordFolder = string.IsNullOrEmpty(_consultationRecordId) ? folder : Path.Combine(_folder, _consultationRecordId, "Images");
                while (ImageNameExists(folder, imageName) || ImageNameExists(recordFolder, imageName)) {
                    count++;
                    imageName = DateTime.Now.ToString("yyyyMMdd") + count.ToString("D2");
                }
                
                // Empty data or a missing record id stops here, after the folder is created but
                // before anything is saved. The image is tied to the shown video's record.
                if (data.Length == 0 || string.IsNullOrEmpty(_consultationRecordId)) return;
                var image = new ConsultationRecordImage(imageName, data,_consultationRecordId) {FileExtension = ".bmp"};
                _remoteDiagnosisManager.AddCaptureConsultationImage(image);
                _uiManager.ShowHintMessage("SaveImageSuccess");
            } catch (Exception e) {
                Logger.WriteLineError($"Add CaptureImage error:{e}");
                _uiManager.ShowHintMessage("SaveImageFail");
            }
            finally {
                IsCaptureEnabled = true;
            }
        }

        private static bool ImageNameExists(string folder, string imageName) {
            // Names are compared without extensions, so "2024010505.bmp" already blocks
            // "2024010505". A missing folder counts as no match.
            return Directory.Exists(folder) && Directory.GetFiles(folder).Any(f => Path.GetFileNameWithoutExtension(f) == imageName);
        }

        private string GetVideoPath(ConsultationRecordVideo video) {
            var account = Path.Combine(_platformManager.AccountIdFolder, "ConsultationRecords");
            // This gives <AccountIdFolder>/ConsultationRecords/<record id>/Videos/<video id>.fvid,
            // the same root that _folder uses.
            var path = Path.Combine(account, video.ConsultationRecordId, "Videos", video.Id + ".fvid");
            return path;
        }
        
        private void SetVideoInfo(ConsultationRecordVideo video) {
            _consultationRecordId = video.ConsultationRecordId;
            VideoId = video.Id;
            Url = GetVideoPath(video);
            PosterBytes = video.ImageBytes;
        }
        
        private void SetButtonVisible() {
            // Previous is hidden on the first video and Next on the last. With a single video,
            // both are hidden.
            PreviousCommand.IsVisible = _currentIndex != 0;
            NextCommand.IsVisible = _currentIndex != Videos.Count - 1;
        }

        private void OnNextImage(object obj) {
            // The index moves without a bounds check. An out-of-range index makes the Videos
            // lookup in ChangeVideo throw, and the error is logged while the previous video stays
            // shown.
            _currentIndex++;
            ChangeVideo();
        }

        private void OnPreviousImage(object obj) {
            _currentIndex--;
            ChangeVideo();
        }

        private void ChangeVideo() {
            try {
                var                      info = Videos[_currentIndex];

                if (info != null) {
                    SetVideoInfo(info);
                }
                
                SetButtonVisible();
            }
            catch (Exception e) {
                Logger.WriteLineError("Change Video fail:" + e);
            }
        }
    }
}
