/*
 * Holds the display data and commands for one video entry in a teaching list. The constructor
 * takes its managers from AppManager and listens for payment events. Callers fill the PDF-related
 * properties and then call Init to set the captions and visibility of the PDF commands. The
 * caption of EnterCourseCommand starts as "EnterCourse". The Price setter and the payment handler
 * change it, and EnterCourse reads it to choose between the purchase page and the player page. PDF
 * uploads go through the OnUploadPDF callback, which receives UpdateVieoInfo to upload the chosen
 * file and record it on the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ShowVideoInfo : ViewModel
    {
        private IUIManager _uiManager;

        private float? _price;

        private ITeachingManager teachingManager;

        private IvCloudClientManager _vCloudClientManager;

        private string userId;

        private ITrainingManager _trainingManager;

        private string _coursePDFTip;

        private IPlatformManager _platFormManager;

        private byte[] _imgBytes;

        private bool _ifFinishedWatching;

        private bool _ifShowFinishedLogo;

        public ButtonCommand DetailCommand { get; }

        public string ImgSourse { get; set; }

        public string VideoName { get; set; }

        /// <summary>
        /// Backing store for Duration; writing it directly skips the conversion from seconds to
        /// minutes.
        /// </summary>
        public int _duration { get; set; }

        /// <summary>
        /// The value is set in seconds and stored as whole minutes. Any positive value under 60
        /// becomes 1, and the rest round up only when the fraction is above one half. For example,
        /// 30 gives 1, 150 (2.5 minutes) gives 2, 155 (about 2.58) gives 3, and zero or a negative
        /// value gives 0.
        /// </summary>
        public int Duration
        {
            get
            {
                return _duration;
            }
            set
            {
                if (_duration != value)
                {
                    _duration = value;
                    if (value > 0)
                    {
                        if (_duration / 60 < 1)
                        {
                            _duration = 1;
                        }
                        else
                        {
                            if (_duration / 60f - (_duration / 60) > 0.5f)
                            {
                                _duration = _duration / 60 + 1;
                            }
                            else
                            {
                                _duration /= 60;
                            }
                        }
                    }
                    else
                    {
                        _duration = 0;
                    }
                }
                // Change notification is raised even when the value is unchanged.
                OnPropertyChanged(() => Duration);
            }
        }

        public float? Price
        {
            get
            {
                return _price;
            }
            set
            {
                float? price = _price;
                float? newPrice = value;
                // Two nullable values count as equal only when both their values and their
                // HasValue flags match, so null and 0 are treated as different.
                if (!(price.GetValueOrDefault() == newPrice.GetValueOrDefault() && price.HasValue == newPrice.HasValue))
                {
                    _price = value;
                    if (value.HasValue)
                    {
                        newPrice = value;
                        // The caption switches to "BuyNow" only for a positive price while IsPaid
                        // is false, so IsPaid must be set before Price. Setting the price back to
                        // null or 0 does not restore "EnterCourse".
                        if (((newPrice.GetValueOrDefault() > 0f) & newPrice.HasValue) && !IsPaid)
                        {
                            EnterCourseCommand.Description = "BuyNow";
                        }
                    }
                    OnPropertyChanged(() => Price);
                }
            }
        }

        public int ViewsCountValue { get; set; }

        public string CourseStateString { get; set; }

        public ButtonCommand EnterCourseCommand { get; }

        public bool CanUploadPDF { get; set; }

        public bool HasPDFRelation { get; set; }

        public ButtonCommand CoursePDFCommand { get; }

        public ButtonCommand ReuploadPDFCommand { get; }

        public byte[] ImgBytes
        {
            get
            {
                return _imgBytes;
            }
            set
            {
                // The assignment and notification run through the main dispatcher, so the UI sees
                // the new image there even when the setter is called from a background thread.
                _platFormManager.MainDispatcher.Invoke(delegate
                {
                    _imgBytes = value;
                    OnPropertyChanged(() => ImgBytes);
                });
            }
        }

        public string NewVisibility { get; set; }

        public string HottestVisibility { get; set; }

        public bool IsFee { get; set; }

        public string Descriptions { get; set; }

        public string VideoUrl { get; set; }

        public string VideoId { get; set; }

        public bool IsPaid { get; set; }

        public string FileName { get; set; }

        public string TeachingDocument { get; set; }

        public bool ForbiddenFastPlay { get; set; }

        public bool ForbiddenScreenShot { get; set; }

        public string TextTrimming { get; set; }

        public Action<Func<string, Task<bool>>> OnUploadPDF { get; set; }

        /// <summary>
        /// The video player page writes this flag back through
        /// VideoPlayer_OnIfFinishedWatchingChanged.
        /// </summary>
        public bool ifFinishedWatching
        {
            get
            {
                return _ifFinishedWatching;
            }
            set
            {
                _ifFinishedWatching = value;
                OnPropertyChanged(() => ifFinishedWatching);
            }
        }

        public bool ifShowFinishedLogo
        {
            get
            {
                return _ifShowFinishedLogo;
            }
            set
            {
                _ifShowFinishedLogo = value;
                OnPropertyChanged(() => ifShowFinishedLogo);
            }
        }

        public ShowVideoInfo()
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            // Its caption starts as "EnterCourse" and keeps it unless the Price setter changes it.
            EnterCourseCommand = new ButtonCommand(EnterCourse, "EnterCourse");
            teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            CoursePDFCommand = new ButtonCommand(OnCoursePDFCommand, string.Empty);
            // The reupload button stays hidden until Init decides that a document exists and
            // uploading is allowed.
            ReuploadPDFCommand = new ButtonCommand(OnReuploadCoursePDF, string.Empty)
            {
                IsVisible = false
            };
            _platFormManager = AppManager.Instance.GetManager<IPlatformManager>();
            // The account id is read once here, so the account must already be available when an
            // item is created.
            userId = _vCloudClientManager.Account.AccountId;
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            // Subscribes to the training manager's payment event, so a successful payment for this
            // video flips this item to "EnterCourse".
            _trainingManager.OrderFormPaySuccessed += OnOrderFormPaySuccessed;
            DetailCommand = new ButtonCommand(GotoVideoDetailInfoPage, "GotoVideoDetailInfoPage");
            ifShowFinishedLogo = true;
        }

        /// <summary>
        /// As an async void handler, any failure in building or showing the page is caught and
        /// logged here rather than escaping. needDisposeLastPage is false, so the list page is kept
        /// beneath the detail page.
        /// </summary>
        private async void GotoVideoDetailInfoPage(object obj)
        {
            try
            {
                VideoDetailPageViewModel vm = new VideoDetailPageViewModel(this);
                await _uiManager.ShowPageAsync<IVideoDetailPageViewModel>(vm, needDisposeLastPage: false);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Goto video detail info page ex :{ex}");
            }
        }

        private void OnReuploadCoursePDF(object obj)
        {
            // Nothing happens if no handler has been attached to OnUploadPDF.
            OnUploadPDF?.Invoke(UpdateVieoInfo);
        }

        /// <summary>
        /// Only a reported payment for this video marks this instance as paid.
        /// </summary>
        private void OnOrderFormPaySuccessed(object sender, OrderFormPaySuccessedArgs e)
        {
            if (e.Commodity != Commodity.Video || e.CommodityId != VideoId)
            {
                return;
            }
            // The caption changes on the main dispatcher, while IsPaid is set on the thread that
            // raised the event.
            _platFormManager.MainDispatcher.Invoke(delegate
            {
                EnterCourseCommand.Description = "EnterCourse";
            });
            IsPaid = true;
        }

        /// <summary>
        /// Must run after HasPDFRelation, CanUploadPDF, TeachingDocument and FileName are set. For
        /// example, with a relation and no upload right, the PDF button shows only when a document
        /// exists. With an upload right and no document, it shows "UploadPDF". With both an upload
        /// right and a document, the reupload button also appears.
        /// </summary>
        public void Init()
        {
            _platFormManager.MainDispatcher.Invoke(delegate
            {
                string description = (!string.IsNullOrEmpty(TeachingDocument)) ? FileName : "UploadPDF";
                CoursePDFCommand.Description = description;
                CoursePDFCommand.IsVisible = (HasPDFRelation && (CanUploadPDF || !string.IsNullOrEmpty(TeachingDocument)));
                ReuploadPDFCommand.IsVisible = (HasPDFRelation && CanUploadPDF && !string.IsNullOrEmpty(TeachingDocument));
            });
        }

        private async void OnCoursePDFCommand(object obj)
        {
            // The caption alone decides whether to start an upload or open the preview of
            // TeachingDocument.
            if (CoursePDFCommand.Description == "UploadPDF")
            {
                OnUploadPDF?.Invoke(UpdateVieoInfo);
                return;
            }
            TeachingPDFPreviewViewModel vm = new TeachingPDFPreviewViewModel(TeachingDocument, false);
            await _uiManager.ShowPageAsync<ITeachingPDFPreviewViewModel>(vm, needDisposeLastPage: false);
        }

        /// <summary>
        /// Returns false before uploading anything when no file name is given. Otherwise it returns
        /// the result of the server update.
        /// </summary>
        private async Task<bool> UpdateVieoInfo(string fileName)
        {
            ITeachingManager manager = AppManager.Instance.GetManager<ITeachingManager>();
            IMessageCenter messageCenter = AppManager.Instance.GetManager<IvCloudClientManager>()?.MessageCenter;
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }
            // The name returned by UploadFile is stored as TeachingDocument before the server
            // update. As a result, it keeps that name even when the update reports false.
            string uploadFileName = messageCenter.UploadFile(fileName, OnCallback, null);
            TeachingDocument = uploadFileName;
            bool result = await manager.UpdateVideoInfo(VideoId, Path.GetFileName(fileName), uploadFileName);
            if (result)
            {
                _uiManager.ShowHintMessage("Successful");
                _platFormManager.MainDispatcher.Invoke(delegate
                {
                    // Only the file name part of the local path is shown as the caption, and only
                    // after a successful update.
                    CoursePDFCommand.Description = Path.GetFileName(fileName);
                });
            }
            else
            {
                _uiManager.ShowHintMessage("Error");
            }
            return result;
        }

        private void OnCallback(double obj)
        {
        }

        /// <summary>
        /// The virtual method lets a derived item change what entering a course does.
        /// </summary>
        protected virtual async void EnterCourse(object obj)
        {
            if (EnterCourseCommand.Description == "BuyNow")
            {
                BuyVideoViewModel vm = new BuyVideoViewModel(this, ImgBytes);
                await _uiManager.ShowPageAsync<IBuyVideoViewModel>(vm, needDisposeLastPage: false);
            }
            else
            {
                // The document is passed to the player only while the PDF button is visible, as
                // Init and the upload flow leave it. Otherwise the player receives null.
                VideoPlayerPageGuiPeiViewModel videoPlayerViewModel = new VideoPlayerPageGuiPeiViewModel(VideoId, CoursePDFCommand.IsVisible ? TeachingDocument : null)
                {
                    Url = VideoUrl,
                    Description = Descriptions,
                    Title = VideoName,
                    PosterBytes = ImgBytes,
                    ForbiddenScreenShot = ForbiddenScreenShot,
                    ForbiddenFastPlay = ForbiddenFastPlay,
                    ifFinishedWatching = ifFinishedWatching,
                    UserId = userId
                };
                // Subscribing here lets a finished-watching change made in the player flow back
                // into this list item.
                videoPlayerViewModel.OnIfFinishedWatchingChanged += VideoPlayer_OnIfFinishedWatchingChanged;
                await _uiManager.ShowPageAsync<IVideoPlayerPageViewModel>(videoPlayerViewModel, needDisposeLastPage: false);
            }
        }

        private void VideoPlayer_OnIfFinishedWatchingChanged(object sender, bool e)
        {
            // Setting the property raises change notification, so the finished state shown in the
            // list updates.
            ifFinishedWatching = e;
        }
    }
}
