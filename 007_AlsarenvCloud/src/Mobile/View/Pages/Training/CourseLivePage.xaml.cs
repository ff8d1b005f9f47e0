/*
 * Shows a live course view above a chat panel. It resizes the live view between portrait and
 * landscape and slides the chat up when the soft keyboard opens. The constructor hooks the
 * keyboard handler and hides the status bar, and Dispose undoes both. OnAppearing subscribes to
 * screen-status changes and applies the current status at once, and OnDisappearing forces portrait
 * before unsubscribing.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Chat;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Mobile.View.Pages.Training
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CourseLivePage : PrimaryContentPage
	{
		private readonly IPlatformManager _platformManager;
		private readonly IScreenStatusManager _screenStatusManager;

		private readonly double _liveViewLandScapeHeight;
		private readonly double _liveViewPortraitHeight;

		public CourseLivePage()
		{
			InitializeComponent();

			_screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
			_platformManager = AppManager.Instance.GetManager<IPlatformManager>();

			CourseContent.LowerChild(CourseChatView);
			// Resize mode makes the window shrink for the keyboard instead of panning the page.
			_platformManager.KeyboardHelper.SetInputMode(SoftInputMode.Resize);

			_platformManager.KeyboardHelper.KeyBoardHeightChanged += OnKeyBoardHeightChanged;
			_platformManager.StatusBarVisible = false;

			// Portrait height is 40% of the screen height in device-independent units, e.g. 2000 /
			// 2.5 × 0.4 = 320.
			_liveViewPortraitHeight = (App.ScreenHeight / App.Density) * 0.4;
			_liveViewLandScapeHeight = (App.ScreenWidth / App.Density);
			LiveViewContent.HeightRequest = _liveViewPortraitHeight;

			Effects.Add(Effect.Resolve("VCloud.OrientationEffect"));

			
			var vm = BindingContext as StudentCourseLivePageViewModel;
			if (vm != null)
			{
				if (vm.IsNotMeeting)
				{
					CourseChatView.IsVisible = false;
				}
				else
				{
					CourseChatView.IsVisible = true;
				}
			}
		}

		protected override async void OnAppearing()
		{
			base.OnAppearing();

			_screenStatusManager.ScreenStatusChanged += OnScreenStatusChanged;

			// Applies the current status at once, with a null sender, since no change event may
			// fire on entry.
			OnScreenStatusChanged(null, _screenStatusManager.CurrentScreenStatus);
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			// Resets to portrait while still subscribed, so this page's portrait layout is applied
			// on the way out.
			_screenStatusManager.ChangeScreenStatus(ScreenStatus.Portrait);
			_screenStatusManager.ScreenStatusChanged -= OnScreenStatusChanged;
		}

		void OnBackButtonClicked(object sender, EventArgs e)
		{
			// In landscape, Back returns to portrait and resets the live view instead of closing
			// the page.
			if (_screenStatusManager.CurrentScreenStatus == ScreenStatus.LandScape)
			{
				_screenStatusManager.ChangeScreenStatus(ScreenStatus.Portrait);
				LiveView.Reset();
			}
			else
			{
				var vm = BindingContext as StudentCourseLivePageViewModel;
				vm?.CloseCommand.Execute(null);
			}
		}

		void OnScreenStatusChanged(object sender, ScreenStatus e)
		{
			// Layout changes run through the main dispatcher because they touch view properties.
			_platformManager.MainDispatcher.Invoke(() =>
			{
				if (e == ScreenStatus.LandScape)
				{
					LiveViewContent.HeightRequest = _liveViewLandScapeHeight;
     
					CourseChatView.IsVisible = false;

					LiveViewContent.SetValue(Grid.RowSpanProperty, 3);
					_platformManager.KeyboardHelper.HideKeyboard();
				}
				else if (ScreenStatus.Portrait == e)
				{
					LiveViewContent.HeightRequest = _liveViewPortraitHeight;
					LiveViewContent.SetValue(Grid.RowSpanProperty, 1);

					var vm = BindingContext as StudentCourseLivePageViewModel;
					if (vm != null)
					{
						CourseChatView.IsVisible = vm.IsNotMeeting;
					}

				}
			});
		}

		void OnKeyBoardHeightChanged(object sender, double keyBoardHeight)
		{
			// Heights of 100 or less count as a closed keyboard; e.g. 300 lifts the chat 300 units
			// over 250 ms.
			if (keyBoardHeight > 100d)
			{
				CourseChatView.TranslateTo(0,-keyBoardHeight, 250);
			}
			else
			{
				CourseChatView.TranslateTo(0, 0, 250);
			}
		}

		public override void Dispose()
		{
			_platformManager.KeyboardHelper.KeyBoardHeightChanged -= OnKeyBoardHeightChanged;
			_platformManager.StatusBarVisible = true;
			base.Dispose();
		}
	}
}
