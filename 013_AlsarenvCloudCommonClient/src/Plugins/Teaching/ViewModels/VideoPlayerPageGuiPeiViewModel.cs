using System;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// The player page of a regular-training (assessment) video (ShowVideoInfo opens it):
    /// the training video player with the video's course document and playing limits; when the page reports the
    /// video watched to its end, it records that through ITeachingManager.AddFinishedVideoUserId and tells the list.
    /// </summary>
    internal class VideoPlayerPageGuiPeiViewModel : VideoPlayerPageViewModel
    {
        private readonly string _videoId;
        private bool _ifFinishedWatching;

        /// <summary>Raised with the new value when the watched-to-the-end state changes.</summary>
        public event EventHandler<bool> OnIfFinishedWatchingChanged;

        /// <summary>The course document shown beside the video (null when none).</summary>
        public string TeachingDocument { get; }

        public bool ForbiddenScreenShot { get; set; }

        public bool ForbiddenFastPlay { get; set; }

        public string UserId { get; set; }

        public bool ifFinishedWatching
        {
            get => _ifFinishedWatching;
            set
            {
                if (_ifFinishedWatching != value)
                {
                    _ifFinishedWatching = value;
                    OnPropertyChanged(() => ifFinishedWatching);
                    OnIfFinishedWatchingChanged?.Invoke(this, value);
                    if (value)
                    {
                        RecordFinished();
                    }
                }
            }
        }

        public VideoPlayerPageGuiPeiViewModel(string videoId, string teachingDocument) : base(videoId)
        {
            _videoId = videoId;
            TeachingDocument = teachingDocument;
        }

        private async void RecordFinished()
        {
            try
            {
                await AppManager.Instance.GetManager<ITeachingManager>().AddFinishedVideoUserId(UserId, _videoId);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Record finished video error:{e}");
            }
        }
    }
}
