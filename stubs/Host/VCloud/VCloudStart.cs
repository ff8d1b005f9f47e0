// Stands in for the Droid head of the vCloud app (007_AlsarenvCloud/src/vCloud/Droid/MainActivity.cs, OnCreate): the
// package name, Forms.Init (the platform stand-in), the device services the app takes from DependencyService, the push
// service's device token, LoadApplication(new App()) and what follows it. The web view shows through PortalWebView.
using System;
using System.IO;
using vCloud.Controls;
using vCloud.Droid;
using vCloud.Droid.Dependencies;
using vCloud.Utils;
using vCloud.Utils.Dependencies;
using vCloud.Utils.Interfaces;
using Xamarin.Forms;

namespace Stubs.Host.VCloud
{
    public static class VCloudStart
    {
        public static vCloud.App Run(UiLoop loop, string dataFolder, string portal)
        {
            VCloudPackageInfo.PackageName = VCloudPackageInfo.VCLOUD;
            FormsPlatform.Init(loop, Device.Android, dataFolder);
            if (portal != null)
                ServiceClient.BaseUrl = portal;

            var log = Path.Combine(dataFolder, "log.txt");
            DependencyService.Register<ICredentialsService, CredentialsService>();
            DependencyService.Register<IAccesTokenLoad, AccessTokenLoadAndroid>();
            DependencyService.RegisterSingleton<IProgressHUD>(new ProgressHud());
            DependencyService.RegisterSingleton<IDeviceInfo>(new DeviceInfo(log));
            DependencyService.RegisterSingleton<IGAService>(new Analytics(log));
            DependencyService.Register<IAppPackageInfo, AppPackageInfo>();
            DependencyService.Register<IActivityStarter, ActivityStarter>();
            DependencyService.Register<ICameraUtil, CameraUtil>();
            DependencyService.Register<IUnsubscribeFromNotificationTopics, NotificationTopics>();
            // RegistrationIntentService's part: the push service gives this device a token, kept in Global.Token.
            Global.Token = Guid.NewGuid().ToString("N");
            TextScreen.Views[typeof(CustomWebView)] = PortalWebView.Render;

            var app = new vCloud.App();
            app.SendStart();
            Device.BeginInvokeOnMainThread(() => VCloudHelper.Instance.HasSiteLoaded = false);
            GasConnect.Track_App_Event("firstCat", "mainpage.xaml");
            return app;
        }
    }
}
