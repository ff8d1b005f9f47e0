using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure
{
    /// <summary>
    /// The display page opened on one image, cine or video of an exam for measuring (ExamDataViewModel
    /// opens it, Mobile's AlsarenDisplayPage, ImagesDisplayView and PlayProgressBar show it).
    /// It follows the display channel of IDisplayChannelManager: frames arriving, download progress and loading; it
    /// plays the frames while PlayViewModel.IsPlaying; the features (measure, comment, evaluate) work on the frame shown.
    /// </summary>
    public class MeasureDisplayPageViewModel : AlsarenDisplayPageViewModel
    {
        private const int FrameIntervalMs = 40;
        private readonly IDisplayChannelManager _channelManager;
        private IDisplayChannel _channel;
        private bool _isHidden;
        private bool _saveSuccess;
        private bool _isLoading;

        public ExamDataViewModel ExamData { get; }

        public ExamData CurrentExamData => ExamData.Model;

        public bool IsMovie => ExamData.IsCine;

        public string Title => ExamData.Application;

        /// <summary>The exam record the data belongs to; the caller sets IsFinished once the server tells.</summary>
        public ExamRecordViewModel RecordViewModel { get; }

        public PlayImageViewModel PlayViewModel { get; }

        /// <summary>Shares the image or video shown (the share popup of ShareRemedicalViewModel).</summary>
        public ICommand ShareCommand { get; }

        public ShareRemedicalPageViewModel ShareRemedicalViewModel { get; }

        public FeaturesViewModel FeaturesViewModel { get; }

        public bool IsMeasuring => FeaturesViewModel.IsInMeasure;

        /// <summary>Raised when the page is hidden (true) or shown again (false).</summary>
        public event EventHandler<bool> IsHiddenChanged;

        public bool IsHidden
        {
            get => _isHidden;
            set
            {
                if (_isHidden != value)
                {
                    _isHidden = value;
                    if (value)
                    {
                        PlayViewModel.IsPlaying = false;
                    }
                    OnPropertyChanged(() => IsHidden);
                    IsHiddenChanged?.Invoke(this, value);
                }
            }
        }

        /// <summary>Set by the page when the frame with its shapes was saved (the page shows a hint).</summary>
        public bool SaveSuccess
        {
            get => _saveSuccess;
            set { if (_saveSuccess != value) { _saveSuccess = value; OnPropertyChanged(() => SaveSuccess); } }
        }

        public bool IsLoading
        {
            get => _isLoading;
            private set { if (_isLoading != value) { _isLoading = value; OnPropertyChanged(() => IsLoading); } }
        }

        public MeasureDisplayPageViewModel(ExamDataViewModel examData)
        {
            ExamData = examData;
            // The record of the image (a to-do row opens its patient page without selecting it).
            var record = AppManager.Instance.GetManager<IExamRecordManager>().GetExamRecordById(examData.Model.ExamRecordId);
            RecordViewModel = record == null ? null : new ExamRecordViewModel(record);
            PlayViewModel = new PlayImageViewModel();
            ShareRemedicalViewModel = new ShareRemedicalPageViewModel(examData.Model.DataType == Protocol.Infrastructures.VidType.Image
                ? Protocol.Infrastructures.ShareType.ExamImage : Protocol.Infrastructures.ShareType.ExamVideo, examData.Model.Id);
            ShareCommand = new ButtonCommand(async o => await ShareRemedicalViewModel.ShowSharePopupAsync());
            FeaturesViewModel = new FeaturesViewModel(PlayViewModel);
            FeaturesViewModel.PropertyChanged += OnFeaturesPropertyChanged;
            PlayViewModel.PlayingChanged += OnPlayingChanged;
            _channelManager = AppManager.Instance.GetManager<IDisplayChannelManager>();
            _channelManager.CurrentDisplayChannelChanged += OnCurrentDisplayChannelChanged;
            _channelManager.DownloadProgressChanged += OnDownloadProgressChanged;
            _channelManager.IsLoagingStateChanged += OnLoadingStateChanged;
            Attach(_channelManager.CurrentDisplayChannel);
        }

        private void OnFeaturesPropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(FeaturesViewModel.IsInMeasure))
            {
                OnPropertyChanged(() => IsMeasuring);
            }
        }

        private void OnCurrentDisplayChannelChanged(object sender, EventArgs e)
        {
            Attach(_channelManager.CurrentDisplayChannel);
        }

        private void Attach(IDisplayChannel channel)
        {
            if (_channel != null)
            {
                _channel.ImageAchieved -= OnImageAchieved;
            }
            _channel = channel;
            PlayViewModel.ImageLoaded = false;
            if (_channel == null || _channel.ExamData?.Id != CurrentExamData?.Id)
            {
                return;
            }
            _channel.ImageAchieved += OnImageAchieved;
            PlayViewModel.MaxIndex = _channel.ImageCount;
            _channel.DownloadImageDatas();
        }

        private void OnImageAchieved(object sender, DownloadImageIndexArgs e)
        {
            if (PlayViewModel.PlayIndex < 0)
            {
                PlayViewModel.PlayImage(e.Index);
            }
            if (e.Index == PlayViewModel.PlayIndex)
            {
                PlayViewModel.ImageLoaded = true;
            }
        }

        private void OnDownloadProgressChanged(object sender, double progress)
        {
            PlayViewModel.DownloadProgress = progress;
        }

        private void OnLoadingStateChanged(object sender, bool isLoading)
        {
            IsLoading = isLoading;
        }

        /// <summary>Plays the frames in a loop while IsPlaying stays true.</summary>
        private void OnPlayingChanged(object sender, bool isPlaying)
        {
            if (!isPlaying)
            {
                return;
            }
            Task.Run(async () =>
            {
                while (PlayViewModel.IsPlaying && !IsHidden)
                {
                    PlayViewModel.NextFrame();
                    await Task.Delay(FrameIntervalMs);
                }
            });
        }

        protected override void DoDispose()
        {
            PlayViewModel.IsPlaying = false;
            PlayViewModel.PlayingChanged -= OnPlayingChanged;
            FeaturesViewModel.PropertyChanged -= OnFeaturesPropertyChanged;
            _channelManager.CurrentDisplayChannelChanged -= OnCurrentDisplayChannelChanged;
            _channelManager.DownloadProgressChanged -= OnDownloadProgressChanged;
            _channelManager.IsLoagingStateChanged -= OnLoadingStateChanged;
            Attach(null);
            FeaturesViewModel.Dispose();
            base.DoDispose();
        }
    }
}
