// Stands in for Octane.Xam.VideoPlayer (VideoPlayer): this machine plays no video, so the player keeps the state a
// player goes through (prepared when given a Source, playing, paused, position) and raises PlayerStateChanged.
using System;
using Octane.Xamarin.Forms.VideoPlayer.Constants;
using Octane.Xamarin.Forms.VideoPlayer.Events;
using Stubs.Packages;
using Xamarin.Forms;

[assembly: XmlnsDefinition("clr-namespace:Octane.Xamarin.Forms.VideoPlayer;assembly=Octane.Xamarin.Forms.VideoPlayer", "Octane.Xamarin.Forms.VideoPlayer")]

namespace Octane.Xamarin.Forms.VideoPlayer
{
    public class VideoPlayer : View
    {
        private TimeSpan _position;
        private DateTime _playStart;

        public static readonly BindableProperty SourceProperty = Bindable.Create<VideoPlayer, string>(nameof(Source), changed: (p, o, n) => p.OnSourceChanged());
        public static readonly BindableProperty AutoPlayProperty = Bindable.Create<VideoPlayer, bool>(nameof(AutoPlay));
        public static readonly BindableProperty DisplayControlsProperty = Bindable.Create<VideoPlayer, bool>(nameof(DisplayControls), true);
        public static readonly BindableProperty FillModeProperty = Bindable.Create<VideoPlayer, FillMode>(nameof(FillMode));
        public static readonly BindableProperty RepeatProperty = Bindable.Create<VideoPlayer, bool>(nameof(Repeat));

        public event EventHandler<VideoPlayerStateChangedEventArgs> PlayerStateChanged;

        public string Source { get => (string)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public bool AutoPlay { get => (bool)GetValue(AutoPlayProperty); set => SetValue(AutoPlayProperty, value); }
        public bool DisplayControls { get => (bool)GetValue(DisplayControlsProperty); set => SetValue(DisplayControlsProperty, value); }
        public FillMode FillMode { get => (FillMode)GetValue(FillModeProperty); set => SetValue(FillModeProperty, value); }
        public bool Repeat { get => (bool)GetValue(RepeatProperty); set => SetValue(RepeatProperty, value); }

        public PlayerState State { get; private set; } = PlayerState.Idle;

        /// <summary>
        /// While Playing, this position keeps growing with the clock and never reaches an end, so
        /// Repeat is never read. A real player stops or loops when the media ends.
        /// </summary>
        public TimeSpan CurrentTime => State == PlayerState.Playing ? _position + (DateTime.UtcNow - _playStart) : _position;

        public void Play()
        {
            if (State == PlayerState.Prepared || State == PlayerState.Paused)
            {
                _playStart = DateTime.UtcNow;
                SetState(PlayerState.Playing);
            }
        }

        public void Pause()
        {
            if (State != PlayerState.Playing)
                return;
            _position = CurrentTime;
            SetState(PlayerState.Paused);
        }

        /// <summary>Moves to <paramref name="seconds"/> from the start.</summary>
        public void Seek(int seconds)
        {
            _position = TimeSpan.FromSeconds(Math.Max(0, seconds));
            _playStart = DateTime.UtcNow;
        }

        private void OnSourceChanged()
        {
            _position = TimeSpan.Zero;
            if (string.IsNullOrEmpty(Source))
            {
                SetState(PlayerState.Idle);
                return;
            }
            SetState(PlayerState.Prepared);
            if (AutoPlay)
                Play();
        }

        private void SetState(PlayerState state)
        {
            State = state;
            PlayerStateChanged?.Invoke(this, new VideoPlayerStateChangedEventArgs(state));
        }
    }
}

namespace Octane.Xamarin.Forms.VideoPlayer.Constants
{
    public enum PlayerState { Idle, Prepared, Playing, Paused }

    public enum FillMode { ResizeAspect }
}

namespace Octane.Xamarin.Forms.VideoPlayer.Events
{
    public class VideoPlayerStateChangedEventArgs : EventArgs
    {
        internal VideoPlayerStateChangedEventArgs(PlayerState currentState) => CurrentState = currentState;

        public PlayerState CurrentState { get; }
    }
}
