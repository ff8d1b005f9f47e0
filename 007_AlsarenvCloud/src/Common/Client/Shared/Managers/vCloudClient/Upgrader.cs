/*
 * Checks for and downloads newer client versions. Non-iOS platforms ask the vCloud server for the
 * latest package over the client leaf, while iOS queries an app store lookup URL. Results reach
 * subscribers through NewVersionFound, and the last reported status is kept for
 * CurrentCheckStatus. Download runs on a background task: it fetches the package in resumable
 * chunks into the Upgrade folder, retries failed attempts and compares the file against the
 * server's MD5 bytes before raising DownloadFinished. CleanUpgradeFolder runs on construction, on
 * lookup and before each download, so the folder only keeps packages newer than the running
 * assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Networks;
using Alsaren.vCloud.Protocol.Messages.Upgrade;
using Message = Alsaren.IUS.Common.Transfer.Message;
using MessagePool = Alsaren.IUS.Common.Transfer.MessagePool;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    /// <summary>
    /// Implements IUpgrader. Checks are serialized by _checkNewVersionLocker, and downloads run on
    /// thread-pool tasks that write _currentCheckStatus without that lock.
    /// </summary>
    public class Upgrader : IUpgrader
    {
        /// <summary>
        /// The leaf used for version and description requests. Reset may replace it, but only under
        /// the same lock that version checks hold.
        /// </summary>
        private ClientLeaf _clientLeaf;
        private readonly UpgradePlatform _clientPlatform;
        private readonly Version _currentVersion;
        /// <summary>
        /// Held for the whole of each version check and by Reset, so the leaf cannot change in the
        /// middle of a check.
        /// </summary>
        private readonly object _checkNewVersionLocker = new object();
        /// <summary>
        /// The "Upgrade" folder under the platform's VCloudFolder. It holds the finished package
        /// files named vCloudUpgrade_&lt;version&gt;&lt;ext&gt; and their partial .tmp downloads.
        /// </summary>
        private readonly string _upgradeFolder;
        private bool _disposed;
        /// <summary>
        /// Written by OnNewVersionFound, Download and DoDispose. Android and Mac checks read it to
        /// avoid starting a check while a download is running.
        /// </summary>
        private VersionCheckStatus _currentCheckStatus;
        public event EventHandler<NewVersionFoundEventArgs> NewVersionFound;
        /// <summary>
        /// Reports download progress as a fraction from 0 to 1.
        /// </summary>
        public event EventHandler<double> Dowloading;
        public event EventHandler<PackageDownloadArgs> DownloadFinished;

        /// <summary>
        /// Shape of one entry in the JSON list returned as a version description: a language name
        /// plus its content, which is passed through DesBuilder.Decrypt.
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
        /// Ensures the Upgrade folder exists and removes stale packages before it stores the leaf
        /// and maps the OS type to an upgrade platform.
        /// </summary>
        public Upgrader(ClientLeaf clientLeaf)
        {
            // The running assembly's version is the baseline for every comparison: folder
            // cleaning, server checks and app store checks.
            this._currentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            var platform = AppManager.Instance.GetManager<IPlatformManager>();
            this._upgradeFolder = Path.Combine(platform.VCloudFolder, "Upgrade");
            if (!Directory.Exists(this._upgradeFolder))
            {
                Directory.CreateDirectory(this._upgradeFolder);
            }
            // Stale packages are deleted right away, so GetUpgradePackage never returns a package
            // that is not newer than the running build.
            this.CleanUpgradeFolder();

            this._clientLeaf = clientLeaf;
            // Android, PC, iOS and Mac map one-to-one. Any other OS type is treated as iOS, which
            // routes its checks to the app store lookup.
            switch (platform.OSType)
            {
                case OSType.Android:
                    {
                        _clientPlatform = UpgradePlatform.Android;
                        break;
                    }

                case OSType.PC:
                    {
                        _clientPlatform = UpgradePlatform.PC;
                        break;
                    }

                case OSType.IOS:
                    {
                        _clientPlatform = UpgradePlatform.IOS;
                        break;
                    }

                case OSType.Mac:
                    {
                        _clientPlatform = UpgradePlatform.Mac;
                        break;
                    }
                default:
                    {
                        _clientPlatform = UpgradePlatform.IOS;
                        break;
                    }
            }

           
        }

        /// <summary>
        /// The finalizer and Dispose share DoDispose, which only resets the status and sets the
        /// flag.
        /// </summary>
        ~Upgrader()
        {
            DoDispose();
        }

        private void CleanUpgradeFolder()
        {
            try
            {
                Logger.WriteLineInfo($"CleanUpgradeFolder");
                // The pattern also matches partial "vCloudUpgrade_2.5.0.0.tmp" files. Those pass
                // the version test when newer, so an unfinished download survives cleaning and can
                // be resumed.
                var files = Directory.GetFiles(this._upgradeFolder, "vCloudUpgrade*.*");
                foreach (var f in files)
                {
                    var someToClean = false;
                    var fileName = Path.GetFileNameWithoutExtension(f);
                    // Splitting on '_' means a version segment that itself contains an underscore
                    // gives more than two parts, and the file is removed.
                    var sFileNames = fileName.Split('_');
                    if (sFileNames.Length == 2)
                    {
                        if (Version.TryParse(sFileNames[1], out var packageVersion))
                        {
                            if (this._currentVersion >= packageVersion)
                            {
                                someToClean = true;
                            }
                        }
                        else
                        {
                            someToClean = true;
                        }
                    }
                    else
                    {
                        someToClean = true;
                    }

                    if (someToClean)
                    {
                        Logger.WriteLineInfo($"CleanUpgradeFolder file:{f} begin");
                        try
                        {
                            // The attributes are cleared first so read-only files can still be
                            // deleted. A failure on one file is logged and the loop moves on to
                            // the next.
                            File.SetAttributes(f, FileAttributes.Normal);
                            File.Delete(f);
                        }
                        catch (Exception exception)
                        {
                            Logger.WriteLineError(
                                $"CleanUpgradeFolder ex:{f} ex: {exception}");
                        }

                        Logger.WriteLineInfo($"CleanUpgradeFolder file:{f} end");
                    }
                }
            }
            catch (Exception e)
            {
                // Errors outside the per-file block, such as a failed directory listing, are only
                // logged, so construction and lookups continue.
                Logger.WriteLineError($"CleanUpgradeFolder ex:{e}");

            }
        }

        /// <summary>
        /// Reflects the last status set by a check, a download or disposal. It is None after
        /// disposal.
        /// </summary>
        public VersionCheckStatus CurrentCheckStatus => this._currentCheckStatus;

        /// <summary>
        /// 查询本地最新可用安装升级包
        /// </summary>
        /// <returns></returns>
        public string GetUpgradePackage()
        {
            // Cleaning first guarantees every remaining package for this platform is newer than
            // the running build.
            this.CleanUpgradeFolder();
            var filter = "vCloudUpgrade*" + GetExtByPlatform(_clientPlatform);
            var packages = Directory.GetFiles(_upgradeFolder, filter);
            // Paths are ordered as text, in descending order, and the first one is taken. The
            // result is null when the folder has no package with this platform's extension.
            return packages.OrderByDescending(t => t).FirstOrDefault();
        }

        /// <summary>
        /// Does nothing in the all-in-one configuration. A manual check on non-Android platforms
        /// runs synchronously on the caller's thread, so its NewVersionFound event is raised before
        /// this returns. Every other case runs on a thread-pool task.
        /// </summary>
        public void StartCheckNewVersion(bool isManual = false)
        {
            var isAio = AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion;
            if (isAio)
            {
                return;
            }

            if (isManual && _clientPlatform != UpgradePlatform.Android)
            {
                DoCheckNewVersion(true);
                return;
            }
            // Automatic checks, and all Android checks, never block the caller.
            Task.Run(() => { this.DoCheckNewVersion(isManual); });
        }

        /// <summary>
        /// Any exception from the check is turned into a CheckVersionFailed event. This covers a
        /// disconnected client, a null server reply, a web failure or malformed app store JSON.
        /// </summary>
        private void DoCheckNewVersion(bool isManual)
        {
            try
            {
                Logger.WriteLineInfo($"StartCheckNewVersion run isManual:{isManual}");
                // Holding the lock for the whole check makes overlapping manual and automatic
                // checks run one after the other.
                lock (this._checkNewVersionLocker)
                {
                    // On Android and Mac, a check made while a download is in progress only
                    // reports IsDownloading and sends no request.
                    if (this._clientPlatform == UpgradePlatform.Android &&
                        this._currentCheckStatus == VersionCheckStatus.IsDownloading)
                    {
                        OnNewVersionFound(new NewVersionFoundEventArgs(isManual,
                            VersionCheckStatus.IsDownloading));
                        return;
                    }

                    if (_clientPlatform == UpgradePlatform.Mac &&
                        _currentCheckStatus == VersionCheckStatus.IsDownloading)
                    {
                        OnNewVersionFound(new NewVersionFoundEventArgs(isManual,
                            VersionCheckStatus.IsDownloading));
                        return;
                    }

                    if (_clientPlatform == UpgradePlatform.IOS)
                    {
                        CheckIosNewVersion(isManual);
                    }
                    else
                    {
                        this.CheckNonIosNewVersion(isManual);
                    }
                }

                Logger.WriteLineInfo($"StartCheckNewVersion done");
            }
            catch (Exception e)
            {
                Logger.WriteLineInfo($"StartCheckNewVersion ex:{e}");
                // The failure status also becomes CurrentCheckStatus through OnNewVersionFound.
                OnNewVersionFound(new NewVersionFoundEventArgs(isManual, VersionCheckStatus.CheckVersionFailed));
            }
        }

        /// <summary>
        /// Asks the server and only raises an event for a found or already downloaded version.
        /// "Latest" is reported only for manual checks, so automatic checks stay silent when
        /// nothing is new.
        /// </summary>
        private void CheckNonIosNewVersion(bool isManual)
        {
            var result = this.CheckNewVersionFromvCloud(isManual);
            switch (result.VersionCheckStatus)
            {
                case VersionCheckStatus.FoundNewVersion:
                case VersionCheckStatus.NewVersionDownloaded:
                // The when filter applies to this label only. An automatic check that finds the
                // current version is latest falls through the switch without raising an event.
                case VersionCheckStatus.CurrentIsLatestVersion
                    when isManual:
                    this.OnNewVersionFound(result);
                    break;
            }
        }

        /// <summary>
        /// Looks up the app in the store and compares its "version" field with the running version.
        /// The store region is chosen from the current UI language: "Chinese", compared ignoring
        /// case, uses the cn lookup and anything else uses us.
        /// </summary>
        private void CheckIosNewVersion(bool isManual)
        {
            using (var client = new WebClient())
            {
                var url = string.Compare(TranslateHelper.CurrentLanguage, "Chinese",
                              StringComparison.CurrentCultureIgnoreCase) == 0
                    ? "http://itunes.apple.com/cn/lookup?id=YOUR_APP_STORE_ID"
                    : "http://itunes.apple.com/us/lookup?id=YOUR_APP_STORE_ID";
                var downData = client.DownloadData(url);
                var appVerson = Encoding.UTF8.GetString(downData);
                var dic = JsonConvert.DeserializeObject<Dictionary<string, object>>(appVerson);
                if (dic == null) return;
                // A reply without a "resultCount" key makes the indexer throw, which
                // DoCheckNewVersion reports as CheckVersionFailed. A count of zero or less returns
                // with no event at all.
                if (dic.Count < 1 || dic["resultCount"] == null) return;
                if (Convert.ToInt32(dic["resultCount"].ToString()) <= 0) return;
                // The "results" array is read back through its JSON text, and only its first entry
                // is examined.
                var results = JsonConvert.DeserializeObject<List<object>>(dic["results"].ToString());
                if (results == null) return;
                if (results.Count <= 0) return;
                var values = JsonConvert.DeserializeObject<Dictionary<string, object>>(results[0].ToString());
                var appStoreAppVersion = values.ContainsKey("version") ? values["version"].ToString() : string.Empty;
                var releaseNotes = values.ContainsKey("releaseNotes") ? values["releaseNotes"].ToString() : string.Empty;
                // A missing or non-numeric version string only logs an error and raises no event.
                if (Version.TryParse(appStoreAppVersion, out var version) && version != null)
                {
                    Logger.WriteLineInfo($"new version:{version}, current version:{this._currentVersion}");
                    if (this._currentVersion < version)
                    {
                        OnNewVersionFound(new NewVersionFoundEventArgs(isManual, VersionCheckStatus.FoundNewVersion,
                            new PackageInfo(version, string.Empty, null)
                            {
                                Description = releaseNotes
                            }));
                    }
                    else
                    {
                        // As on other platforms, "latest" is announced only for a manual check.
                        if (isManual)
                        {
                            OnNewVersionFound(new NewVersionFoundEventArgs(isManual,
                                VersionCheckStatus.CurrentIsLatestVersion));
                        }
                    }
                }
                else
                {
                    Logger.WriteLineError("Can not parse appStoreAppVersion:" + appStoreAppVersion);
                }
            }
        }
        /// <summary>
        /// Throws instead of returning a failure, so that DoCheckNewVersion turns a disconnected
        /// client or a missing server reply into CheckVersionFailed.
        /// </summary>
        private NewVersionFoundEventArgs CheckNewVersionFromvCloud(bool isManual)
        {
            var client = AppManager.Instance.GetManager<IvCloudClientManager>();
            if (!client.IsConnected)
            {
                throw new CanNotConnectException();
            }

            var packageInfo = GetNewPackageVersion();
            if (packageInfo == null)
            {
                // GetNewPackageVersion returns null for both a null reply and a request exception,
                // so both end up here.
                throw new ErrorDataException("GetNewPackageVersion");
            }

            var newVersion = packageInfo.Version;
            Logger.WriteLineInfo($"new version:{newVersion}, current version:{this._currentVersion}");
            if (this._currentVersion < newVersion)
            {
                // The description is fetched only when an update exists. It becomes an empty
                // string if that request fails.
                packageInfo.Description = GetNewPackageVersionDescription(newVersion);
                var upgradeFile = $"vCloudUpgrade_{newVersion}{GetExtByPlatform(_clientPlatform)}";
                var localPackage = Path.Combine(this._upgradeFolder, upgradeFile);

                var status = VersionCheckStatus.FoundNewVersion;
                // A package file already in the folder under the expected name changes the status
                // to NewVersionDownloaded, letting callers skip the download.
                if (File.Exists(localPackage))
                {
                    status = VersionCheckStatus.NewVersionDownloaded;
                }
                return new NewVersionFoundEventArgs(isManual, status, packageInfo);
            }

            return new NewVersionFoundEventArgs(isManual, VersionCheckStatus.CurrentIsLatestVersion);
        }

        /// <summary>
        /// Every reported result also becomes the current status, so Android and Mac later see
        /// IsDownloading only after Download sets it.
        /// </summary>
        private void OnNewVersionFound(NewVersionFoundEventArgs args)
        {
            // The status is stored before handlers run, so a handler that reads CurrentCheckStatus
            // sees the new value.
            this._currentCheckStatus = args.VersionCheckStatus;
            this.NewVersionFound?.Invoke(this, args);
        }

        /// <summary>
        /// Requests the release notes for the given version. The reply holds a JSON list of
        /// PackageDescription, and the entry whose Language matches the current UI language
        /// ignoring case is passed through DesBuilder.Decrypt.
        /// </summary>
        private string GetNewPackageVersionDescription(Version version)
        {
            try
            {
                using (var request = MessagePool.GetMessage<GetVersionDescriptionRequest>())
                {
                    request.Platform = _clientPlatform;
                    request.Type = UpgradeType.Client;
                    request.Version = version;
                    var replyMessage = _clientLeaf.Send(request, 10000);
                    var descriptionResult = GetVersionDescriptionResult.Convert(replyMessage);
                    if (descriptionResult != null && !string.IsNullOrEmpty(descriptionResult.Description))
                    {
                        var packageDescription =
                            JsonHelper.DeserializerJsonResult<List<PackageDescription>>(descriptionResult.Description);

                        var language = TranslateHelper.CurrentLanguage;
                        // If no entry matches the current language, no fallback language is used
                        // and the result is an empty string.
                        var description = packageDescription.FirstOrDefault(x =>
                            string.Compare(x.Language, language, StringComparison.OrdinalIgnoreCase) == 0);
                        if (description != null)
                        {
                            var result = DesBuilder.Decrypt(description.Content);
                            return result;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get package desciption error:{e}");
            }

            // All failures are logged and give an empty string, so a missing description never
            // fails the version check.
            return string.Empty;
        }

        /// <summary>
        /// Asks the server for the newest client package for this platform and builds a PackageInfo
        /// from its URL, version and FileMD5 bytes. It returns null on a null reply or on any
        /// exception.
        /// </summary>
        private PackageInfo GetNewPackageVersion()
        {
            try
            {
                using (var request = MessagePool.GetMessage<GetUpgradeVersionRequest>())
                {
                    request.Platform = _clientPlatform;
                    request.Type = UpgradeType.Client;
                    var replyMessage = this._clientLeaf.Send(request, 10000);
                    var result = GetUpgradeVersionResult.Convert(replyMessage);
                    if (result != null)
                    {
                        var downloadUrl = result.UpgradeUrl;
                        var version = result.Version;
                        // These bytes are later compared byte-for-byte with the hash of the
                        // downloaded file in Download.
                        var md5 = result.FileMD5.GetBytes();
                        return new PackageInfo(version, downloadUrl, md5);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get package info error:{e}");
            }

            return null;
        }
        /// <summary>
        /// Downloads a whole package through callbacks, writing each received chunk to
        /// "&lt;packagePath&gt;.tmp" in order and reporting Index/Count as progress. The temp file
        /// is renamed to packagePath only after the send finishes without throwing.
        /// </summary>
        private void GetClientPackage(ITcpCreator tcpCreator, string packagePath, UpgradePlatform platform,
            UpgradeType type)
        {
            var request = new GetUpgradeFileDataRequest
            {
                Platform = platform,
                Type = type
            };

            var tempDownloadFile = packagePath + ".tmp";

            using (var stream = File.Create(tempDownloadFile))
            {
                var downloadLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.None, tcpCreator);
                try
                {
                    // Each callback appends its chunk to the same stream, so chunks must arrive in
                    // order for the file to be correct.
                    downloadLeaf.Send(request, (sendResult) =>
                    {
                        var result = GetUpgradeFileDataResult.Convert(sendResult.Result);
                        if (result != null)
                        {
                            var downloadBuffer = result.FileData.GetBytes();
                            stream.Write(downloadBuffer, 0, downloadBuffer.Length);
                        }

                        // For example, Index 3 of Count 12 reports 0.25.
                        var progress = (double)sendResult.Index / sendResult.Count;
                        Dowloading?.Invoke(this, progress);
                    });
                }
                catch (Exception exception)
                {
                    throw exception;
                }
                finally
                {
                    downloadLeaf.Close();
                }
            }

            // If Send throws, the exception propagates before this rename, and the partial .tmp
            // file is left behind.
            File.Move(tempDownloadFile, packagePath);
        }

        /// <summary>
        /// Resumable download. Each request asks for data from the current length of the temp file,
        /// appends the reply and repeats until the file reaches the reported FileSize. The temp
        /// file is then renamed to the package path, replacing any existing file.
        /// </summary>
        private void GetClientPackageFile(ITcpCreator tcpCreator, string packagePath,
            UpgradePlatform platform, UpgradeType type, Action<double> progress = null)
        {
            // A fresh leaf is connected to the package URL for each attempt and is always closed
            // in the finally block.
            var downloadLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Single, tcpCreator);
            try
            {
                if (!downloadLeaf.Online)
                {
                    throw new Exception("downloadLeaf is offline for download client package file");
                }

                var extName = Path.GetExtension(packagePath);
                // "vCloudUpgrade_2.5.0.0.exe" becomes "vCloudUpgrade_2.5.0.0.tmp". Because the
                // name stays stable between attempts and runs, an earlier partial file is reopened
                // and extended.
                var tempDownloadFile = Path.ChangeExtension(packagePath, "tmp");
                var downloadCompleted = false;
                using (var stream = File.Exists(tempDownloadFile)
                    ? File.Open(tempDownloadFile, FileMode.Open, FileAccess.Write | FileAccess.Read, FileShare.ReadWrite)
                    : File.Create(tempDownloadFile))
                {
                    while (!downloadCompleted)
                    {
                        // The file length is the resume offset. For example, 3,000,000 bytes
                        // already saved means the next request starts at position 3,000,000.
                        var filePosition = (int)stream.Length;
                        using (var request = MessagePool.GetMessage<BreakpointDownloadUpgradeFileDataRequest>())
                        {
                            request.Platform = platform;
                            request.Type = type;
                            request.FilePosition = filePosition;
                            var token = downloadLeaf.ApplyToken();
                            var replyMessage = downloadLeaf.Send(token, request, 10000);
                            var result = BreakpointDownloadUpgradeFileDataResult.Convert(replyMessage);
                            if (result != null)
                            {
                                BufferSaver.Save(result.FileData, stream);
                                // Completion is judged by the size only. A reply that adds no
                                // bytes before completion throws, so a stalled server ends the
                                // attempt instead of looping forever.
                                if (stream.Length >= result.FileSize)
                                {
                                    downloadCompleted = true;
                                }
                                else if (stream.Length <= filePosition)
                                {
                                    throw new Exception("No data received for download client package file");
                                }

                                // For example, 3,000,000 of 12,000,000 bytes reports 0.25.
                                progress?.Invoke((double)stream.Length / result.FileSize);
                            }
                            else
                            {
                                throw new Exception("Invalid reply for download client package file");
                            }
                        }
                    }
                }

                // This restores the package's own extension, giving the final path next to the
                // temp file.
                packagePath = Path.ChangeExtension(packagePath, extName);
                if (File.Exists(packagePath))
                {
                    // An existing package is deleted first, because File.Move fails when the
                    // target file already exists.
                    File.Delete(packagePath);
                }

                File.Move(tempDownloadFile, packagePath);
                progress?.Invoke(1);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                downloadLeaf.Close();
            }
        }

        /// <summary>
        /// Runs on a background task. It cleans the folder, marks the status IsDownloading and
        /// makes one download attempt. If that fails, it retries up to three more times, 3 seconds
        /// apart, then checks the MD5. Every outcome raises DownloadFinished, and the status always
        /// ends as DownloadFinished.
        /// </summary>
        public void Download(PackageInfo packageInfo)
        {
            Task.Run(() =>
            {
                try
                {
                    CleanUpgradeFolder();

                    // Android and Mac checks that arrive from here on report IsDownloading without
                    // contacting the server.
                    _currentCheckStatus = VersionCheckStatus.IsDownloading;
                    var upgradeFile = $"vCloudUpgrade_{packageInfo.Version}{GetExtByPlatform(_clientPlatform)}";
                    var downloadFile = Path.Combine(this._upgradeFolder, upgradeFile);
                    if (!this.DownloadFiles(packageInfo, downloadFile))
                    {
                        var downloadpackageSucceed = false;
                        // With the first call, this allows at most four attempts. Each retry
                        // resumes from the .tmp file left by the previous one.
                        for (var index = 0; index < 3; index++)
                        {
                            Thread.Sleep(3000);
                            if (this.DownloadFiles(packageInfo, downloadFile))
                            {
                                downloadpackageSucceed = true;
                                index = 0;
                                break;
                            }
                        }

                        if (!downloadpackageSucceed)
                        {
                            throw new Exception("Request timeout");
                        }
                    }

                    byte[] downloadMd5;
                    using (var stream = File.Open(downloadFile, FileMode.Open))
                    {
                        downloadMd5 = MD5.GetHash(stream);
                    }

                    // The package is accepted only when its hash matches the FileMD5 bytes from
                    // the server's version reply. Otherwise the file is deleted, so a broken
                    // package is never offered by GetUpgradePackage.
                    if (packageInfo.FileMD5.SequenceEqual(downloadMd5))
                    {
                        DownloadFinished?.Invoke(this, new PackageDownloadArgs(true, downloadFile));
                    }
                    else
                    {
                        File.Delete(downloadFile);
                        throw new InvalidDataException("Package is broken.");
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Download upgrade package error:{e}");
                    // Failure is reported with an empty path, whether it came from the retries, an
                    // MD5 mismatch or any other exception.
                    DownloadFinished?.Invoke(this, new PackageDownloadArgs(false, string.Empty));
                }
                finally
                {
                    // This status is set even after a failure, which ends the IsDownloading guard
                    // for later checks.
                    this._currentCheckStatus = VersionCheckStatus.DownloadFinished;
                }
            });
        }

        /// <summary>
        /// Returns false for ordinary download errors so that Download can retry. An
        /// InvalidOperationException propagates instead, so Download skips its retries and reports
        /// failure.
        /// </summary>
        private bool DownloadFiles(PackageInfo packageInfo, string upgradeFile)
        {
            try
            {
                var tcpCreator = new TcpCreator(packageInfo.Url);
                GetClientPackageFile(tcpCreator, upgradeFile, this._clientPlatform, UpgradeType.Client,
                    OnDowloading);
                return true; ;
            }
            catch (InvalidOperationException ex)
            {
                throw ex;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"DownloadFiles error:{e}");
                return false;
            }
        }

        /// <summary>
        /// 根据平台返回升级包扩展名
        /// </summary>
        /// <param name="platform"></param>
        /// <returns></returns>
        private string GetExtByPlatform(UpgradePlatform platform)
        {
            // The extension depends on the upgrader's platform: .apk for Android, .pkg for Mac and
            // .exe for everything else, including iOS. The same extension is used by the check,
            // the lookup and the download, so their file names agree.
            var result = ".exe";
            if (_clientPlatform == UpgradePlatform.Android)
            {
                result = ".apk";
            }
            else if (_clientPlatform == UpgradePlatform.Mac)
            {
                result = ".pkg";
            }

            return result;
        }

        /// <summary>
        /// Disposal only resets the status to None and sets the flag. The leaf and any running
        /// tasks are left untouched, and repeated calls do nothing.
        /// </summary>
        private void DoDispose()
        {
            if (_disposed) return;

            this._currentCheckStatus = VersionCheckStatus.None;

            this._disposed = true;
        }

        public void Dispose()
        {
            this.DoDispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The new leaf replaces the old one under the check lock, so a check already in progress
        /// finishes with the previous leaf.
        /// </summary>
        public void Reset(ClientLeaf clientLeaf)
        {
            lock (this._checkNewVersionLocker)
            {
                _clientLeaf = clientLeaf;
            }
        }

        /// <summary>
        /// Progress callback passed to GetClientPackageFile, so Dowloading receives fractions from
        /// 0 to 1 that end with 1 on success.
        /// </summary>
        protected virtual void OnDowloading(double e)
        {
            this.Dowloading?.Invoke(this, e);
        }
    }
}
