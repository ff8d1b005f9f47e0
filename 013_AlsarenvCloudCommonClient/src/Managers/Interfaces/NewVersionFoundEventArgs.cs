/*
 * Event data for a version check: whether the user started it manually, the resulting status, and
 * the package found.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class NewVersionFoundEventArgs : EventArgs
    {
        public PackageInfo PackageInfo { get; }

        public VersionCheckStatus VersionCheckStatus { get; }

        public bool IsManualCheck { get; }

        /// <summary>
        /// PackageInfo is null unless supplied.
        /// </summary>
        public NewVersionFoundEventArgs(bool isManualCheck, VersionCheckStatus versionCheckStatus,
            PackageInfo packageInfo = null)
        {
            IsManualCheck = isManualCheck;
            VersionCheckStatus = versionCheckStatus;
            PackageInfo = packageInfo;
        }
    }
}
