using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Mobile;
using Stubs.Host;
using Stubs.Host.Mobile;
using Xamarin.Forms;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>The Mobile app's UI on the host's Forms platform stand-in: App and MainPage start, and every page that
    /// PlatformManager.RegisterPageCreators registers comes from its factory.</summary>
    [Collection("Forms")]
    public class MobilePagesTests
    {
        [Fact]
        public void AppStartsAndEveryRegisteredPageOpens()
        {
            var loop = new UiLoop();
            new Thread(() => loop.Run(null)) { IsBackground = true }.Start();
            var data = Path.Combine(Path.GetTempPath(), "mobile-pages-" + Guid.NewGuid().ToString("N"));
            // The loop is left running: the AppManager started here (static, one per process) keeps this
            // PlatformManager and its loop for the tests that come after.
            loop.Invoke(() => FormsPlatform.Init(loop, Device.Android, data));
            var app = MobileStart.Run(data, loop.Invoke, () => { });
            Assert.IsType<MainPage>(app.MainPage);

            // Pages such as AddFriendsPage are opened only once a user is logged in: give the account manager
            // the account a log-in leaves there.
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            accountManager.GetType().GetField("_accountDetail", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(accountManager, new AccountDetail { Name = "test" });

            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var creators = (Dictionary<Type, Func<IPage>>)uiManager.GetType()
                .GetField("_pageCreators", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(uiManager);
            Assert.Equal(75, creators.Count);
            var failures = new List<string>();
            foreach (var creator in creators)
                loop.Invoke(() =>
                {
                    try
                    {
                        if (!(creator.Value() is Page))
                            failures.Add(creator.Key.Name + ": no page");
                    }
                    catch (Exception e)
                    {
                        failures.Add(creator.Key.Name + ": " + e);
                    }
                });
            Assert.Empty(failures);
        }
    }
}
