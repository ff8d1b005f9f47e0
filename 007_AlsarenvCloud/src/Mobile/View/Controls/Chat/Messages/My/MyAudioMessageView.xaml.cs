/*
 * Shows one of the user's own audio messages and animates a three-frame playback indicator while
 * that message's audio plays. The view model's Play event hands a path to the shared platform
 * audio player, and the player's start, stop, error and completion events come back to this view.
 * They are acted on only when their path equals _currentPath, so one shared player can serve many
 * message views. A 200 ms timer steps the frames for as long as _isPlayingAudio stays true.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.My
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAudioMessageView : MyMessageView
    {
        /// <summary>
        /// Each change goes through OnDurationPropertyChanged, which passes the new value to
        /// SetAudioDurationTime.
        /// </summary>
        public static readonly BindableProperty DurationInSecondsProperty = BindableProperty.Create(
            nameof(DurationInSeconds), typeof(int), typeof(MyAudioMessageView), default(int),
            BindingMode.TwoWay, propertyChanged: OnDurationPropertyChanged);

        public static readonly BindableProperty AudioPathProperty = BindableProperty.Create(
            nameof(AudioPath), typeof(string), typeof(MyAudioMessageView), string.Empty, BindingMode.TwoWay);

        private readonly IPlatformManager _platformManager;

        private IAudioPlayer _audioPlayer;

        /// <summary>
        /// The view model's AbsoluteAudioPath, set on each binding context change and compared with
        /// the path carried by every player event.
        /// </summary>
        private string _currentPath;

        /// <summary>
        /// True while the frame timer runs; clearing it makes the next tick restore the resting
        /// frame and end the timer.
        /// </summary>
        private bool _isPlayingAudio;

        private MyAudioMessageViewModel _viewModel;

        private SelfAudioMessageViewModel _selfViewModel;

        public string AudioPath
        {
            get => (string)GetValue(AudioPathProperty);
            set => SetValue(AudioPathProperty, value);
        }

        public int DurationInSeconds
        {
            get => (int)GetValue(DurationInSecondsProperty);
            set => SetValue(DurationInSecondsProperty, value);
        }

        public MyAudioMessageView()
        {
            InitializeComponent();
            // Instantly hides frames 1 and 2, the same resting state StopImages restores with Img3
            // showing.
            Img1.FadeTo(0, 0);
            Img2.FadeTo(0, 0);
            VoiceMessageContainer.GestureRecognizers.Add(TapGesture);
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _audioPlayer = _platformManager.AudioPlayer;
            _audioPlayer.AudioPlayCompletion += OnAudioPlayCompletion;
            _audioPlayer.AudioPlayError += OnAudioPlayError;
            _audioPlayer.AudioStartPlay += OnAudioStartPlay;
            _audioPlayer.AudioStopPlay += OnAudioStopPlay;
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // Handlers are removed first so that re-parenting never subscribes them twice; they
            // are added back only while the view has a parent.
            _audioPlayer.AudioPlayCompletion -= OnAudioPlayCompletion;
            _audioPlayer.AudioPlayError -= OnAudioPlayError;
            _audioPlayer.AudioStartPlay -= OnAudioStartPlay;
            _audioPlayer.AudioStopPlay -= OnAudioStopPlay;
            if (Parent != null)
            {
                _audioPlayer.AudioPlayCompletion += OnAudioPlayCompletion;
                _audioPlayer.AudioPlayError += OnAudioPlayError;
                _audioPlayer.AudioStartPlay += OnAudioStartPlay;
                _audioPlayer.AudioStopPlay += OnAudioStopPlay;
            }
        }

        private void OnAudioStopPlay(object sender, string e)
        {
            if (_currentPath == e)
            {
                _isPlayingAudio = false;
            }
        }

        private void OnAudioStartPlay(object sender, string e)
        {
            if (_currentPath == e)
            {
                StartAnimation();
            }
        }

        private void OnAudioPlayError(object sender, string e)
        {
            if (_currentPath == e)
            {
                _isPlayingAudio = false;
            }
        }

        private void OnAudioPlayCompletion(object sender, string e)
        {
            if (_currentPath == e)
            {
                _isPlayingAudio = false;
            }
        }

        private void StartAnimation()
        {
            // Guards against starting a second timer when a start event arrives while the
            // animation is already running.
            if (!_isPlayingAudio)
            {
                var index = 1;
                _isPlayingAudio = true;
                // Each tick shows frame 1, 2, 3, then 1 again. Returning false stops the timer.
                Device.StartTimer(TimeSpan.FromMilliseconds(200), () =>
                {
                    ChangeImages(index);
                    if (index < 3)
                    {
                        index++;
                    }
                    else
                    {
                        index = 1;
                    }

                    // After playback ends, the tick still shows its frame and then calls
                    // StopImages, so the view settles on frame 3.
                    if (!_isPlayingAudio)
                    {
                        StopImages();
                    }

                    return _isPlayingAudio;
                });
            }
        }

        /// <summary>
        /// Not awaited by the caller; each FadeTo takes zero duration, so opacities change at once.
        /// </summary>
        private async void StopImages()
        {
            await Img1.FadeTo(0, 0);
            await Img2.FadeTo(0, 0);
            await Img3.FadeTo(1, 0);
        }

        /// <summary>
        /// Each step hides only the frame shown before it. For example, index 2 hides Img1, which
        /// index 1 showed, and reveals Img2.
        /// </summary>
        private async void ChangeImages(int index)
        {
            if (index == 1)
            {
                await Img3.FadeTo(0, 0);
                await Img1.FadeTo(1, 0);
            }
            else if (index == 2)
            {
                await Img1.FadeTo(0, 0);
                await Img2.FadeTo(1, 0);
            }
            else
            {
                await Img2.FadeTo(0, 0);
                await Img3.FadeTo(1, 0);
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Unsubscribes from the old view model before switching, so an earlier message's Play
            // event no longer reaches this view.
            if (_viewModel != null)
            {
                _viewModel.Play -= OnAudioPlay;
            }

            _viewModel = BindingContext as MyAudioMessageViewModel;
            if (_viewModel != null)
            {
                _currentPath = _viewModel.AbsoluteAudioPath;
                _viewModel.Play += OnAudioPlay;
            }

            if (_selfViewModel != null)
            {
                _selfViewModel.Play -= OnAudioPlay;
            }

            // If the context is a SelfAudioMessageViewModel, its path takes the place of any set
            // above.
            _selfViewModel = BindingContext as SelfAudioMessageViewModel;
            if (_selfViewModel != null)
            {
                _currentPath = _selfViewModel.AbsoluteAudioPath;
                _selfViewModel.Play += OnAudioPlay;
            }
        }

        private void OnAudioPlay(object sender, string path)
        {
            _audioPlayer.Play(path);
        }

        private static void OnDurationPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is MyAudioMessageView view)
            {
                // The cast is safe because the property was registered with type int.
                var seconds = (int)newvalue;
                view.SetAudioDurationTime(seconds);
            }
        }
    }
}
