using System;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure
{
    /// <summary>
    /// Playback state of a multi-frame image as the measure / comment features see it (written for issue 6 from
    /// FeaturesViewModel): the frame shown (PlayIndex, -1 when none), whether it plays, and play / pause commands.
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
            set { if (_playIndex != value) { _playIndex = value; OnPropertyChanged(() => PlayIndex); } }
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
