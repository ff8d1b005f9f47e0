using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

#line 1 "D:\\vCloud_Trunk\\Client\\Mobile\\Alsaren.vCloud.Mobile\\View\\Pages\\LoginAndRegister\\LoginPage.xaml"
using Alsaren.vCloud.Common.Client.Common.Interfaces;

#line default
#line 2 "D:\\vCloud_Trunk\\Client\\Mobile\\Alsaren.vCloud.Mobile\\View\\Pages\\LoginAndRegister\\LoginPage.xaml"
using Alsaren.vCloud.Common.Client.Managers;
#line default
#line 3 "D:\\vCloud_Trunk\\Client\\Mobile\\Alsaren.vCloud.Mobile\\View\\Pages\\LoginAndRegister\\LoginPage.xaml"
#line default
#line 4 "D:\\vCloud_Trunk\\Client\\Mobile\\Alsaren.vCloud.Mobile\\View\\Pages\\LoginAndRegister\\LoginPage.xaml"
#line default
#line 5 "D:\\vCloud_Trunk\\Client\\Mobile\\Alsaren.vCloud.Mobile\\View\\Pages\\LoginAndRegister\\LoginPage.xaml"
using Alsaren.vCloud.Mobile.Utilities;
#line default
#line 6 "D:\\vCloud_Trunk\\Client\\Mobile\\Alsaren.vCloud.Mobile\\View\\Pages\\LoginAndRegister\\LoginPage.xaml"
using Alsaren.vCloud.Mobile.Utilities.Converts;
#line default
namespace Alsaren.vCloud.Mobile.View.Pages
{
	[global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class LoginPage : global::Alsaren.vCloud.Mobile.View.Pages.PrimaryContentPage
	{
		private readonly IPlatformManager _platformManager;
		public LoginPage()
		{
			InitializeComponent();
#line 21 "D:\\vCloud_Trunk\\Client\\Mobile\\Alsaren.vCloud.Mobile\\View\\Pages\\LoginAndRegister\\LoginPage.xaml"
			_platformManager=AppManager.Instance.GetManager<IPlatformManager>();
#line default
		}
		protected override bool OnBackButtonPressed()
		{
			// Shutdown is skipped when the back press comes from a close request, so that path
			// only reaches the base handling.
			if (!FromClosedRequest)
			{
				switch (Device.RuntimePlatform)
				{
					case (Device.Android):
#line 29 "D:\\vCloud_Trunk\\Client\\Mobile\\Alsaren.vCloud.Mobile\\View\\Pages\\LoginAndRegister\\LoginPage.xaml"
						var platformManager= AppManager.Instance.GetManager<IPlatformManager>();
#line default
#line 30 "D:\\vCloud_Trunk\\Client\\Mobile\\Alsaren.vCloud.Mobile\\View\\Pages\\LoginAndRegister\\LoginPage.xaml"
						// Only Android closes the app on Back; other platforms fall through to the
						// default back handling.
						platformManager.ApplicationShutdown();
#line default
						break;

				}
			}
			
			// The base handler still runs after a shutdown request, so its return value decides
			// whether the press is consumed.
			return base.OnBackButtonPressed();
		}

		protected override void OnSizeAllocated(double width,double height)
		{
			base.OnSizeAllocated(width,height);
			if(width>height){//horizontal
				// In landscape the scroll view is shifted up by 100 units; portrait resets it to
				// zero, so each rotation fully overwrites the previous margin.
				LoginScrollView.Margin=new Thickness(0,-100,0,0);
				if (Device.Idiom == TargetIdiom.Tablet){
#line 45 "D:\\vCloud_Trunk\\Client\\Mobile\\Alsaren.vCloud.Mobile\\View\\Pages\\LoginAndRegister\\LoginPage.xaml"
					// On tablets the landscape logo is 530 tall. Portrait sets it back to 430, the
					// same as the tablet value in the layout, so rotating back restores it. Phones
					// keep 240 in both orientations.
					LoginImage.HeightRequest=530;
#line default
				}
			}else{//vertical
				LoginScrollView.Margin=new Thickness(0,0,0,0);
				if (Device.Idiom == TargetIdiom.Tablet){
#line 50 "D:\\vCloud_Trunk\\Client\\Mobile\\Alsaren.vCloud.Mobile\\View\\Pages\\LoginAndRegister\\LoginPage.xaml"
					LoginImage.HeightRequest=430;
#line default
				}
			}
		}

		protected override void OnAppearing()
		{
#line 58 "D:\\vCloud_Trunk\\Client\\Mobile\\Alsaren.vCloud.Mobile\\View\\Pages\\LoginAndRegister\\LoginPage.xaml"
			// AdjustResize applies only while this page is visible, so the keyboard shrinks the
			// page and the scroll view can still reach the entries.
			_platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustResize);
#line default
			base.OnAppearing();
		}

		protected override void OnDisappearing()
		{
#line 64 "D:\\vCloud_Trunk\\Client\\Mobile\\Alsaren.vCloud.Mobile\\View\\Pages\\LoginAndRegister\\LoginPage.xaml"
			// AdjustNone is restored on leaving so other pages do not inherit the resize
			// behaviour.
			_platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustNone);
#line default
			base.OnDisappearing();	
		}

		void PrimaryEntryWithButton_EntryUnFocused (object sender, System.EventArgs e)
		{
#line 68 "D:\\vCloud_Trunk\\Client\\Mobile\\Alsaren.vCloud.Mobile\\View\\Pages\\LoginAndRegister\\LoginPage.xaml"
			_platformManager.KeyboardHelper.HideKeyboard();
#line default
#line 69 "D:\\vCloud_Trunk\\Client\\Mobile\\Alsaren.vCloud.Mobile\\View\\Pages\\LoginAndRegister\\LoginPage.xaml"
			// Focus moves to the login button after the keyboard is hidden, so no entry stays
			// focused.
			LoginBtn.Focus(); 
#line default
		}
	}
}
