using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Mobile;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Stubs.Server;
using Alsaren.vCloud.Stubs.Server.Handlers;
using Stubs.Host;
using Stubs.Host.Mobile;
using Xamarin.Forms;

namespace Alsaren.vCloud.Tests
{
    /// <summary>
    /// The Mobile app as stubs/Host starts it (MobileStart.Run on a UI loop, the text screen), against the stand-in
    /// server with every handler and its storage, on free loopback ports. AppManager is static, so there is one app per
    /// test process: tests take it with <see cref="Current"/> in the "Forms" collection, which also gives the Forms
    /// statics back to it (the vCloud app's tests set their own).
    /// </summary>
    public sealed class MobileApp
    {
        static readonly Lazy<MobileApp> instance = new Lazy<MobileApp>(() => new MobileApp());

        public static MobileApp Current
        {
            get
            {
                var app = instance.Value;
                app.Loop.Invoke(() =>
                {
                    FormsPlatform.Init(app.Loop, Device.Android, app.Folder);
                    Application.Current = app.App;
                });
                return app;
            }
        }

        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "mobile-app-" + Guid.NewGuid().ToString("N"));
        public StandInServer Server { get; } = new StandInServer();
        public StartData Data { get; }
        public StorageServer Storage { get; }
        public UiLoop Loop { get; } = new UiLoop();
        public TextScreen Screen { get; }
        public App App { get; }

        MobileApp()
        {
            Server.Start(0);
            Data = StartData.Load(Path.Combine(AppContext.BaseDirectory, "Handlers", "start-data.json"));
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var storagePort = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Storage = new StorageServer(storagePort, Path.Combine(Folder, "storage"));
            LoginHandlers.Register(Server, Data, Storage.Url);

            new Thread(() => Loop.Run(null)) { IsBackground = true }.Start();
            Loop.Invoke(() => FormsPlatform.Init(Loop, Device.Android, Folder));
            App = MobileStart.Run(Folder, Loop.Invoke, () => { });
            HintMessageIndicator.Shown += message => TextScreen.Status = message; // hints show on the screen, as the host's
            Loop.Invoke(() => App.SendStart());
            Screen = new TextScreen(Loop);

            // The server setting page's way: a custom address made the default, then the client leaf reset.
            var serverConfig = Manager<IClientServerConfigManager>().ServerConfig;
            var address = "127.0.0.1:" + Server.Port;
            serverConfig.AddServerAddress(address);
            serverConfig.DedaultServerUrl = serverConfig.ServerUrls.First(u => u.ServerAddress == address);
            Manager<IvCloudClientManager>().ResetClientLeafWithLock();
        }

        public T Manager<T>() where T : Alsaren.IUS.Common.Client.IClientManager => AppManager.Instance.GetManager<T>();

        /// <summary>Logs in through ILoginManager as the login page does, and waits for the result (and the main page).</summary>
        public async Task<LoginArgs> LogInAsync(string name, string password)
        {
            var loginManager = Manager<ILoginManager>();
            var logins = new TaskCompletionSource<LoginArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
            EventHandler<LoginArgs> handler = (sender, e) => logins.TrySetResult(e);
            loginManager.Login += handler;
            try
            {
                await Task.Run(() => loginManager.AccountLogin(Environment.ProcessId, name, password, LoginSource.MobileDevice));
                var result = await logins.Task.WaitAsync(TimeSpan.FromSeconds(30));
                // A log-in closes the login page: the main page loads the account's tabs, as a user waits for.
                if (result.LoginStatus == LoginStatus.LoginSuccess)
                    WaitFor("button: Me");
                Settle();
                return result;
            }
            finally
            {
                loginManager.Login -= handler;
            }
        }

        /// <summary>Waits until the UI loop has been idle for a while and the screen stays the same; returns it.</summary>
        public string Settle()
        {
            string before = null, now = null;
            var until = DateTime.Now.AddSeconds(8); // a clock on the screen (a call's talk time) changes it every second
            do
            {
                before = now;
                while (Loop.Idle < TimeSpan.FromMilliseconds(300))
                    Thread.Sleep(20);
                Loop.Invoke(() => now = Screen.Current());
            } while (now != before && DateTime.Now < until);
            return now;
        }

        /// <summary>Logs in on the login page as a user does (account, password, Log in); returns the main page once
        /// its Me tab shows.</summary>
        public string LogInOnScreen(string name, string password)
        {
            WaitFor("button: Log in");
            Do("type 1 " + name);
            Do("type 2 " + password);
            Do("tap", "button: Log in");
            return WaitFor("button: Me");
        }

        /// <summary>Runs <paramref name="job"/> on the app as the account logged in on the login page; however they
        /// end, then runs <paramref name="putBack"/> (back to the pages and server data other tests rely on) and logs off.</summary>
        public static async Task AsAccount(string name, string password, Func<MobileApp, Task> job, Action<MobileApp> putBack = null)
        {
            var app = Current;
            try
            {
                app.LogInOnScreen(name, password);
                await job(app);
            }
            finally
            {
                putBack?.Invoke(app);
                await app.Manager<ILoginManager>().LogOffAsync();
                app.Settle();
            }
        }

        /// <inheritdoc cref="AsAccount(string, string, Func{MobileApp, Task}, Action{MobileApp})"/>
        public static Task AsAccount(string name, string password, Action<MobileApp> job, Action<MobileApp> putBack = null) =>
            AsAccount(name, password, app => { job(app); return Task.CompletedTask; }, putBack);

        /// <summary>Settles until the screen shows <paramref name="text"/> (at most 30 s); returns the screen.</summary>
        public string WaitFor(string text)
        {
            var until = DateTime.Now.AddSeconds(30);
            string screen;
            while (!(screen = Settle()).Contains(text) && DateTime.Now < until)
                Thread.Sleep(100);
            return screen;
        }

        /// <summary>`tap`/`type` on the first item of the settled screen whose line contains <paramref name="item"/>;
        /// returns the settled screen after it.</summary>
        public string Do(string command, string item, string text = null)
        {
            var number = Regex.Match(Settle(), @"\[(\d+)\] [^\n]*" + Regex.Escape(item)).Groups[1].Value;
            if (number.Length == 0)
                throw new InvalidOperationException($"No \"{item}\" on the screen:\n{Settle()}");
            Loop.Invoke(() => Screen.Execute(command + " " + number + (text == null ? "" : " " + text)));
            return Settle();
        }

        /// <summary>Any screen command (back, show, ...); returns the settled screen after it.</summary>
        public string Do(string line)
        {
            Settle();
            Loop.Invoke(() => Screen.Execute(line));
            return Settle();
        }
    }
}
