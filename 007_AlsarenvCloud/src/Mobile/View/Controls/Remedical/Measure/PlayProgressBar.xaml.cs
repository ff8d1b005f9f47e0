/*
 * A playback control bar for a measurement display that follows the bound view model's play state.
 * When the binding context changes, it moves its PropertyChanged subscription to the new view
 * model. It then resizes a download highlight and the slider range as DownloadProgress and
 * MaxIndex change. User actions (play, pause, quality, slider drag) call the play view model and
 * then mark the bar active. One reused one-shot timer clears IsActive six seconds later, and
 * Dispose unsubscribes and disposes the view model.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure;
using System;
using System.Timers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical.Measure
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PlayProgressBar : ContentView, IDisposable
	{
		#region Properties

		/// <summary>
		/// Written under _locker because the timer's Elapsed handler clears it from a thread-pool
		/// thread.
		/// </summary>
		public bool IsActive { get; set; }

		#endregion

		#region Events

		public event EventHandler QualityClick;

		#endregion

		#region Memebers

		private readonly IScreenStatusManager _screenStatusManager;
		private MeasureDisplayPageViewModel _viewModel;
		private readonly object _locker = new object();
		private Timer _timer;

		#endregion

		#region Constructors
		public PlayProgressBar()
		{
			InitializeComponent();
			_screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
		}
		#endregion
		#region Methods
		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			// Unsubscribing from the previous view model first stops a replaced context from still
			// updating this control.
			if (_viewModel != null)
			{
				_viewModel.PlayViewModel.PropertyChanged -= OnPlayViewModelPropertyChanged;
			}
			_viewModel = BindingContext as MeasureDisplayPageViewModel;
			if (_viewModel != null)
			{
				_viewModel.PlayViewModel.PropertyChanged += OnPlayViewModelPropertyChanged;
			}
		}

		private void OnPlayViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Below 100 the bar is shown with a highlight scaled to the background's current
			// width; at 100 or more it is hidden.
			if (e.PropertyName == nameof(_viewModel.PlayViewModel.DownloadProgress))
			{
				if (_viewModel.PlayViewModel.DownloadProgress < 100)
				{
					DownloadProgressBar.IsVisible = true;
					var backgroundWidth = DownloadProgessBackground.Width;
					var progressWidth = backgroundWidth * (_viewModel.PlayViewModel.DownloadProgress / 100);
					DownloadProgessHighlight.WidthRequest = progressWidth;
				}
				else
				{
					DownloadProgressBar.IsVisible = false;
				}
			}
			if (e.PropertyName == nameof(_viewModel.PlayViewModel.MaxIndex))
			{
				if (_viewModel.PlayViewModel.MaxIndex > 0)
				{
					// Maximum is the last index, MaxIndex minus one, but never below 1: MaxIndex
					// 10 gives 9, and MaxIndex 1 gives 1 rather than 0.
					Slider.Maximum = _viewModel.PlayViewModel.MaxIndex - 1 > 0 ? _viewModel.PlayViewModel.MaxIndex - 1 : 1;
				}
				Slider.Minimum = _viewModel.PlayViewModel.MinIndex;
			}
		}

		public void UpdateSliderValue(int sliderVlaue)
		{
			Slider.Value = Convert.ToDouble(sliderVlaue);
		}

		/// <summary>
		/// 影像全螢幕
		/// </summary>
		private void OnFullScreenClick(object sender, EventArgs e)
		{
			_screenStatusManager.ChangeScreenStatus(ScreenStatus.Full);
		}

		public void SetFullScreenButtonState(bool state)
		{
			FullScreenButton.IsVisible = state;
		}

		/// <summary>
		/// 调整画质
		/// </summary>
		private void OnQualityClick(object sender, EventArgs e)
		{
			// Playback is paused before QualityClick is raised, so handlers always see a paused
			// player.
			if (_viewModel.PlayViewModel.IsPlaying)
			{
				_viewModel.PlayViewModel.PauseCommand.Execute(null);
			}
			QualityClick?.Invoke(this, EventArgs.Empty);
			SetProcessBarActive();
		}

		private void OnSliderValueChanged(object sender, ValueChangedEventArgs e)
		{
			// Value changes during playback are ignored, so updates such as those from
			// UpdateSliderValue do not cause a seek.
			if (_viewModel.PlayViewModel.IsPlaying)
			{
				return;
			}
			SetProcessBarActive();
			// Rounds to the nearest frame, so 4.6 becomes 5; a frame that is already showing is
			// not replayed.
			var imageIndex = (int)Math.Round(e.NewValue);
			if (_viewModel.PlayViewModel.PlayIndex == imageIndex)
			{
				return;
			}
			// Indices at or above MaxIndex are not played.
			if (imageIndex < _viewModel.PlayViewModel.MaxIndex)
			{
				_viewModel.PlayViewModel.PlayImage(imageIndex);
			}
		}

		public void SetProcessBarActive()
		{
			// Stopping before restarting makes every call begin a fresh six-second window instead
			// of keeping the old deadline.
			_timer?.Stop();
			lock (_locker)
			{
				IsActive = true;
			}
			StartTimer();
		}

		private void StartTimer()
		{
			if (_timer == null)
			{
				// AutoReset false makes the timer fire once per start, and Enabled true starts it
				// as soon as it is created.
				_timer = new Timer { Interval = 6000, AutoReset = false, Enabled = true };
				_timer.Elapsed += OnTimesUp;
			}
			else
			{
				_timer.Start();
			}
		}

		private void OnTimesUp(object sender, ElapsedEventArgs e)
		{
			lock (_locker)
			{
				IsActive = false;
			}
		}

		public void Dispose()
		{
			if (_viewModel != null)
			{
				_viewModel.PlayViewModel.PropertyChanged -= OnPlayViewModelPropertyChanged;
				_viewModel.Dispose();
			}
		}

		private void OnPlay(object sender, EventArgs e)
		{
			_viewModel?.PlayViewModel?.PlayCommand.Execute(null);
			SetProcessBarActive();
		}

		private void OnPause(object sender, EventArgs e)
		{
			_viewModel?.PlayViewModel?.PauseCommand.Execute(null);
			SetProcessBarActive();
		}
		#endregion
	}
}
