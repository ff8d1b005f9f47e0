using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Mobile;
using Alsaren.vCloud.Mobile.View.Pages;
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
            var mobile = MobileApp.Current;
            var loop = mobile.Loop;
            var app = mobile.App;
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
                        var page = creator.Value();
                        if (!(page is Page))
                            failures.Add(creator.Key.Name + ": no page");
                        // Disposed as the app disposes a page it closes, so that no page made here stays hooked to the
                        // app's managers for later tests (one that never had a view model fails to unhook from it).
                        try { (page as PrimaryContentPage)?.Dispose(); }
                        catch (NullReferenceException) when (((Page)page).BindingContext == null) { }
                    }
                    catch (Exception e)
                    {
                        failures.Add(creator.Key.Name + ": " + e);
                    }
                });
            Assert.Empty(failures);
        }

        [Fact]
        public async Task AHintFromAWorkerThreadAndOneFromTheUiThreadAtOnceBothShow()
        {
            var mobile = MobileApp.Current;
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var shown = new List<string>();
            Action<string> record = message => shown.Add(message);
            HintMessageIndicator.Shown += record;
            try
            {
                var both = Task.Run(() => mobile.Loop.Invoke(() =>
                {
                    // A worker asks for a hint while the UI thread is busy, then the UI thread asks for one.
                    var worker = new Thread(() => uiManager.ShowHintMessage("SaveVideoSuccess"));
                    worker.Start();
                    while (worker.ThreadState != ThreadState.WaitSleepJoin)
                        Thread.Sleep(10);
                    uiManager.ShowHintMessage("SaveImageSuccess");
                }));
                await both.WaitAsync(TimeSpan.FromSeconds(10));
                mobile.Settle();
                Assert.Equal(new[] { "SaveImageSuccess", "SaveVideoSuccess" }.Select(m => TranslateHelper.Translate(m)), shown);
            }
            finally
            {
                HintMessageIndicator.Shown -= record;
            }
        }
    }
}
