/*
 * Shows a multi-frame image for a teaching task and keeps answer markers tied to frame numbers.
 * The constructor starts a download by file token. When OnDownloadSuccessful reports a path, it
 * reads the frame count and recomputes every marker's coordinates; an empty path brings up a
 * failure prompt instead. Each marker's TargetTime is a frame number, and changing FrameNo runs
 * DisplayAnswer, which shows the markers on that frame and publishes a matching Id through
 * ShowAnswer. Owners learn of downloads, shown answers and erasures through the FileDownload,
 * ShowAnswer and EraseAnswer delegates.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Vid2;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class TeachingDisplayViewModel : ViewModel
    {
        private int _frameNo;
        private bool _isReadonly;
        private string _displayAnswerId;
        private int _imageCount;
        private string _imagePath;
        /// <summary>
        /// Guards DisplayAnswer, which is reached from the FrameNo setter and from
        /// InitAnswerDetails.
        /// </summary>
        private object _displayLock = new object();

        private readonly ITeachingManager _teachingManager;

        public EventHandler<string> EraseAnswer;
        public EventHandler<string> ShowAnswer;
        public EventHandler<string> FileDownload;

        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnPropertyChanged(() => IsBusy);
                }
            }
        }

        public int FrameNo
        {
            get { return _frameNo; }
            set
            {
                if (_frameNo != value)
                {
                    _frameNo = value;
                    // DisplayAnswer runs before the change notice, so marker visibility and
                    // DisplayAnswerId already match the new frame when listeners hear of it.
                    DisplayAnswer();
                    OnPropertyChanged(() => FrameNo);
                }
            }
        }

        public string ImagePath
        {
            get { return _imagePath; }
            private set
            {
                if (_imagePath != value)
                {
                    _imagePath = value;
                    // Raised only when the path actually changes, including to null or empty after
                    // a failed download.
                    FileDownload?.Invoke(this, _imagePath);
                }
            }
        }

        public string FileTokenString { get; private set; }

        public ObservableCollection<ImageAnswerViewModel> Answers { get; set; }

        public string DisplayAnswerId
        {
            get { return _displayAnswerId; }
            private set
            {
                if (_displayAnswerId != value)
                {
                    _displayAnswerId = value;
                    ShowAnswer?.Invoke(this, _displayAnswerId);
                }
            }
        }

        public TeachingDisplayViewModel(string fileToken, bool isReadonly)
        {
            _isReadonly = isReadonly;
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();

            FileTokenString = fileToken;
            Answers = new ObservableCollection<ImageAnswerViewModel>();
            // IsBusy stays true until OnDownloadSuccessful runs.
            DownloadImageFile(fileToken);
        }

        private void DownloadImageFile(string fileToken)
        {
            IsBusy = true;

            var imageDownLoadInfo = new TeachingImageDownLoadInfo(fileToken);
            imageDownLoadInfo.DownloadSuccessful += OnDownloadSuccessful;
            _teachingManager.GetDownLoadImageData(imageDownLoadInfo);
        }


        private void OnDownloadSuccessful(object sender, string filePath)
        {
            ImagePath = filePath;
            if (!string.IsNullOrEmpty(filePath))
            {
                var image = new AlsarenImageData(filePath, OperationMode.Open);
                // _imageCount is 0 until this point, and FillAnswer places no answers while it is
                // 0.
                _imageCount = image.ImageCount;

                foreach (var item in Answers)
                {
                    // Markers made before the download finished got coordinates from a count of 0,
                    // so they are recomputed with the real frame count.
                    item.UpdateCoordinates(_imageCount);
                }
            }
            else
            {
                //下载失败
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                uiManager.ShowMessageBox("Prompt", "NewVersionDownloadFailed");
            }

            IsBusy = false;
        }

        public void InitAnswerDetails(List<AnswerDetail> answerDetails)
        {
            Answers?.Clear();
            // Details with TargetTime below 0 are unanswered and get no marker. Read-only displays
            // give markers no erase command, but they can still jump to a marker's frame.
            var list = answerDetails.Where(q => q.TargetTime >= 0)
                      .Select(x => new ImageAnswerViewModel(x.SubjectId, x.SubjectName, x.TargetTime, !_isReadonly)).ToList();
            foreach (var item in list)
            {
                if (!_isReadonly)
                {
                    item.EraseCommand = new ButtonCommand(OnEraseAnswer);
                }
                item.SkipCommand = new ButtonCommand(OnSkipAnswer);
                // If the download has not finished, this uses 0 and OnDownloadSuccessful
                // recomputes it later.
                item.UpdateCoordinates(_imageCount);
                Answers.Add(item);
            }
            // Sets marker visibility for the frame already shown.
            DisplayAnswer();
        }

        public int FillAnswer(string id, string name)
        {
            if (!_isReadonly && _imageCount > 0)
            {
                var CurrentFrame = FrameNo;
                // Allows one answer per frame: if any marker already sits on the current frame,
                // nothing is added and -1 is returned. For example, with a marker on frame 5 and
                // FrameNo 5, filling another question yields -1.
                var existItem = Answers.FirstOrDefault(a => a.TargetTime == CurrentFrame);

                if (existItem == null)
                {
                    var answer = new ImageAnswerViewModel(id, name, CurrentFrame, true);
                    answer.EraseCommand = new ButtonCommand(OnEraseAnswer);
                    answer.SkipCommand = new ButtonCommand(OnSkipAnswer);
                    answer.UpdateCoordinates(_imageCount);
                    Answers.Add(answer);
                    return answer.TargetTime;
                }
            }
            return -1;
        }

        private void OnEraseAnswer(object obj)
        {
            if (!_isReadonly)
            {
                if (obj is string id && !string.IsNullOrEmpty(id))
                {
                    var removeItem = Answers.FirstOrDefault(a => a.Id == id);
                    if (removeItem != null)
                    {
                        Answers.Remove(removeItem);
                        // Raised only after the marker is removed, so the owner can reset the
                        // matching question.
                        EraseAnswer?.Invoke(this, id);
                    }
                }
            }
        }

        private void OnSkipAnswer(object obj)
        {
            if ((obj is string id))
            {
                var item = Answers.FirstOrDefault(a => a.Id == id);
                if (item != null)
                {
                    // Setting FrameNo goes through its setter, which reruns DisplayAnswer and so
                    // shows this marker.
                    FrameNo = item.TargetTime;
                }
            }
        }

        public void DisplayAnswer()
        {
            lock (_displayLock)
            {
                if (Answers != null)
                {
                    var answerId = string.Empty;
                    foreach (var item in Answers)
                    {
                        // Compares against the field _frameNo. Several markers on one frame are
                        // all made visible, but DisplayAnswerId keeps the last one's Id; when none
                        // matches it is set to empty.
                        item.IsVisible = (item.TargetTime == _frameNo);
                        if (item.IsVisible)
                        {
                            answerId = item.Id;
                        }
                    }
                    DisplayAnswerId = answerId;
                }
            }
        }
    }
}
