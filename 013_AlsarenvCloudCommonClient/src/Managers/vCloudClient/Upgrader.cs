/*
 * Checks for and downloads client upgrade packages, keeping them in an "Upgrade" folder under the
 * platform's vCloud folder. A check runs under a lock. iOS asks the public store lookup service
 * for the newest version, and other platforms ask the vCloud server through the shared ClientLeaf.
 * The result is reported through NewVersionFound, and CurrentCheckStatus records the last status.
 * Download then fetches the package on a background thread, either over a resumable TCP transfer
 * or through DownloadHelper, retrying on failure. It reports progress through Dowloading and the
 * outcome through DownloadFinished. Package files are named "vCloudUpgrade_<version><ext>", and
 * cleanup uses that name to decide which files to keep.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Storage.Download;
using Alsaren.IUS.Common.Network;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Upgrade;
using Alsaren.IUS.Common.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    public class Upgrader : Interfaces.IUpgrader, Interfaces.IUpgraderShower, IDisposable
    {
        /// <summary>
        /// Serializes version checks against each other and against Reset, so the server leaf
        /// cannot be swapped in the middle of a server check.
        /// </summary>
        protected readonly object _checkNewVersionLocker = new object();
        protected bool _disposed;
        /// <summary>
        /// Connection used for the upgrade-info and description requests; Reset replaces it.
        /// </summary>
        protected ClientLeaf _clientLeaf;

        public event EventHandler<NewVersionFoundEventArgs> NewVersionFound;
        /// <summary>
        /// Carries download progress as a fraction, where 1 means complete.
        /// </summary>
        public event EventHandler<double> Dowloading;
        public virtual event EventHandler<PackageDownloadArgs> DownloadFinished;
        public event EventHandler<double> Patching;

        /// <summary>
        /// CurrentVersion and UpgradeFolder are set before CleanUpgradeFolder runs, because cleanup
        /// compares file versions against CurrentVersion inside that folder. CurrentVersion comes
        /// from the executing assembly, which is the assembly this class is compiled into.
        /// </summary>
        public Upgrader(ClientLeaf clientLeaf)
        {
            CurrentVersion = Assembly.GetExecutingAssembly().GetName().Version;
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            UpgradeFolder = Path.Combine(platformManager.VCloudFolder, "Upgrade");
            if (!Directory.Exists(UpgradeFolder))
                Directory.CreateDirectory(UpgradeFolder);

            CleanUpgradeFolder();
            _clientLeaf = clientLeaf;

            switch (platformManager.OSType)
            {
                case OSType.Android:
                    ClientPlatform = UpgradePlatform.Android;
                    break;
                case OSType.PC:
                    ClientPlatform = UpgradePlatform.PC;
                    break;
                case OSType.IOS:
                    ClientPlatform = UpgradePlatform.IOS;
                    break;
                case OSType.Mac:
                    ClientPlatform = UpgradePlatform.Mac;
                    break;
                // Any OS type not listed above is treated as iOS, so it takes the store lookup
                // path and never downloads.
                default:
                    ClientPlatform = UpgradePlatform.IOS;
                    break;
            }
        }

        ~Upgrader()
        {
            DoDispose();
        }

        protected virtual void CleanUpgradeFolder()
        {
            try
            {
                Logger.WriteLineInfo("CleanUpgradeFolder");
                foreach (var oldPackage in Directory.GetFiles(UpgradeFolder, "vCloudUpgrade*.*"))
                {
                    var needCleanup = false;
                    var packageNameParts = Path.GetFileNameWithoutExtension(oldPackage).Split('_');
                    if (packageNameParts.Length == 2)
                    {
                        Version fileVersion;
                        if (Version.TryParse(packageNameParts[1], out fileVersion))
                        {
                            if (CurrentVersion >= fileVersion) needCleanup = true;
                        }
                        else
                            needCleanup = true;
                    }
                    else
                        needCleanup = true;

                    if (needCleanup)
                    {
                        Logger.WriteLineInfo("CleanUpgradeFolder file:" + oldPackage + " begin");
                        // Each file is deleted in its own try, so a locked or read-only file is
                        // logged and the loop moves on to the next one.
                        try
                        {
                            // The attributes are cleared first so that read-only package files can
                            // still be deleted.
                            File.SetAttributes(oldPackage, FileAttributes.Normal);
                            File.Delete(oldPackage);
                        }
                        catch (Exception e)
                        {
                            Logger.WriteLineError($"CleanUpgradeFolder ex:{oldPackage} ex: {e}");
                        }
                        Logger.WriteLineInfo("CleanUpgradeFolder file:" + oldPackage + " end");
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"CleanUpgradeFolder ex:{e}");
            }
        }

        public VersionCheckStatus CurrentCheckStatus { get; private set; }

        public Version CurrentVersion { get; }
        public string UpgradeFolder { get; }
        public UpgradePlatform ClientPlatform { get; }

        /// <summary>
        /// Returns the name-wise greatest package with this platform's extension that survives
        /// cleanup, or null when none is left.
        /// </summary>
        public virtual string GetUpgradePackage()
        {
            CleanUpgradeFolder();
            var extension = GetExtByPlatform(ClientPlatform); var searchPatten = "vCloudUpgrade*" + extension;
            // Full paths are ordered descending as plain strings, not as parsed versions.
            return Directory.GetFiles(UpgradeFolder, searchPatten).OrderByDescending((t) => t).FirstOrDefault();
        }

        /// <summary>
        /// When manual, non-PC checks run on the caller's thread. The iOS check still returns to
        /// the caller at its first await, because it is async void.
        /// </summary>
        public void StartCheckNewVersion(bool isManual = false)
        {
            if (AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion) //增加判断版本是否需要服务器端的升级检测
            {
                return;
            }

            if (isManual && ClientPlatform != UpgradePlatform.PC)
            {
                DoCheckNewVersion(true);
            }
            else
            {
                Task.Run(() => DoCheckNewVersion(isManual));
            }
        }

        /// <summary>
        /// Before picking the source, PC and Mac skip the check while a download is in progress and
        /// report IsDownloading. Errors thrown by the server path, such as losing the connection or
        /// getting no package info, become CheckVersionFailed. The iOS path catches its own errors,
        /// so those never reach here.
        /// </summary>
        private void DoCheckNewVersion(bool isManual)
        {
            try
            {
                Logger.WriteLineInfo($"StartCheckNewVersion run isManual:{isManual}");
                // For iOS the lock is held only until CheckIosNewVersion reaches its first await,
                // so the rest of that check runs outside the lock.
                lock (_checkNewVersionLocker)
                {
                    if (ClientPlatform == UpgradePlatform.PC && CurrentCheckStatus == VersionCheckStatus.IsDownloading)
                    {
                        OnNewVersionFound(new NewVersionFoundEventArgs(isManual, VersionCheckStatus.IsDownloading));
                        return;
                    }

                    if (ClientPlatform == UpgradePlatform.Mac && CurrentCheckStatus == VersionCheckStatus.IsDownloading)
                    {
                        OnNewVersionFound(new NewVersionFoundEventArgs(isManual, VersionCheckStatus.IsDownloading));
                        return;
                    }

                    if (ClientPlatform == UpgradePlatform.IOS)
                        CheckIosNewVersion(isManual);
                    else
                        CheckNonIosNewVersion(isManual);
                }

                Logger.WriteLineInfo("StartCheckNewVersion done");
            }
            catch (Exception e)
            {
                Logger.WriteLineInfo($"StartCheckNewVersion ex:{e}");
                OnNewVersionFound(new NewVersionFoundEventArgs(isManual, VersionCheckStatus.CheckVersionFailed));
            }
        }

        /// <summary>
        /// Automatic checks stay silent when the client is already up to date, and only a manual
        /// check reports CurrentIsLatestVersion.
        /// </summary>
        private void CheckNonIosNewVersion(bool isManual)
        {
            NewVersionFoundEventArgs args = CheckNewVersionFromvCloud(isManual);
            switch (args.VersionCheckStatus)
            {
                case VersionCheckStatus.FoundNewVersion:
                case VersionCheckStatus.NewVersionDownloaded:
                    OnNewVersionFound(args);
                    break;
                case VersionCheckStatus.CurrentIsLatestVersion:
                    if (isManual) OnNewVersionFound(args);
                    break;
            }
        }

        private async void CheckIosNewVersion(bool isManual)
        {
            try
            {
                using (var webClient = new HttpClient())
                {
                    var url = string.Compare(TranslateHelper.CurrentLanguage, "Chinese",
                        StringComparison.OrdinalIgnoreCase) == 0
                        ? "https://itunes.apple.com/cn/lookup?id=APP_STORE_APP_ID"
                        : "https://itunes.apple.com/us/lookup?id=APP_STORE_APP_ID";
                    var response = await webClient.PostAsync(url, null);
                    var rootResult = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(response.Content.ReadAsStringAsync().Result);

                    if (rootResult == null) return;
                    // A missing "resultCount" key throws KeyNotFoundException here, which the
                    // outer catch logs.
                    if (rootResult.Count < 1 || rootResult["resultCount"] == null) return;

                    if (Convert.ToInt32(rootResult["resultCount"].ToString()) <= 0) return;

                    var results = Newtonsoft.Json.JsonConvert.DeserializeObject<List<object>>(rootResult["results"].ToString());
                    if (results == null) return;
                    if (results.Count <= 0) return;

                    var firstResult = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(results[0].ToString());
                    var appStoreAppVersion = firstResult.ContainsKey("version") ? firstResult["version"].ToString() : string.Empty;
                    var appVesionDescription = firstResult.ContainsKey("releaseNotes") ? firstResult["releaseNotes"].ToString() : string.Empty;

                    Version newAppStoreVersion = null;
                    if (Version.TryParse(appStoreAppVersion, out newAppStoreVersion) && newAppStoreVersion != null)
                    {
                        Logger.WriteLineInfo($"new version:{newAppStoreVersion}, current version:{CurrentVersion}");
                        if (CurrentVersion < newAppStoreVersion)
                        {
                            OnNewVersionFound(new NewVersionFoundEventArgs(isManual, VersionCheckStatus.FoundNewVersion, new PackageInfo(newAppStoreVersion, String.Empty, null) { Description = appVesionDescription }));
                        }
                        else if (isManual)
                        {
                            OnNewVersionFound(new NewVersionFoundEventArgs(isManual, VersionCheckStatus.CurrentIsLatestVersion));
                        }
                    }
                    else
                    {
                        Logger.WriteLineError("Can not parse appStoreAppVersion:" + appStoreAppVersion);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Can not parse appStoreAppVersion:{e}");
            }
        }

        private NewVersionFoundEventArgs CheckNewVersionFromvCloud(bool isManual)
        {
            var clientConnectionManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            if (!clientConnectionManager.IsConnected)
            {
                var serverConfig = AppManager.Instance.GetManager<IClientServerConfigManager>();
                Logger.WriteLineError($@"CheckNewVersionFromvCloud error,Can not connect:{serverConfig.ServerAddress}:{serverConfig.Port}");
                throw new CanNotConnectException();
            }

            var package = GetNewPackageVersion();
            if (package == null) throw new ErrorDataException("GetNewPackageVersion");

            var newVersion = package.Version;
            Logger.WriteLineInfo($"new version:{newVersion}, current version:{CurrentVersion}");
            if (CurrentVersion < newVersion)
            {
                package.Description = GetNewPackageVersionDescription(newVersion);
                var packageName = $"vCloudUpgrade_{newVersion}{GetExtByPlatform(ClientPlatform)}";
                var fileFullPath = Path.Combine(UpgradeFolder, packageName);
                var versionStatus = VersionCheckStatus.FoundNewVersion;

                //If the latest new version already download
                if (File.Exists(fileFullPath))
                {
                    versionStatus = VersionCheckStatus.NewVersionDownloaded;
                }

                return new NewVersionFoundEventArgs(isManual, versionStatus, package);
            }
            else return new NewVersionFoundEventArgs(isManual, VersionCheckStatus.CurrentIsLatestVersion);
        }

        /// <summary>
        /// The status is stored before the event is raised, so handlers that read
        /// CurrentCheckStatus see the new value. Handlers run on whatever thread the check or
        /// download is using.
        /// </summary>
        private void OnNewVersionFound(NewVersionFoundEventArgs args)
        {
            CurrentCheckStatus = args.VersionCheckStatus;
            NewVersionFound?.Invoke(this, args);
        }

        /// <summary>
        /// The server returns the description as a JSON list of Language/Content pairs. The entry
        /// whose language matches the current UI language, ignoring case, is decrypted with
        /// DesBuilder and returned. No reply, no match or any exception gives an empty string.
        /// </summary>
        private string GetNewPackageVersionDescription(Version version)
        {
            try
            {
                using (var getDescReq = MessagePool.GetMessage<GetVersionDescriptionRequest>())
                {
                    getDescReq.Platform = ClientPlatform;
                    getDescReq.Type = UpgradeType.Complete;
                    getDescReq.Version = version;

                    var desObj = GetVersionDescriptionResult.Convert(_clientLeaf.Send(getDescReq, 10000));
                    if (desObj != null && !string.IsNullOrEmpty(desObj.Description))
                    {
                        var desList = JsonHelper.DeserializerJsonResult<List<PackageDescription>>(desObj.Description);
                        var currentLanguage = TranslateHelper.CurrentLanguage;
                        var currentDescription = desList.FirstOrDefault(x => String.Compare(x.Language, currentLanguage, StringComparison.CurrentCultureIgnoreCase) == 0);

                        if (currentDescription != null)
                        {
                            return DesBuilder.Decrypt(currentDescription.Content);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get package desciption error:{ex}");
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds a PackageInfo from the server's upgrade info for this platform and the current
        /// version, or returns null when there is no reply or the request fails.
        /// </summary>
        private PackageInfo GetNewPackageVersion()
        {
            try
            {
                using (var getUpgradeInfoReq = MessagePool.GetMessage<GetUpgradeInfoRequest>())
                {
                    getUpgradeInfoReq.Platform = ClientPlatform;
                    getUpgradeInfoReq.Type = UpgradeType.Complete;
                    getUpgradeInfoReq.CurrentVersion = CurrentVersion.ToString();

                    var result = _clientLeaf.Send(getUpgradeInfoReq, 10000);
                    Logger.WriteLineInfo($"GetNewPackageVersion Platform:{getUpgradeInfoReq.Platform},Type:{getUpgradeInfoReq.Type},CurrentVersion:{getUpgradeInfoReq.CurrentVersion}");
                    var versionInfo = GetUpgradeInfoResult.Convert(result);

                    if (versionInfo != null)
                    {
                        var upgradeUrl = versionInfo.UpgradeUrl;
                        // If NewVersion does not parse, the version stays 0.0. The caller then
                        // finds CurrentVersion newer and reports CurrentIsLatestVersion instead of
                        // failing.
                        var newVersion = new Version();

                        if (Version.TryParse(versionInfo.NewVersion, out Version newCurrentVersion))
                        {
                            newVersion = newCurrentVersion;
                        }
                        Logger.WriteLineInfo($"GetNewPackageVersion GetUpgradeInfoResult.UpgradeUrl:{versionInfo.UpgradeUrl},NewVersion:{versionInfo.NewVersion},newVersion:{newVersion}");
                        var description = versionInfo.Description;
                        var upgradeTypeEnum = versionInfo.UpgadeType;
                        var isIncrementalUpdate = versionInfo.IsIncrementalUpdate;
                        var fileListUrl = versionInfo.FileListUrl;
                        var storageType = versionInfo.StorageType;
                        var upgradeConfig = versionInfo.UpgradeConfig;

                        return new PackageInfo(newVersion, upgradeUrl, description, upgradeTypeEnum, isIncrementalUpdate, fileListUrl, storageType, upgradeConfig);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get package info error:{ex}");
            }
            return null;
        }

        /// <summary>
        /// Downloads in sequence mode: the callback runs once per chunk, appends that chunk's bytes
        /// to the temporary file and reports Index/Count as progress, so chunk 3 of 10 gives 0.3.
        /// The temporary file is renamed to the package path only after the whole transfer has
        /// finished and the stream has been closed.
        /// </summary>
        private void GetClientPackage(ITcpCreator tcpCreator, string packagePath, UpgradePlatform platform, UpgradeType type)
        {
            var getPackageReq = new GetUpgradeFileDataRequest() { Platform = platform, Type = type };
            var tempFile = packagePath + ".tmp";
            using (var fileStream = File.Create(tempFile))
            {
                // A separate leaf is created for this transfer and always closed afterwards, so
                // the shared _clientLeaf is never used for bulk data.
                var downloaderLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Sequence, tcpCreator);
                try
                {
                    downloaderLeaf.Send(getPackageReq, (SequenceSendResult sendResult) =>
                    {
                        var data = GetUpgradeFileDataResult.Convert(sendResult.Result);
                        if (data != null)
                        {
                            var bufferAsync = data.FileData.GetBytes();
                            fileStream.Write(bufferAsync, 0, bufferAsync.Length);
                        }
                        var progress = (double)sendResult.Index / sendResult.Count;
                        Dowloading?.Invoke(this, progress);
                    });
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    downloaderLeaf.Close();
                }
            }
            File.Move(tempFile, packagePath);
        }

        /// <summary>
        /// Resumable download: the partial ".tmp" file beside the package survives between
        /// attempts, and its length is used as the position for each request. For example, with
        /// FileSize 1000 and 400 bytes already saved, the request starts at 400; if 300 bytes
        /// arrive, progress is 0.7 and the loop asks again at 700. A reply that does not grow the
        /// file throws, which stops the loop from spinning forever.
        /// </summary>
        private void GetClientPackageFile(ITcpCreator tcpCreator, string packagePath, UpgradePlatform platform, UpgradeType type, Action<double> progress = null)
        {
            var downloadLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Token, tcpCreator);
            try
            {
                if (!downloadLeaf.Online)
                {
                    throw new Exception("downloadLeaf is offline for download client package file");
                }
                var extName = Path.GetExtension(packagePath);
                // Because the ".tmp" name keeps the version part, CleanUpgradeFolder keeps this
                // file while its version is newer, which is what lets a later attempt resume it.
                var tempFile = Path.ChangeExtension(packagePath, "tmp");
                var downloadOver = false;
                using (var fileStream = !File.Exists(tempFile) ? File.Create(tempFile) : File.Open(tempFile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    while (!downloadOver)
                    {
                        var startPosition = (int)fileStream.Length;
                        using (var getUpgradeFileReq = MessagePool.GetMessage<BreakpointDownloadUpgradeFileDataRequest>())
                        {
                            getUpgradeFileReq.Platform = platform;
                            getUpgradeFileReq.Type = type;
                            getUpgradeFileReq.FilePosition = startPosition;
                            var token = downloadLeaf.ApplyToken();
                            var downloadResult = BreakpointDownloadUpgradeFileDataResult.Convert(downloadLeaf.Send(token, getUpgradeFileReq, 10000));
                            if (downloadResult != null)
                            {
                                BufferSaver.Save(downloadResult.FileData, fileStream);
                                if (fileStream.Length >= downloadResult.FileSize)
                                {
                                    downloadOver = true;
                                }
                                else if (fileStream.Length <= startPosition)
                                {
                                    throw new Exception("No data received for download client package file");
                                }
                                if (progress != null)
                                {
                                    progress((double)fileStream.Length / downloadResult.FileSize);
                                }
                            }
                            else
                            {
                                throw new Exception("Invalid reply for download client package file");
                            }
                        }
                    }
                }

                // Any existing file at the final path is removed first, because File.Move will not
                // overwrite a file.
                packagePath = Path.ChangeExtension(packagePath, extName);
                if (File.Exists(packagePath))
                    File.Delete(packagePath);
                File.Move(tempFile, packagePath);
                if (progress != null)
                {
                    progress(1);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                downloadLeaf.Close();
            }
        }

        /// <summary>
        /// Runs on a background task and returns at once; the outcome arrives only through
        /// DownloadFinished. After one failed attempt it retries up to three more times, 3 seconds
        /// apart, so there are at most four attempts. An InvalidOperationException skips the
        /// retries and reports failure at once.
        /// </summary>
        public void Download(PackageInfo packageInfo)
        {
            Task.Run(() =>
            {
                try
                {
                    CleanUpgradeFolder();
                    // While this status is set, checks on PC and Mac report IsDownloading and do
                    // not query the server.
                    CurrentCheckStatus = VersionCheckStatus.IsDownloading;

                    var packageName = $"vCloudUpgrade_{packageInfo.Version?.ToString()}{GetExtByPlatform(ClientPlatform)}";
                    var upgradeFile = Path.Combine(UpgradeFolder, packageName);

                    if (!DownloadFiles(packageInfo, upgradeFile))
                    {
                        var downloadSuccess = false;
                        var tryTimes = 0;

                        while (tryTimes < 3)
                        {
                            Thread.Sleep(3000);
                            tryTimes++;
                            if (DownloadFiles(packageInfo, upgradeFile))
                            {
                                downloadSuccess = true;
                                break;
                            }
                        }
                        if (!downloadSuccess)
                        {
                            throw new Exception("Request timeout");
                        }
                    }
                    Logger.WriteLineInfo("Download packageInfo url:" + packageInfo.Url + ",upgradeFile:" + upgradeFile);
                    // A successful transfer is still reported as a failure unless the package file
                    // actually exists at the expected path.
                    if (File.Exists(upgradeFile))
                    {
                        DownloadFinished?.Invoke(this, new PackageDownloadArgs(true, upgradeFile));
                    }
                    else
                    {
                        throw new InvalidDataException("Package is broken.");
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Download upgrade package error:{e}");
                    DownloadFinished?.Invoke(this, new PackageDownloadArgs(false, string.Empty));
                }
                finally
                {
                    // The status is always set to DownloadFinished at the end, whether the
                    // download worked or not. It is set directly, so no NewVersionFound event is
                    // raised.
                    CurrentCheckStatus = VersionCheckStatus.DownloadFinished;
                }
            });
        }



        /// <summary>
        /// Lets other code raise DownloadFinished with a sender of its own choosing.
        /// </summary>
        public void DownloadFinishedInvoke(object sender, PackageDownloadArgs e)
        {
            DownloadFinished?.Invoke(sender, e);
        }

        /// <summary>
        /// Lets other code raise Dowloading with a sender of its own choosing.
        /// </summary>
        public void DownloaingInvoke(object sender, double e)
        {
            Dowloading?.Invoke(sender, e);
        }

        /// <summary>
        /// Returns false on any failure so that Download can retry. InvalidOperationException is
        /// the exception: it propagates and ends the download without further retries.
        /// </summary>
        private bool DownloadFiles(PackageInfo packageInfo, string upgradeFile)
        {
            try
            {

                Logger.WriteLineInfo("upgrade by url:" + packageInfo.Url);
                // For SelfCenter storage the URL is given to TcpCreator and fetched with the
                // resumable TCP transfer. Every other storage type goes through DownloadHelper.
                if (packageInfo.StorageType == StorageType.SelfCenter)
                {
                    var tcpCreator = new TcpCreator(packageInfo.Url);
                    GetClientPackageFile(tcpCreator, upgradeFile, ClientPlatform, UpgradeType.Complete, OnDowloading);
                }
                else
                {
                    DownloadHelper.GetFile(packageInfo.Url, upgradeFile, OnDowloading, null, true);
                }

                return true;
            }
            catch (InvalidOperationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"DownloadFiles error:{ex}");
                return false;
            }
        }

        /// <summary>
        /// Picks the extension from ClientPlatform: ".apk" for Android, ".pkg" for Mac, and ".exe"
        /// for everything else, including PC and iOS.
        /// </summary>
        private string GetExtByPlatform(UpgradePlatform platform)
        {
            var packageExtension = ".exe";
            if (ClientPlatform == UpgradePlatform.Android)
                packageExtension = ".apk";
            else if (ClientPlatform == UpgradePlatform.Mac)
                packageExtension = ".pkg";
            return packageExtension;
        }

        /// <summary>
        /// Shared by Dispose and the finalizer and runs only once. It resets the status and sets
        /// the flag; no connection or file is released here.
        /// </summary>
        private void DoDispose()
        {
            if (!_disposed)
            {
                CurrentCheckStatus = VersionCheckStatus.None;
                _disposed = true;
            }
        }

        public void Dispose()
        {
            DoDispose();
            // Dispose has already done the finalizer's work, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Taking the check lock means a server check that is already running keeps using the old
        /// leaf until it finishes.
        /// </summary>
        public void Reset(ClientLeaf clientLeaf)
        {
            lock (_checkNewVersionLocker)
            {
                _clientLeaf = clientLeaf;
            }
        }

        /// <summary>
        /// Shape of one entry in the server's description JSON, which
        /// GetNewPackageVersionDescription deserializes.
        /// </summary>
        [DataContract]
        private class PackageDescription
        {
            [DataMember]
            public string Language { get; set; }

            [DataMember]
            public string Content { get; set; }
        }

        /// <summary>
        /// Passed as the progress callback to both download paths; derived classes can override it
        /// to change how progress is reported.
        /// </summary>
        protected virtual void OnDowloading(double e)
        {
            this.Dowloading?.Invoke(this, e);
        }
    }
}
