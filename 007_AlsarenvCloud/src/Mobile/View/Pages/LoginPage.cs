/*
 * Login page code that adjusts its layout to the screen orientation and controls the soft keyboard
 * through a platform manager fetched once at construction. While the page is shown the keyboard
 * resizes the content, and on leaving that is switched off. On Android, a back press not caused by
 * a close request shuts the app down.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

using Alsaren.vCloud.Common.Client.Common.Interfaces;

using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.Utilities.Converts;
namespace Alsaren.vCloud.Mobile.View.Pages
{
	[global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class LoginPage : global::Alsaren.vCloud.Mobile.View.Pages.PrimaryContentPage
	{
		private readonly IPlatformManager _platformManager;
		public LoginPage()
		{
			InitializeComponent();
			// Kept for the appearing, disappearing and unfocus handlers, which all use it.
			_platformManager=AppManager.Instance.GetManager<IPlatformManager>();
		}
		protected override bool OnBackButtonPressed()
		{
			// When FromClosedRequest is set, shutdown is skipped and only the base handling runs.
			if (!FromClosedRequest)
			{
				switch (Device.RuntimePlatform)
				{
					case (Device.Android):
						var platformManager= AppManager.Instance.GetManager<IPlatformManager>();
						platformManager.ApplicationShutdown();
						break;

				}
			}
			
			return base.OnBackButtonPressed();
		}

		protected override void OnSizeAllocated(double width,double height)
		{
			base.OnSizeAllocated(width,height);
			// Equal width and height counts as portrait; the landscape margin pulls the scroll
			// view up by 100.
			if(width>height){//horizontal
				LoginScrollView.Margin=new Thickness(0,-100,0,0);
				// Only tablets get a new image height; phones keep their own.
				if (Device.Idiom == TargetIdiom.Tablet){
					LoginImage.HeightRequest=530;
				}
			}else{//vertical
				LoginScrollView.Margin=new Thickness(0,0,0,0);
				if (Device.Idiom == TargetIdiom.Tablet){
					LoginImage.HeightRequest=430;
				}
			}
		}

		protected override void OnAppearing()
		{
			_platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustResize);
			base.OnAppearing();
		}

		protected override void OnDisappearing()
		{
			_platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustNone);
			base.OnDisappearing();	
		}

		void PrimaryEntryWithButton_EntryUnFocused (object sender, System.EventArgs e)
		{
			_platformManager.KeyboardHelper.HideKeyboard();
			// Moving focus to the login button keeps the entry from taking focus back.
			LoginBtn.Focus(); 
		}
	}
}
