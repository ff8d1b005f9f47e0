/*
 * Modal detail page for a video, built from either a teaching list item or a training video item.
 * Each constructor copies the title, description and poster bytes into bindable properties and
 * captures the source item's own command in _play. PlayVideoCommand just runs that command and
 * then closes the page. Its label is BuyNow for a fee video not yet paid, and Play otherwise.
 */
using System;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class VideoDetailPageViewModel : ModalPageViewModel, IVideoDetailPageViewModel
    {
        private string _title;
        private string _information;
        private VideoInfoViewModel _videoInfoViewModel;
        private ITrainingManager _trainingManager;
        private IUIManager _uiManager;
        private byte[] _posterBytes;
        protected LocalVideo Video { get; set; }
        public byte[] VideoPoster
        {
            get => _posterBytes;
            set
            {
                // This compares array references, not contents, so a new array with the same bytes
                // still raises a notification.
                if (_posterBytes != value)
                {
                    _posterBytes = value;
                    OnPropertyChanged(() => VideoPoster);
                }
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

        public string Information
        {
            get => _information;
            set
            {
                if (_information != value)
                {
                    _information = value;
                    OnPropertyChanged(() => Information);
                }
            }
        }

        public ButtonCommand PlayVideoCommand{ get; }

        private readonly Action _play;

        /// <summary>The detail page of a regular-training video (013's ShowVideoInfo list item).</summary>
        public VideoDetailPageViewModel(Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels.ShowVideoInfo videoInfo)
        {
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            // Playback or purchase is left to the source item's EnterCourseCommand.
            _play = () => videoInfo.EnterCourseCommand.Execute(null);
            PlayVideoCommand = new ButtonCommand(PlayVideo, videoInfo.IsFee && !videoInfo.IsPaid ? "BuyNow" : "Play");
            Title = videoInfo.VideoName;
            Information = videoInfo.Descriptions;
            VideoPoster = videoInfo.ImgBytes;
        }

        public VideoDetailPageViewModel(VideoInfoViewModel videoInfoViewModel)
        {
            _play = () => videoInfoViewModel.PlayCommand.Execute(null);
            _videoInfoViewModel = videoInfoViewModel;
            Video = _videoInfoViewModel.Video;
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            PlayVideoCommand = new ButtonCommand(PlayVideo, _videoInfoViewModel.IsFee && !_videoInfoViewModel.IsPaid ? "BuyNow" : "Play");
            // Initialize reads Video and _videoInfoViewModel, so it must run after both are
            // assigned.
            Initialize();
        }

        private void Initialize()
        {
            Information = Video.Description;
            Title = Video.Title;
            VideoPoster = _videoInfoViewModel.PosterBytes;
        }

        /// <summary>
        /// Nothing here is awaited. If _play throws, the error is logged and OnClosedRequest is
        /// skipped, so the page stays open.
        /// </summary>
        protected virtual async void PlayVideo(Object obj)
        {
            try
            {
                _play();
                OnClosedRequest();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Enter course error:{0}", ex));
            }
        }
    }
}
