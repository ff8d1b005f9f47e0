/*
 * Holds app-wide state and helpers for a Xamarin.Forms app built around a web view, reached
 * through one lazily created shared instance. Methods launch other apps through the platform
 * activity starter, store and replay per-user view paths through Application.Properties, and open
 * QR scanner pages after asking for camera access. HandleVersioning compares the server-sent
 * version with the installed one and prompts for an update. The scanner page fields set by the
 * open methods are what CloseQRReader closes, and RemoteVersion must be set before
 * HandleVersioning runs.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using vCloud.Pages;
using Newtonsoft.Json;
using Plugin.DeviceOrientation;
using Plugin.DeviceOrientation.Abstractions;
using vCloud.Resources;
using System.Net;
using vCloud.Controls;
using vCloud.Utils.Dependencies;
using vCloud.Utils.Results;
using vCloud.Utils.Interfaces;
using Xamarin.Forms.Xaml;
using vCloud.Views;
using vCloud.Helpers;

namespace vCloud.Utils
{
	public class VCloudHelper : Xamarin.Forms.BindableObject, INotifyPropertyChanged
	{
		#region SingletonBulider
		public static VCloudHelper Instance
		{
			get
			{
				// The first access creates the object and logs it through IDeviceInfo; every later
				// access returns that same object.
				if (instance == null)
				{
					DependencyService.Get<IDeviceInfo>().Log("VCloudHelper new instance created");
					instance = new VCloudHelper();
				}
				return instance;
			}
		}
        #endregion
        private static VCloudHelper instance = null;

		public object DataStore;
		public DeviceOrientations LastOrientation;
		public CustomQRCodeScannerPage ScannerPage;
		public QRLoginScannerPage qrLoginScannerPage;

	    public event EventHandler OnSiteLoad;
		public DeviceOrientations UserOrientation = DeviceOrientations.Portrait;
	    public bool IsRemote = true;
        ////Authorization Başlangcıı////
		private AuthInfoResult authInfo;
		public AuthInfoResult AuthInfo { get { return authInfo; } set { authInfo = value; } }
		private string userID;
		public string UserID { get { return userID; } set { userID = value; } }
		private RedirectSmartClassResult smartClassRedirect;
		public RedirectSmartClassResult SmartClassRedirect { get { return smartClassRedirect; } set { smartClassRedirect = value; } }
		private bool hasSiteLoaded;
		/// <summary>
		/// Reads and writes the field of the static instance rather than this object, so the value
		/// reflects the shared instance whatever reference it is called on.
		/// </summary>
		public bool HasSiteLoaded { get { return instance.hasSiteLoaded; } set { instance.hasSiteLoaded = value; } }
		public CustomWebView MainWebView { get; set; }
		public AttachmentView AttachmentView { get; set; }
		public ICredentialsService Credentials
		{
			// Resolved from DependencyService on every read; nothing is cached here.
			get { return DependencyService.Get<ICredentialsService>(); }
		}

		public VersionResult RemoteVersion { get; set; }
		public bool VersionCkecked = false;

		private ServiceClient serviceClient;

		/// <summary>
		/// Any exception from resolving the activity starter or from the launch is caught and
		/// ignored, so callers carry on without knowing whether the app started.
		/// </summary>
		public void StartExternalApp(string bundleName, string playStoreUrl, string param = "")
		{
			try
			{
				DependencyService.Get<IActivityStarter>().StartExternalApp(bundleName, playStoreUrl, param);
			}
			catch (Exception ex)
			{}
		}

		public void StartSolratroApp(string bridgeUrl)
		{
			try
			{
				DependencyService.Get<IActivityStarter>().StartActivity("com.solratro.quaneto", bridgeUrl);
			}
			catch (Exception ex)
			{ }
		}


		/// <summary>
		/// jsonData must carry token, serviceUrl, meetingId and owner keys; a missing token or
		/// serviceUrl makes ToString fail before the HUD is dismissed.
		/// </summary>
		public async void StartZoomClient(string jsonData)
		{

			DependencyService.Get<IProgressHUD>().ShowMessage();

			// Parsed as dynamic so meetingId and owner can be read as members and joined into the
			// URL by their string form.
			dynamic parsedData = Newtonsoft.Json.Linq.JObject.Parse(jsonData);
			string token = parsedData["token"].ToString();
			string serviceUrl = parsedData["serviceUrl"].ToString();

            serviceClient = new ServiceClient();


            // The user's name and surname are escaped, so spaces, '&' or '=' in them do not
            // change the query the live app receives.
            string meetingUrl = "rauntlivescheme://openWithNonceToken?meetingID=" + parsedData.meetingId
                               + "&token=" + token + "&username="
                               + Uri.EscapeDataString(Session.CurrentUser.Name ?? string.Empty) + "&userSurname="
                               + Uri.EscapeDataString(Session.CurrentUser.Surname ?? string.Empty) + "&owner="
                               + parsedData.owner;


			try
			{
				DependencyService.Get<IActivityStarter>().StartZoomClient("com.quaneto.solratro.live", meetingUrl);
			}
			catch (Exception ex)
			{ }

			DependencyService.Get<IProgressHUD>().Dismiss();
		}

		/// <summary>
		/// Expects "key|value": for "u1|a/b|c" the key is "u1" and the value "a/b", anything after
		/// a second '|' is dropped, and input with no '|' throws on the index.
		/// </summary>
		public async void SaveViewPaths(string data)
		{
			string[] splittedData = data.Split('|');
			string key = splittedData[0];
			string value = splittedData[1];

			// An existing key is overwritten, and saving the properties keeps the value across app
			// restarts.
			Application.Current.Properties[key] = value;

			await Application.Current.SavePropertiesAsync();
		}

		/// <summary>
		/// Replays the value that SaveViewPaths stored under this user id into the main web view;
		/// an unknown id does nothing, and MainWebView must already be set.
		/// </summary>
		public async void GetViewPaths(string userId)
		{
			if (Application.Current.Properties.ContainsKey(userId))
			{
				instance.MainWebView.DispatchViewPaths(Application.Current.Properties[userId] as string);
			}
		}

		private LocalizedResources localizedResources;
		public LocalizedResources Resources
		{
			get
			{
				return localizedResources;
			}
			set
			{
				localizedResources = value;
			}
		}

		public string GetResource(string name)
		{
			// A new LocalizedResources is built on each call for the parent of the current culture
			// (for "tr-TR" that is "tr") and replaces Resources before the lookup.
			this.Resources = new LocalizedResources(typeof(AppResources), AppResources.Culture.Parent.Name);
			return this.Resources[name];
		}

		public async void OpenQRLoginScannerPage()
        {
			// The permission result is not checked, so the page is still pushed when camera access
			// is refused.
			await RequestPermission(Permission.Camera);
			if (Instance.MainWebView != null)
            {
				Device.BeginInvokeOnMainThread(() =>
                                               {
                                                   Instance.MainWebView.IsVisible = false;
                });
            }

            DependencyService.Get<IProgressHUD>().Dismiss();

            // Kept in a field so CloseQRReader can close this page later.
            qrLoginScannerPage = new QRLoginScannerPage();
            Device.BeginInvokeOnMainThread(() => Xamarin.Forms.Application.Current.MainPage.Navigation.PushAsync(qrLoginScannerPage));

        }

        public async void OpenQrReader()
        {
            await RequestPermission(Permission.Camera);
            if (Instance.MainWebView != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Instance.MainWebView.IsVisible = false;
                });
            }

            DependencyService.Get<IProgressHUD>().Dismiss();

            // Stored in ScannerPage so CloseQRReader can reach it; the web view is hidden first so
            // the scanner page is not covered.
            ScannerPage = new CustomQRCodeScannerPage();
            Device.BeginInvokeOnMainThread(() => Xamarin.Forms.Application.Current.MainPage.Navigation.PushAsync(ScannerPage));

        }

        /// <summary>
        /// Closes whichever scanner pages have been opened; the fields are not cleared, so a page
        /// opened earlier is closed again on later calls.
        /// </summary>
        public void CloseQRReader()
        {
			if (ScannerPage!=null)
            {                
                ScannerPage.Close();
            }

            if (qrLoginScannerPage != null)
            {
                qrLoginScannerPage.Close();
            }

        }


		/// <summary>
		/// Needs RemoteVersion and its mobileVersionInfo set, and resolves the installed version
		/// through IAppPackageInfo.
		/// </summary>
		public async Task HandleVersioning()
		{
			// Versions are compared numerically segment by segment: "1.10" is newer than "1.9". Only
			// the sign of the comparison is kept, so how far apart the versions are does not matter.
			Int64 compResult = Math.Sign(CompareVersionStrings(RemoteVersion.mobileVersionInfo.version, DependencyService.Get<IAppPackageInfo>().GetAppVersion()));

			// The result is at most one, so the force flag sent by the server alone decides whether
			// the update is forced.
			if (compResult > 1)
			{
				RemoteVersion.mobileVersionInfo.force = true;
			}

			// A positive result means the remote version is newer than the installed one;
			// equal or older versions show no prompt.
			if (compResult > 0)//site newer than app
			{
				DependencyService.Get<IProgressHUD>().Dismiss();

				if (RemoteVersion.mobileVersionInfo.force)
				{
					// Set before the alert so other code can see that a forced update is pending.
					RemoteVersion.mobileVersionInfo.ForcedUpdateAwailable = true;

						await
								Xamarin.Forms.Application.Current.MainPage.DisplayAlert(
									AppResources.CriticalUpdatePopupHeader,
									AppResources.CriticalUpdatePopupMessage,
									AppResources.CriticalUpdatePopupUpdateNowButtonText);

					// The store URL is opened and the app quits; with an empty URL the alert
					// closes and the app keeps running.
					if (RemoteVersion.mobileVersionInfo.url.Length > 0)
					{
						Xamarin.Forms.Device.OpenUri(new Uri(RemoteVersion.mobileVersionInfo.url));
						DependencyService.Get<IDeviceInfo>().Quit();
					}
				}
				else if(await
						Xamarin.Forms.Application.Current.MainPage.DisplayAlert(
							AppResources.NonCriticalUpdatePopupHeader,
							AppResources.NonCriticalUpdatePopupMessage,
							AppResources.NonCriticalUpdatePopupUpdateNowButtonText,
							AppResources.NonCriticalUpdatePopupCloseButtonText))
				{
					if (RemoteVersion.mobileVersionInfo.url.Length > 0)
					{
						Xamarin.Forms.Device.OpenUri(new Uri(RemoteVersion.mobileVersionInfo.url));
						DependencyService.Get<IDeviceInfo>().Quit();
					}
				}
			}
		}


		/// <summary>
		/// Returns a positive value when a is newer, negative when older and zero when equal, by
		/// comparing dot-separated segments in turn.
		/// </summary>
		private static long CompareVersionStrings(string a, string b)
		{
			// With a null argument falls back to an ordinal compare, where null orders before any
			// string.
			if (a == null || b == null)
				return String.Compare(a, b, StringComparison.Ordinal);
			string[] x = a.Split('.');
			string[] y = b.Split('.');
			for (int i = 0; i < Math.Max(x.Length, y.Length); i++)
			{
				// The shorter version is padded with "0" segments, so "2" and "2.0" compare equal.
				string sx = i < x.Length ? x[i] : "0";
				string sy = i < y.Length ? y[i] : "0";
				long nx, ny;
				// Numeric segments subtract: "1.10" against "1.9" gives 10 - 9 = 1. When either
				// segment is not a number, the two are compared as ordinal text instead, so "1b"
				// is newer than "1a".
				if (long.TryParse(sx, out nx) && long.TryParse(sy, out ny))
				{
					if (nx != ny) return nx - ny;
				}
				else
				{
					int c = String.Compare(sx, sy, StringComparison.Ordinal);
					if (c != 0) return c;
				}
			}
			return 0;
		}

		/// <summary>
		/// Asks the user only when the current status is not already Granted, and returns true only
		/// if the final status is Granted.
		/// </summary>
		public async Task<bool> RequestPermission(Permission permission)
		{
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(permission);
                if (status != PermissionStatus.Granted)
                {
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(permission);
                    // The request result is a map keyed by permission, so the status is read back
                    // under the same permission that was asked for.
                    status = results[permission];
                }

                if (status == PermissionStatus.Granted)
                {
                    return true;
                }


                return false;
            }
            catch (Exception ex)
            {
                // Any failure while checking or requesting counts as not granted.
                return false;
            }



		}
    }
}
