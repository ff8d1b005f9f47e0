/*
 * Plays a lecture contest entry video above a grading area and holds off scoring for a ten-second
 * countdown shown on the commit button. The countdown starts the first time the player reports
 * Prepared, and only if the entry's score is not yet completed. Pausing saves the playback
 * position. A later Prepared event seeks back to that position and resumes playback if the app's
 * sleep interrupted it. Keyboard height events slide the grading area up, and Dispose detaches the
 * app, keyboard and timer handlers.
 */
using System;
using System.Threading;
using System.Timers;
using Octane.Xamarin.Forms.VideoPlayer;
using Octane.Xamarin.Forms.VideoPlayer.Constants;
using Octane.Xamarin.Forms.VideoPlayer.Events;
using Syncfusion.ListView.XForms;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels.LectureContest;
using Alsaren.vCloud.Mobile.Utilities.Converts;
using Alsaren.vCloud.Mobile.View.Controls.Common;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Timer = System.Timers.Timer;
namespace Alsaren.vCloud.Mobile.View.Pages.FrontPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LectureContestDetailPage : PrimaryContentPage
    {
        private IPlatformManager _platformManager;
        /// <summary>
        /// Last paused position, consumed and reset to zero by the next non-first Prepared event.
        /// </summary>
        private TimeSpan _pauseTime = TimeSpan.FromSeconds(0);

        private LectureContestEntryDetailViewModel _viewModel;
        private int _maxWaitTime;
        /// <summary>
        /// Seconds left in the countdown, decremented once per timer tick.
        /// </summary>
        private int _currentTime;
        private Timer _timer;
        /// <summary>
        /// Separates the first Prepared event, which starts the countdown, from later re-prepares,
        /// which restore position.
        /// </summary>
        private bool _hasInited = false;
        /// <summary>
        /// Set only when sleep interrupts playback, so resuming plays again only if the video was
        /// not already paused.
        /// </summary>
        private bool _autoPause;

        public LectureContestDetailPage()
        {
            InitializeComponent();

            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _platformManager.KeyboardHelper.SetInputMode(SoftInputMode.Adjust);
            _platformManager.KeyboardHelper.KeyBoardHeightChanged += OnKeyBoardHeightChanged;

            // Divides the screen width by density, then applies 9/16 for a 16:9 video area; for
            // example, a width of 1080 at density 3 gives 360, which yields 202.5.
            LiveViewContent.HeightRequest = App.ScreenWidth / App.Density / 16f * 9f;
            Container.LowerChild(GradeArea);

            App.LifeCycleChanged += OnLifeCycleChanged;
        }

        private void OnLifeCycleChanged(object sender, LifeCycle e)
        {
            if (e == LifeCycle.OnSleep)
            {
                _autoPause = Player.State != PlayerState.Paused;
                Player.Pause();
            }
        }

        private void OnKeyBoardHeightChanged(object sender, double keyBoardHeight)
        {
            // Heights of 100 or less are treated as a hidden keyboard, which puts the grading area
            // back in place.
            if (keyBoardHeight > 100)
            {
                GradeArea.TranslateTo(0, -keyBoardHeight);
            }
            else
            {
                GradeArea.TranslateTo(0, 0);
            }
        }

        protected override void OnBindingContextChanged()
        {
            _viewModel = BindingContext as LectureContestEntryDetailViewModel;
            base.OnBindingContextChanged();

            if (_viewModel.IsContestFinished)
            {
                // A finished contest drops the first tab and shows a single header.
                TabContainer.Items.RemoveAt(0);
                TabContainer.VisibleHeaderCount = 1;
            }
        }

        private void OnPlayerStateChanged(object sender, VideoPlayerStateChangedEventArgs e)
        {
            var state = e.CurrentState;
            if (e.CurrentState == PlayerState.Prepared)
            {
                if (!_hasInited)
                {
                    _hasInited = true;
                    _maxWaitTime = 10;
                    _currentTime = _maxWaitTime;
                    if (!_viewModel.IsScoreCompleted)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            CommitBtn.Text = $"{TranslateHelper.Translate("Commit")}({_maxWaitTime}s)";
                        });
                        StartTimer();
                    }

                    Player.Play();
                }
                else
                {
                    // Truncates to whole seconds, so a pause at 12.8 s resumes at 12 s.
                    int pauseTime = (int)_pauseTime.TotalSeconds;
                    if (pauseTime > 0)
                    {
                        Player.Seek(pauseTime);
                        _pauseTime = TimeSpan.FromSeconds(0);
                    }

                    if (_autoPause)
                    {
                        _autoPause = false;
                        Player.Play();
                    }
                }
            }

            if (e.CurrentState == PlayerState.Paused)
            {
                // Recorded on every pause, including the one triggered by sleep, so the next
                // Prepared can seek back here.
                _pauseTime = Player.CurrentTime;
            }
        }

        private void StartTimer()
        {
            // The null check prevents a second timer from stacking ticks on the same countdown.
            if (_timer == null && !_viewModel.IsScoreCompleted)
            {
                _timer = new Timer();
                _timer.Interval = 1000;
                _timer.AutoReset = true;
                _timer.Elapsed += OnElapsed;
                _timer.Start();
            }
        }

        /// <summary>
        /// Timers Elapsed fires off the UI thread, so button and view-model changes go through the
        /// main dispatcher. Starting from 10, the first tick shows 9s, and the tenth tick reaches
        /// 0, stops the timer and enables scoring.
        /// </summary>
        private void OnElapsed(object sender, ElapsedEventArgs e)
        {
            _currentTime--;
            if (_currentTime <= 0)
            {
                _timer.Stop();
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    CommitBtn.Text = TranslateHelper.Translate("Commit") ?? "";
                    _viewModel.CanScore = true;
                });
            }
            else
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    CommitBtn.Text = $"{TranslateHelper.Translate("Commit")}({_currentTime}s)";
                });
            }
        }

        void SfButton_Clicked(object sender, EventArgs e)
        {
            // Scrolls the message list back to its first item.
            MessageList.ScrollTo(0);
        }

        public override void Dispose()
        {
            // Unsubscribing from app-wide and keyboard events stops them from calling into a
            // disposed page.
            App.LifeCycleChanged -= OnLifeCycleChanged;
            if (_timer != null)
            {
                _timer.Elapsed -= OnElapsed;
                _timer.Stop();
                _timer = null;
            }

            _platformManager.KeyboardHelper.SetInputMode(SoftInputMode.Adjust);
            _platformManager.KeyboardHelper.KeyBoardHeightChanged -= OnKeyBoardHeightChanged;
            base.Dispose();
        }
    }
}
