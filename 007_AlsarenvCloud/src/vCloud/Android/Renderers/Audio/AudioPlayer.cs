/*
 * Plays audio files through one shared Android MediaPlayer and raises events carrying the current
 * file path. Start reuses the player by resetting it and animates a chat voice view by swapping
 * its background for an animation drawable. Play releases any existing player and builds a fresh
 * one with no view animation. Completion and error callbacks raise their event, then reset the
 * player and restore the view's static background. Dispose releases the player and drops the view,
 * and Stop raises AudioStopPlay before doing the same.
 */
using System;
using Android.Media;
using Android.Views;
using Java.Lang;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace vCloud.Android.Renderers.Audio
{
    internal class AudioPlayer : IAudioPlayer, IDisposable
    {
        private string _currentPath;
        private global::Android.Views.View _currentAudioView;
        private MediaPlayer _player;
        private static AudioPlayer _instance;
        /// <summary>
        /// Created on first access and returned for every later access.
        /// </summary>
        public static AudioPlayer Instance => _instance ?? (_instance = new AudioPlayer());

        public event EventHandler<string> AudioPlayCompletion;
        public event EventHandler<string> AudioPlayError;
        public event EventHandler<string> AudioStartPlay;
        public event EventHandler<string> AudioStopPlay;
        public bool IsPlaying => _player != null && _player.IsPlaying;

        public void Start(string audioFilePath, global::Android.Views.View currentAudioView)
        {
            // Stops the previous view's animation before the field is overwritten, because every
            // later stop call only reaches the view held in this field.
            if (_currentAudioView != null)
            {
                StopAudioViewAnimation();
            }

            _currentAudioView = currentAudioView;
            _currentPath = audioFilePath;
            // The first call creates the player and attaches the handlers once. Later calls Reset
            // it back to the idle state, which MediaPlayer requires before SetDataSource can be
            // called again.
            if (_player == null)
            {
                _player = new MediaPlayer();
                _player.Error += OnPlayerOccurredError;
                _player.Completion += OnPlayerCompletion;
            }
            else
            {
                _player.Reset();
            }

            try
            {
                _player.SetAudioStreamType(Stream.Music);
                _player.SetDataSource(audioFilePath);
                // Prepare is synchronous, so this call blocks until the file is ready to play.
                _player.Prepare();
                _player.Start();
                // The animation starts only after playback has started. A failure in any earlier
                // step, or an invalid cast in the animation code, is caught below and logged, and
                // no event is raised.
                StartAudioViewAnimation();
            }
            catch (System.Exception e)
            {
                Logger.WriteLineError($"Play audio error, ex:{e}");
            }
        }

        public void Pause()
        {
            if (IsPlaying)
            {
                StopAudioViewAnimation();
                _player.Pause();
            }
        }

        private void OnPlayerOccurredError(object sender, MediaPlayer.ErrorEventArgs e)
        {
            // The event is raised with the path before the reset, while the view still shows its
            // animation.
            AudioPlayError?.Invoke(this, _currentPath);
            FinishPlayAudio();
        }

        private void OnPlayerCompletion(object sender, EventArgs e)
        {
            AudioPlayCompletion?.Invoke(this, _currentPath);
            FinishPlayAudio();
        }

        public void FinishPlayAudio()
        {
            StopAudioViewAnimation();
            // Unlike Dispose, this keeps both the player and the view reference, so Start can
            // reuse them.
            _player?.Reset();
        }

        public void StopPlayAudio()
        {
            AudioStopPlay?.Invoke(this, _currentPath);
            // Resets the player without changing the view's background.
            _player?.Reset();
        }

        private void StartAudioViewAnimation()
        {
            if (_currentAudioView == null) return;

            // The view's resource id selects the animation. A view with any other id is played
            // without animation.
            if (_currentAudioView.Id == Resource.Id.MyAnimImageView) //MyVoice
            {
                StartMyVoiceAnimation();
            }
            else if (_currentAudioView.Id == Resource.Id.OtherAnimImageView) //OtherVoice
            {
                StartOtherVoiceAnimation();
            }
        }

        private void StopAudioViewAnimation()
        {
            if (_currentAudioView == null) return;
            if (_currentAudioView.Id == Resource.Id.MyAnimImageView) //MyVoice
            {
                StopMyVoiceAnimation();
            }
            else if (_currentAudioView.Id == Resource.Id.OtherAnimImageView) //OtherVoice
            {
                StopOtherVoiceAnimation();
            }
        }

        private void StartMyVoiceAnimation()
        {
            _currentAudioView.SetBackgroundResource(Resource.Drawable.audio_play_my);
            // The cast assumes that the drawable resource is an AnimationDrawable.
            var animationDrawable = (global::Android.Graphics.Drawables.AnimationDrawable)_currentAudioView.Background;
            animationDrawable.Start();
        }

        private void StopMyVoiceAnimation()
        {
            // The type check lets the stop succeed even when the background is not an animation.
            // The static frame is then restored either way.
            if (_currentAudioView.Background is global::Android.Graphics.Drawables.AnimationDrawable animationDrawable)
            {
                animationDrawable.Stop();
            }
            _currentAudioView.SetBackgroundResource(Resource.Drawable.audio_3);
        }

        void StopOtherVoiceAnimation()
        {
            if (_currentAudioView.Background is global::Android.Graphics.Drawables.AnimationDrawable animationDrawable)
            {
                animationDrawable.Stop();
            }
            _currentAudioView.SetBackgroundResource(Resource.Drawable.audio_6);
        }

        private void StartOtherVoiceAnimation()
        {
            _currentAudioView.SetBackgroundResource(Resource.Drawable.audio_play_other);
            var animationDrawable = (global::Android.Graphics.Drawables.AnimationDrawable)_currentAudioView.Background;
            animationDrawable.Start();
        }

        public void Dispose()
        {
            if (_player != null)
            {
                StopAudioViewAnimation();
                // The view reference is cleared along with the player, so a later Start needs a
                // view passed again.

                _player.Error -= OnPlayerOccurredError;
                _player.Completion -= OnPlayerCompletion;
                // The handlers are detached before Release, so this instance no longer receives
                // callbacks from the released player.
                _player.Release();
                _player = null;
                _currentAudioView = null;
            }
        }

        public void Play(string audioFilePath)
        {
            try
            {
                //停止正在播放的声音
                if (_player != null)
                {
                    // Dispose sets the player to null, so the check below always builds a new
                    // player.
                    Dispose();
                    // The completion event still reports the previous path, because the new path
                    // has not been stored yet.
                    AudioPlayCompletion?.Invoke(this, _currentPath);
                }
                _currentPath = audioFilePath;
                AudioStartPlay?.Invoke(this, _currentPath);
                if (_player == null)
                {
                    _player = new MediaPlayer();
                    _player.Error += OnPlayerOccurredError;
                    _player.Completion += OnPlayerCompletion;
                    _player.SetAudioStreamType(Stream.Music);
                    _player.SetDataSource(audioFilePath);
                    _player.Prepare();
                    _player.Start();
                }
            }
            catch (System.Exception e)
            {
                Logger.WriteLineError($"Play audio error, ex:{e}");
            }
        }

        public void Stop()
        {
            // The event fires before Dispose, so listeners see the path of the clip that is
            // stopping.
            AudioStopPlay?.Invoke(this, _currentPath);
            Dispose();
        }
    }
}
