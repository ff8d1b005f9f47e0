/*
 * Describes an update package and the event arguments for version checks and package downloads.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public class PackageInfo
    {
        public Version Version { get; }
        public string Url { get; }
        public byte[] FileMD5 { get; }
        /// <summary>
        /// Description is the only settable member, so it can be filled in after construction.
        /// </summary>
        public string Description { get; set; }

        public PackageInfo(Version version, string url, byte[] fileMd5)
        {
            Version = version;
            Url = url;
            FileMD5 = fileMd5;
        }
    }

    public class NewVersionFoundEventArgs : EventArgs
    {
        public PackageInfo PackageInfo { get; }
        public VersionCheckStatus VersionCheckStatus { get; }
        public bool IsManualCheck { get; }

        /// <summary>
        /// packageInfo defaults to null, so PackageInfo is null unless the caller supplies a
        /// package; the check status and manual flag are stored as passed.
        /// </summary>
        public NewVersionFoundEventArgs(bool isManualCheck, VersionCheckStatus versionCheckStatus, PackageInfo packageInfo = null)
        {
            IsManualCheck = isManualCheck;
            VersionCheckStatus = versionCheckStatus;
            PackageInfo = packageInfo;
        }
    }

    /// <summary>
    /// Not derived from EventArgs, unlike the other argument class here; it carries a finished flag
    /// and a file path.
    /// </summary>
    public class PackageDownloadArgs
    {
        public bool Finished { get; }
        public string FilePath { get; }

        public PackageDownloadArgs(bool finished, string filePath)
        {
            Finished = finished;
            FilePath = filePath;
        }
    }
}
