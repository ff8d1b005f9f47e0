/*
 * Plays one locally stored consultation video at a time from the list it is given, steps through
 * that list with previous and next commands, and saves captured frames as new consultation images.
 * The constructor finds the requested video by id, and SetVideoInfo fills Url, poster, submitter
 * and the current record id. AddCaptureImage needs that record id and does not save without it.
 * SetButtonVisible hides the previous or next button at either end of the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class LocalDiagnosisVideoPageViewModel:BasePageViewModel, ILocalDiagnosisVideoPageViewModel
    {
        #region Variable
        private readonly IPlatformManager _platformManager;
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IUIManager _uiManager;
        private readonly IAccountManager _accountManager;
        private string _url;
        private string _description;
        private string _title;
        private byte[] _posterBytes;
        /// <summary>
        /// Position in Videos of the video shown; it is -1 when the constructor's id is not in the
        /// list.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Written by SetVideoInfo; AddCaptureImage saves nothing while it is null or empty.
        /// </summary>
        private string _consultationRecordId;
        private string _folder;
        /// <summary>
        /// Set to false while a capture is being saved and back to true in finally.
        /// </summary>
        private bool _isCaptureEnabled = true;

        private bool _isShowSubmitter;
        private string _submitter;
        #endregion
        #region Properties

        public bool IsCaptureEnabled
        {
            get => _isCaptureEnabled;
            set
            {
                if (_isCaptureEnabled != value)
                {
                    _isCaptureEnabled = value;
                    OnPropertyChanged(() => IsCaptureEnabled);
                }
            }
        }
        /// <summary>
        /// Url and PosterBytes raise a change notice on every set, even when the value is the same.
        /// </summary>
        public string Url
        {
            get => _url;
            set
            {
                _url = value;
                OnPropertyChanged(() => Url);
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged(() => Title);
                }
            }
        }

        public byte[] PosterBytes
        {
            get => _posterBytes;
            set
            {
                _posterBytes = value;
                OnPropertyChanged(() => PosterBytes);
            }
        }

        public string VideoId { get; set; }

        public bool IsShowSubmitter
        {
            get => _isShowSubmitter;
            set
            {
                if (_isShowSubmitter != value)
                {
                    _isShowSubmitter = value;
                    OnPropertyChanged(() => IsShowSubmitter);
                }
            }
        }
        /// <summary>
        /// An empty or null submitter hides the submitter display through IsShowSubmitter.
        /// </summary>
        public string Submitter
        {
            get => _submitter;
            set
            {
                if (_submitter != value)
                {
                    _submitter = value;
                    if (string.IsNullOrEmpty(value))
                    {
                        IsShowSubmitter = false;
                    }
                    else
                    {
                        IsShowSubmitter = true;
                    }
                    OnPropertyChanged(() => Submitter);
                }

            }
        }

        public ObservableCollection<ConsultationRecordImage> Videos { get; }

        public ButtonCommand PreviousCommand { get; }
        public ButtonCommand NextCommand { get; }

        #endregion


       
        /// <summary>
        /// If id is not found, no video info is set and the index is -1; SetButtonVisible then
        /// shows Previous, and shows Next unless the list is empty.
        /// </summary>
        public LocalDiagnosisVideoPageViewModel(string id, IList<ConsultationRecordImage> videos)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();

            PreviousCommand = new ButtonCommand(OnPreviousImage, "");
            NextCommand = new ButtonCommand(OnNextImage, "");
            _folder = Path.Combine(_platformManager.AccountIdFolder, "ConsultationRecords");
            Title = "";
            Videos = new ObservableCollection<ConsultationRecordImage>(videos);
            var currentVideo = videos.FirstOrDefault(a => a.Id == id);
            _currentIndex = Videos.IndexOf(currentVideo);
            if (currentVideo != null)
            {
                SetVideoInfo(currentVideo);             
            }
            SetButtonVisible();
        }

        /// <summary>
        /// Ids are checked against the Images folder of the manager's selected record and also that
        /// of the current video's record. The image is handed to the manager with the current
        /// account's display name, and a hint reports success or failure.
        /// </summary>
        public void AddCaptureImage(byte[] data)
        {
            try
            {
                IsCaptureEnabled = false;
                var id = _remoteDiagnosisManager.SelectedConsultationRecord?.Id;
                var path = Path.Combine(_folder, id, "Images");
                if (string.IsNullOrEmpty(id))
                {
                    return;
                }

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // Id is today's date plus the file count + 1 in two or more digits; with 4 files
                // it ends in "05". The count steps on while that id is already taken.
                var count = Directory.GetFiles(path).Length + 1;
                var imageId = DateTime.Now.ToString("yyyyMMdd") + count.ToString("D2");
                var recordPath = string.IsNullOrEmpty(_consultationRecordId) ? path : Path.Combine(_folder, _consultationRecordId, "Images");
                // If the id ending "05" is found in either folder, "06" is tried next, and so on
                // until neither folder has it.
                while (ImageIdExists(path, imageId) || ImageIdExists(recordPath, imageId))
                {
                    count++;
                    imageId = DateTime.Now.ToString("yyyyMMdd") + count.ToString("D2");
                }

                // These checks come after an id is chosen and the folder is created, so an empty
                // capture or a missing record id still leaves the folder in place.
                if (data.Length == 0 || string.IsNullOrEmpty(_consultationRecordId))
                {
                    return;
                }
                ConsultationRecordImage image = new ConsultationRecordImage(imageId, data, _consultationRecordId, _accountManager.CurrentAccountDetail.DisplayName){FileExtension = ".jpg"};
                _remoteDiagnosisManager.AddCaptureConsultationImage(image);
                _uiManager.ShowHintMessage("SaveImageSuccess");
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Add CaptureImage error:{e}");
                _uiManager.ShowHintMessage("SaveImageFail");
            }
            finally
            {
                IsCaptureEnabled = true;
            }
        }

        /// <summary>
        /// Compares file names without their extension, so "X.jpg" and "X.png" both count as id X;
        /// a missing folder counts as no match.
        /// </summary>
        private static bool ImageIdExists(string folder, string imageId)
        {
            return Directory.Exists(folder) && Directory.GetFiles(folder).Any(f => Path.GetFileNameWithoutExtension(f) == imageId);
        }

        /// <summary>
        /// Same layout as GetVideoPath in LocalDiagnosisImagesViewModel:
        /// AccountIdFolder/ConsultationRecords/recordId/Videos/id.fvid.
        /// </summary>
        private string GetVideoPath(ConsultationRecordImage video)
        {
            var folder = _platformManager.AccountIdFolder;
            var path = Path.Combine(Path.Combine(folder, "ConsultationRecords"), video.ConsultationRecordId, "Videos");
            return Path.Combine(path, $"{video.Id}.fvid");
        }

        private void SetVideoInfo(ConsultationRecordImage video)
        {
            _consultationRecordId = video.ConsultationRecordId;

            VideoId = video.Id;
            Url = GetVideoPath(video);
            PosterBytes = video.ImageBytes;
            Submitter = video.UserName;

        }

        /// <summary>
        /// With 3 videos, index 0 hides Previous and shows Next, and index 2 does the reverse; with
        /// a single video both are hidden.
        /// </summary>
        private void SetButtonVisible()
        {
            PreviousCommand.IsVisible = _currentIndex != 0;
            NextCommand.IsVisible = _currentIndex != Videos.Count - 1;
        }

        /// <summary>
        /// The index moves before ChangeVideo reads it; button visibility keeps it inside Videos.
        /// </summary>
        private void OnNextImage(object obj)
        {
            _currentIndex++;
            ChangeVideo();
        }

        private void OnPreviousImage(object obj)
        {
            _currentIndex--;
            ChangeVideo();
        }

        /// <summary>
        /// Loads the video at _currentIndex and refreshes the buttons; any exception, such as an
        /// index outside the list, is logged, and the index stays where it was moved.
        /// </summary>
        private void ChangeVideo()
        {
            try
            {
                var old = Videos[_currentIndex];
                if (old != null)
                {
                    SetVideoInfo(old);
                }
                SetButtonVisible();
            }
            catch (Exception e)
            {
                Logger.WriteLineError("Change Video fail:" + e?.ToString());
            }
            

        }


    }
}
