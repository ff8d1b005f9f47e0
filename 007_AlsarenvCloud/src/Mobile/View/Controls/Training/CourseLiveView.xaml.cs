/*
 * Toggles the app's screen status between landscape and normal from a button, hiding that button
 * while in landscape.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Training
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CourseLiveView : Grid
	{
		private bool _isFullScreen;

		public CourseLiveView()
		{
			InitializeComponent();
		}

		private void OnFullScreenClick(object sender, EventArgs args)
		{
			_isFullScreen = !_isFullScreen;
			var screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
			screenStatusManager.ChangeScreenStatus(_isFullScreen ? ScreenStatus.Landscape : ScreenStatus.Normal);

			FullScreenButton.IsVisible = !_isFullScreen;
		}

		/// <summary>
		/// Clears the flag and shows the button again without calling the screen status manager, so
		/// the next click requests landscape.
		/// </summary>
		public void Reset()
		{
			_isFullScreen = false;
			FullScreenButton.IsVisible = true;
		}
	}
}
