using System;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure
{
    /// <summary>
    /// Playback state of a multi-frame image as the measure / comment features see it
    /// (FeaturesViewModel): the frame shown (PlayIndex, -1 when none), whether it plays, and play / pause commands.
    /// The display that owns the frames sets FrameCount and advances PlayIndex.
    /// </summary>
    public class PlayImageViewModel : ViewModel
    {
        private int _playIndex = -1;
        private int _frameCount;
        private bool _isPlaying;

        public PlayImageViewModel()
        {
            PlayCommand = new ButtonCommand(o => IsPlaying = FrameCount > 1, "Play");
            PauseCommand = new ButtonCommand(o => IsPlaying = false, "Pause");
        }

        public event EventHandler<bool> PlayingChanged;

        public ButtonCommand PlayCommand { get; }

        public ButtonCommand PauseCommand { get; }

        /// <summary>Index of the frame shown; -1 when no frame is shown.</summary>
        public int PlayIndex
        {
            get => _playIndex;
            set { if (_playIndex != value) { _playIndex = value; OnPropertyChanged(() => PlayIndex); OnPropertyChanged(() => PlayTime); OnPropertyChanged(() => IndexFrame); } }
        }

        public int FrameCount
        {
            get => _frameCount;
            set { if (_frameCount != value) { _frameCount = value; OnPropertyChanged(() => FrameCount); } }
        }

        public bool IsPlaying
        {
            get => _isPlaying;
            set
            {
                if (_isPlaying != value)
                {
                    _isPlaying = value;
                    OnPropertyChanged(() => IsPlaying);
                    PlayingChanged?.Invoke(this, value);
                }
            }
        }

        private bool _imageLoaded;
        private double _downloadProgress;

        /// <summary>Number of frames the slider spans (the display page sets it from the channel).</summary>
        public int MaxIndex
        {
            get => FrameCount;
            set { FrameCount = value; OnPropertyChanged(() => MaxIndex); OnPropertyChanged(() => EndTime); OnPropertyChanged(() => IndexFrame); }
        }

        public int MinIndex => 0;

        /// <summary>Whether the frame shown has arrived.</summary>
        public bool ImageLoaded
        {
            get => _imageLoaded;
            set { if (_imageLoaded != value) { _imageLoaded = value; OnPropertyChanged(() => ImageLoaded); } }
        }

        /// <summary>Download progress of the frames, 0-100.</summary>
        public double DownloadProgress
        {
            get => _downloadProgress;
            set { if (_downloadProgress != value) { _downloadProgress = value; OnPropertyChanged(() => DownloadProgress); } }
        }

        /// <summary>The frame shown, counted from 1.</summary>
        public string PlayTime => (PlayIndex + 1).ToString();

        /// <summary>The last frame.</summary>
        public string EndTime => FrameCount.ToString();

        public string IndexFrame => $"{PlayIndex + 1}/{FrameCount}";

        /// <summary>Shows a frame (the slider calls it); out-of-range indexes are ignored.</summary>
        public void PlayImage(int index)
        {
            if (index >= 0 && index < FrameCount)
            {
                PlayIndex = index;
            }
        }

        /// <summary>Moves to the next frame, wrapping at the end.</summary>
        public void NextFrame()
        {
            if (FrameCount > 0)
            {
                PlayIndex = (PlayIndex + 1) % FrameCount;
            }
        }
    }
}
