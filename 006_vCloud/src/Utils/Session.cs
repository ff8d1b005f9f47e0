/*
 * Holds the app's login state in static fields and drives sign-in, session checks, sign-out and
 * notification display around that state. Login gets a session through LoginHelper, saves the
 * credentials, loads the profile with SetUserInfo, then raises OnLogon or, when refreshing,
 * OnRefreshingSession, whose handler reloads the main web view with the current SessionID.
 * CheckSession checks an active session and, on failure, either shows a login page when offline or
 * calls RenewSession, which logs in again in refresh mode. Exit ends the server session, clears
 * the static state and swaps the main page for a login page. Constructing a Session makes it the
 * shared Client and reads the stored "username" and "password" properties, which must already
 * exist.
 */
using Plugin.Connectivity;
using Plugin.DeviceOrientation.Abstractions;
using Plugin.Permissions.Abstractions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using vCloud.Pages;
using vCloud.Utils.Dependencies;
using Xamarin.Forms;
using vCloud.Utils.Results;
using System.Net.Http;
using vCloud.Utils.Model;
using vCloud.Utils.Types;
using System.Net;

namespace vCloud.Utils
{
    public class Session
    {
        public static bool HasNotification = false;
        /// <summary>
        /// Once this holds a value, GetAccessToken prefers it over the token it reads from the
        /// platform service.
        /// </summary>
        public static string AccessToken;
        public static string ServerMessage;
        public static int GoogleAnalyticsPeriodicTime = 1;
		/// <summary>
		/// SID, TXID and SessionID are reset to null by Exit; SessionID is saved with the
		/// credentials and passed to the web view reload.
		/// </summary>
		public static string SID;
		public static string TXID;
		public static string SessionID;
        /// <summary>
        /// Set to true only by a Login whose GetSID succeeds; CheckSession contacts the server only
        /// while this is true.
        /// </summary>
        public static bool IsLogon;
        /// <summary>
        /// The constructor creates this only when it is null; Exit replaces it with a new empty
        /// container rather than null.
        /// </summary>
        public static System.Net.CookieContainer MyCookies = null;
        public static Dictionary<string, string> CookieStrings = new Dictionary<string, string>();
        /// <summary>
        /// Points at the most recently constructed Session instance.
        /// </summary>
        public static Session Client;
        /// <summary>
        /// SetUserInfo replaces this with a new object and Exit sets it to null, so readers after
        /// sign-out must expect null.
        /// </summary>
        public static vCloud.Utils.Model.User CurrentUser;
        public static DateTime LastClockTime;
        public static AuthInfoResult ServiceUrl;
        public static string VersionNumber;
        public static string RedirectUrl1;
        public static bool OnChecking;

        public static int SelectedIndex = 0;
        public static bool DebugMode = true;

        public static bool IsMessageShow;
        public static bool IsShowNotificationMessage;
        public static string NotificationTitle;
        public static string NotificationMessage;
        public static string UserId;
        public static string NotificationNotificationType;
        public static string NotificationResourceId;
        public static string NotificationLink;

        private static string _highLightNotificationId;
        public static bool HasHighLightNotificationId;
        /// <summary>
        /// Read-once value: setting it raises HasHighLightNotificationId, and the first read
        /// consumes it.
        /// </summary>
        public static string HighLightNotificationId
        {
            get
            {
                // For example, after setting "42" the first read returns "42" and clears the flag,
                // and a second read returns an empty string.
                string highLightNotificationId = _highLightNotificationId;
                _highLightNotificationId = string.Empty;
                HasHighLightNotificationId = false;
                return highLightNotificationId;
            }

            set
            {
                HasHighLightNotificationId = true;
                _highLightNotificationId = value;
            }
        }

        public static string CurrentExamTitle;
        /// <summary>
        /// Holds the last lifecycle callback as "Resumed", "Paused" or "Destroyed"; it stays null
        /// until one of them runs.
        /// </summary>
        public static string ActivityCase;

        public static void ActivityResumed()
        {
            ActivityCase = "Resumed";
        }

        public static void ActivityPaused()
        {
            ActivityCase = "Paused";
        }

        public static void ActivityDestroyed()
        {
            ActivityCase = "Destroyed";
        }

        public Session()
        {
            // CurrentUser has to exist before GetUsernameAndPassword, because that method writes
            // into it.
            CurrentUser = new vCloud.Utils.Model.User();
            GetUsernameAndPassword();

            Client = this;
            if (MyCookies == null)
            {
                MyCookies = new System.Net.CookieContainer();
            }

            // Each new instance subscribes its own handler to its own refresh event.
            OnRefreshingSession += Session_OnRefreshingSession;
        }

