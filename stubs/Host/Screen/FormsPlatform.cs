// Stands in for a Xamarin.Forms platform (Forms.Init of a head): Device.PlatformServices on the UI loop, the system
// resources, application properties kept in a file, the app's storage folder and an animation ticker.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Stubs.Host
{
    public static class FormsPlatform
    {
        /// <summary>
        /// What Forms.Init does; runs before the app's Application is made. runtimePlatform is the head's (Device.Android…).
        /// </summary>
        public static void Init(UiLoop loop, string runtimePlatform, string dataFolder)
        {
            Directory.CreateDirectory(dataFolder);
            Device.PlatformServices = new PlatformServices(loop, runtimePlatform, dataFolder);
            // Every run is given the phone idiom here, whatever the head. A real Forms.Init on
            // Android picks tablet or phone from the device's screen size.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.RegisterSingleton<IDeserializer>(new PropertiesFile(Path.Combine(dataFolder, "properties.json")));
        }

        class PlatformServices : IPlatformServices
        {
            readonly UiLoop loop;
            readonly string folder;
            static readonly HttpClient http = new HttpClient();

            public PlatformServices(UiLoop loop, string runtimePlatform, string folder)
            {
                this.loop = loop;
                RuntimePlatform = runtimePlatform;
                this.folder = folder;
            }

            public bool IsInvokeRequired => !loop.IsUiThread;
            public string RuntimePlatform { get; }
            /// <summary>
            /// The theme is always Light here. A real platform reports the system's light or dark
            /// setting and raises RequestedThemeChanged when that setting changes.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => loop.Post(action);

            public Ticker CreateTicker() => new LoopTicker(loop);

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                    return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "").ToLowerInvariant();
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 12;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    case NamedSize.Title: return 24;
                    case NamedSize.Header: return 28;
                    default: return 14;
                }
            }

            /// <summary>
            /// Every name gives Color.Default here, whereas real platforms map some names to their
            /// system colors.
            /// </summary>
            public Color GetNamedColor(string name) => Color.Default;

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);

            public IIsolatedStorageFile GetUserStoreForApplication() => new StorageFolder(Path.Combine(folder, "store"));

            public void OpenUriAction(Uri uri) => Console.WriteLine("(the browser opens " + uri + ")");

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => loop.Post(() =>
                {
                    if (!callback())
                        timer.Dispose();
                    else
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                }), null, interval, Timeout.InfiniteTimeSpan);
            }

            public void QuitApplication()
            {
                Console.WriteLine("(the app quits)");
                loop.Stop();
            }

            // A text screen has no pixels: views measure as one line of text.
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
                new SizeRequest(new Size(Math.Min(widthConstraint, 100), Math.Min(heightConstraint, 20)));
        }

        class LoopTicker : Ticker
        {
            readonly UiLoop loop;
            Timer timer;

            public LoopTicker(UiLoop loop) => this.loop = loop;

            protected override void EnableTimer() =>
                timer = new Timer(_ => loop.Post(() => SendSignals()), null, 16, 16);

            protected override void DisableTimer() => timer?.Dispose();
        }

        class SystemResources : ISystemResourcesProvider
        {
            /// <summary>
            /// The dictionary is empty, so Device.Styles keys such as TitleStyle or BodyStyle find
            /// no system style here. The real platforms supply those styles.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>Application.Properties, kept as JSON in the data folder.</summary>
        class PropertiesFile : IDeserializer
        {
            readonly string path;

            public PropertiesFile(string path) => this.path = path;

            public Task<IDictionary<string, object>> DeserializePropertiesAsync()
            {
                IDictionary<string, object> properties = File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path))
                    : new Dictionary<string, object>();
                return Task.FromResult(properties);
            }

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                File.WriteAllText(path, JsonConvert.SerializeObject(properties));
                return Task.CompletedTask;
            }
        }

        class StorageFolder : IIsolatedStorageFile
        {
            readonly string root;

            public StorageFolder(string root) => this.root = root;

            string Full(string path) => Path.Combine(root, path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) =>
                Task.FromResult<Stream>(new FileStream(Full(path), mode, access));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }
}