        /// <summary>
        /// On every platform except iOS this polls the platform service once per second until it
        /// returns a non-empty token, with no limit on attempts. A stored AccessToken then
        /// overrides the polled value. On iOS with no stored token, nothing is sent. Exceptions are
        /// caught and discarded.
        /// </summary>
        public async Task GetAccessToken()
        {
            try
            {
                var accessToken = string.Empty;
                if (Device.RuntimePlatform != Device.iOS)
                {
                    while (string.IsNullOrEmpty(accessToken = DependencyService.Get<IAccesTokenLoad>().GetAccessToken()))
                    {
                        await Task.Delay(1000);
                    }
                }

                if (!string.IsNullOrEmpty(AccessToken))
                {
                    accessToken = AccessToken;
                }

                if (!string.IsNullOrEmpty(accessToken))
                {
                    AccessToken = accessToken;

                    using (ServiceClient client = new ServiceClient())
                    {
                        await client.SetAccessToken(AccessToken);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        public event EventHandler<LoginEventArgs> OnLogon;
        public event EventHandler<LoginEventArgs> OnRefreshingSession;

        /// <summary>
        /// Declared async void, so callers cannot await it. The server session is killed first, and
        /// only after that await are the local state and the page replaced.
        /// </summary>
        public async void Exit(bool isMessage, bool deletePassword)
        {
            using (ServiceClient client = new ServiceClient())
            {
                await client.KillSession();
            }

            // Dropping these handlers keeps later logins and notification loads from reaching
            // subscribers of the ended session.
            OnLogon = null;
            OnNotificationLoaded = null;
            if (deletePassword)
            {
                VCloudHelper.Instance.Credentials.DeleteCredentials();
            }

            // Topic unsubscription runs only on Android.
            if (Device.RuntimePlatform == Device.Android)
            {
                DependencyService.Get<IUnsubscribeFromNotificationTopics>().UnsubscribeAll();
            }

            SID = null;
			TXID = null;
			SessionID = null;
            IsLogon = false;
            CurrentUser = null;
            CookieStrings = new System.Collections.Generic.Dictionary<string, string>();
            MyCookies = new System.Net.CookieContainer();

            try
            {
                ContentPage loginPage = null;
                if (VCloudPackageInfo.PackageName == VCloudPackageInfo.VCLOUD)
                {
                    loginPage = new VCloudLoginPage(LoginPageOpeningMode.Normal);
                }
                else if (VCloudPackageInfo.PackageName == VCloudPackageInfo.IXLANIX)
                {
                    loginPage = new IxlaNixLoginPage(LoginPageOpeningMode.Normal);
                }
                // The alert is shown every time the login page appears, not only the first time,
                // and it targets MainPage, which is by then the login page.
                loginPage.Appearing += (sender, e) =>
                {
                    if (isMessage)
                    {
                        Application.Current.MainPage.DisplayAlert(VCloudPackageInfo.PackageName == VCloudPackageInfo.VCLOUD ? "Quaneto VCloud" : "mDoğa", "Oturumunuz sonlandırıldı. Lütfen tekrar giriş yapınız.", "Tamam");
                    }
                };

                // After the await, execution may continue off the UI thread, so both UI changes
                // are queued to the main thread in order: the HUD is dismissed first, then the
                // page is swapped.
                Device.BeginInvokeOnMainThread(() =>
                {
                    DependencyService.Get<IProgressHUD>().Dismiss();
                });

                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage = loginPage;
                });
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Returns true only when GetAuthUserInfo returns a result. Any exception, including one
        /// raised by a missing name, surname or school in the response, is logged and turns into
        /// false.
        /// </summary>
        public async Task<bool> SetUserInfo()
        {
            try
            {
                using (var client = new ServiceClient())
                {
                    var userResult = await client.GetAuthUserInfo();
                    if (userResult != null)
                    {
                        // Name, surname and school name are lower-cased and then passed through
                        // TitleCaseString.
                        Session.CurrentUser = new vCloud.Utils.Model.User
                        {
                            UserId = userResult.userInfoData.userId,
                            UserCategory = userResult.userInfoData.userCategory,
                            Role = userResult.userInfoData.role,
                            Name = CommonFunctions.TitleCaseString(userResult.userInfoData.name.ToLower()),
                            Surname = CommonFunctions.TitleCaseString(userResult.userInfoData.surname.ToLower()),
                            UserCity = userResult.userInfoData.userCity,
                            UserTown = userResult.userInfoData.userTown,
                            SchoolName = CommonFunctions.TitleCaseString(userResult.userInfoData.school.name.ToLower()),
                            SchoolID = userResult.userInfoData.school.id,
                            Configuration = userResult.userInfoData.configuration,
                            authorities = userResult.userInfoData.authorities
                        };

                        // schoolinfo is optional; when it is absent, SchoolCity and SchoolTown
                        // keep their defaults.
                        if (userResult.userInfoData.schoolinfo != null)
                        {
                            Session.CurrentUser.SchoolCity = userResult.userInfoData.schoolinfo.city_fk;
                            Session.CurrentUser.SchoolTown = userResult.userInfoData.schoolinfo.town_fk;
                        }

                        Session.CurrentUser.PointTypeID = userResult.userInfoData.pointtypeid;
                        Session.CurrentUser.PointTypeName = userResult.userInfoData.pointtypename;
                        Session.CurrentUser.MobilePhone = userResult.userInfoData.mobilePhone;
                        Session.CurrentUser.SMSPermission = userResult.userInfoData.smsPermission;
                        Session.CurrentUser.EmailPermission = userResult.userInfoData.emailPermission;
                        Session.CurrentUser.CallCenterPermission = userResult.userInfoData.callCenterPermission;
                        Session.CurrentUser.Address = userResult.userInfoData.userAdress;
                        Session.CurrentUser.Email = userResult.userInfoData.userEmail;
                        Session.CurrentUser.ClassRoom = userResult.userInfoData.classroom;

                        DependencyService.Get<IDeviceInfo>().Log("INFO - CurrentUser.UserId: " + CurrentUser.UserId);

                        return true;
                    }
                    else
                    {
                        DependencyService.Get<IDeviceInfo>().Log("WARNING - getuserinfo returned null");
                        return false;
                    }
                }
            }
            catch (Exception exception)
            {
                DependencyService.Get<IDeviceInfo>().Log("ERROR - exception on requestiong getuserinfo");
                return false;
            }
        }

        /// <summary>
        /// Throws if either key is absent, because the Properties indexer is used directly.
        /// </summary>
        public static void GetUsernameAndPassword()
        {
            Session.CurrentUser.Username = Application.Current.Properties["username"].ToString();
            Session.CurrentUser.Password = Application.Current.Properties["password"].ToString();
        }

        /// <summary>
        /// The save is started but not awaited, and the method always returns true.
        /// </summary>
        public bool SetUserPreferences()
        {
            Application.Current.Properties["username"] = Session.CurrentUser.Username;
            Application.Current.Properties["password"] = Session.CurrentUser.Password;
            Application.Current.SavePropertiesAsync();

            return true;
        }

        /// <summary>
        /// async void: callers learn the outcome only through OnLogon or OnRefreshingSession,
        /// selected by isRefreshing.
        /// </summary>
        public async void Login(string userName, string password, bool isRefreshing)
        {
            LoginHelper login = new LoginHelper();

            var logon = await login.GetSID(userName, password);
            if (logon == true)
            {
                // The credentials are stored together with the SessionID value current at this
                // point.
                VCloudHelper.Instance.Credentials.SaveCredentials(userName, password, SessionID);
            }

            LoginEventArgs eventArg = new LoginEventArgs { LoginCompleted = logon };
            if (logon)
            {
                // If the first profile load fails, it runs once more and that result is ignored.
                // The smart-class redirect and access-token steps run only when the first attempt
                // succeeds.
                bool userInfoResult = await SetUserInfo();
                if (!userInfoResult)
                {
                    await SetUserInfo();
                }
                else
                {
                    // Find returns null when no authority equals "ROLE_SMARTCLASS", so the
                    // redirect is requested only for users holding that role.
                    if (CurrentUser.authorities.Find(x => x.authority == "ROLE_SMARTCLASS") != null)
                    {
                        using (var client = new ServiceClient())
                        {
                            var smartClassRedirect = await client.RedirectSmartClass();
                            if (smartClassRedirect != null)
                            {
                                VCloudHelper.Instance.SmartClassRedirect = smartClassRedirect;
                            }
                        }
                    }

                    if (CurrentUser == null || string.IsNullOrEmpty(CurrentUser.UserId))
                    {
                        DependencyService.Get<IDeviceInfo>().Log("WARNING - Coluld not send notification access token because UserId is empty");
                    }
                    else
                    {
                        // Not awaited, so on non-iOS platforms the token polling can go on after
                        // Login has raised its event.
                        GetAccessToken();
                    }
                }

                // These are set after the profile load because SetUserInfo replaces CurrentUser
                // with an object that has no username or password.
                CurrentUser.Username = userName;
                CurrentUser.Password = password;

                IsLogon = true;
            }

            if (!isRefreshing)
            {
                OnLogon?.Invoke(this, eventArg);
            }
            else
            {
                OnRefreshingSession?.Invoke(this, eventArg);
            }
        }

        public event EventHandler<NotificationLoadEventArgs> OnNotificationLoaded;

        /// <summary>
        /// async void; subscribers receive the outcome through OnNotificationLoaded.
        /// </summary>
        public async void GetNotifications()
        {
            try
            {
                ServiceClient client = new ServiceClient();
                var result = await client.GetNotifications();

                NotificationLoadEventArgs notificationArg = new NotificationLoadEventArgs();
                // When the service returns null, the event is still raised, with Notifications
                // left unset.
                if (result != null)
                {
                    notificationArg.Notifications = result;
                    notificationArg.HasError = false;
                }

                OnNotificationLoaded?.Invoke(this, notificationArg);
            }
            catch (Exception exception)
            {
                // Raising the event on failure as well means subscribers always hear back, with
                // HasError set.
                NotificationLoadEventArgs notificationArg = new NotificationLoadEventArgs { HasError = true };
                OnNotificationLoaded?.Invoke(this, notificationArg);
            }
        }

        /// <summary>
        /// Until the site has loaded, the details are only stored in the static Notification fields
        /// and IsShowNotificationMessage is set, so they can be shown later.
        /// </summary>
        public async void ShowNotificationMessage(string title, string message, string notificationType, string resourceId, string link, string userId)
        {
            try
            {
                // A failure to dismiss the HUD is swallowed so it cannot block the alert.
                DependencyService.Get<IProgressHUD>().Dismiss();
            }
            catch (Exception ex)
            {
            }

            DependencyService.Get<IDeviceInfo>().Log("VCloudHelper.Instance.HasSiteLoaded: " + VCloudHelper.Instance.HasSiteLoaded.ToString());
            if (VCloudHelper.Instance.HasSiteLoaded)
            {
                IsShowNotificationMessage = false;

                // Cancelled types get a single-button alert. Other types get two buttons, and
                // DisplayAlert returns true only when the first button is chosen, which hands a
                // Notification to the main web view.
                if (CancelNotificationTypes.IsCancelledNotification(notificationType))
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(title, message, "Tamam");
                }
                else
                {
                    var isOpen = await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(title, message, "Aç", "Tamam");
                    if (isOpen)
                    {
                        VCloudHelper.Instance.MainWebView.Notification = new vCloud.Utils.Model.Notification
                        {
                            NotificationTypeId = notificationType,
                            ResourceId = resourceId,
                            UserId = userId
                        };
                    }
                }
            }
            else
            {
                IsShowNotificationMessage = true;
                NotificationTitle = title;
                NotificationMessage = message;
                NotificationNotificationType = notificationType;
                UserId = userId;
                NotificationResourceId = resourceId;
                NotificationLink = link;
            }
        }

        public async Task CheckSession()
        {
            // Skipped entirely while a login page is the main page.
            if (Application.Current.MainPage is IxlaNixLoginPage || Application.Current.MainPage is VCloudLoginPage)
            {
                return;
            }

            LoginHelper login = new LoginHelper();

            if (IsLogon)
            {
                var result = await login.CheckSession();
                if (!result)
                {
                    // When offline, a login page is shown without clearing the session state. When
                    // online, IsMessageShow is set and RenewSession logs in again.
                    if (!CrossConnectivity.Current.IsConnected)
                    {
                        ContentPage loginPage = null;
                        if (VCloudPackageInfo.PackageName == VCloudPackageInfo.VCLOUD)
                        {
                            loginPage = new VCloudLoginPage(LoginPageOpeningMode.Normal);
                        }
                        else if (VCloudPackageInfo.PackageName == VCloudPackageInfo.IXLANIX)
                        {
                            loginPage = new IxlaNixLoginPage(LoginPageOpeningMode.Normal);
                        }

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            Application.Current.MainPage = loginPage;
                        });
                    }
                    else
                    {
                        IsMessageShow = true;
                        DependencyService.Get<IProgressHUD>().Dismiss();
                        RenewSession();
                    }
                }
            }
        }

        /// <summary>
        /// Logs in again with isRefreshing true, so the result arrives through OnRefreshingSession
        /// rather than OnLogon.
        /// </summary>
        public void RenewSession()
        {
            DependencyService.Get<IProgressHUD>().ShowMessage();
            Login(Application.Current.Properties["UserName"].ToString(), Application.Current.Properties["Password"].ToString(), true);
        }

        /// <summary>
        /// Runs for every refresh attempt, successful or not, and reloads the last web view page
        /// with the current SessionID.
        /// </summary>
        private void Session_OnRefreshingSession(object sender, LoginEventArgs e)
        {
            VCloudHelper.Instance.MainWebView.ReloadLast(SessionID);
        }

        public static string BetaType = "beta2/";
        public static bool OpenTestPage = false;
        public static bool RemoteServer = true;
    }
}
