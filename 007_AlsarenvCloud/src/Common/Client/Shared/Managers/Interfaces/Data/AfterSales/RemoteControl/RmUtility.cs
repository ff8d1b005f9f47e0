/*
 * Decides whether a patch fits a terminal. The terminal's OS version is matched against the
 * patch's MaxVersion list, and its cleaned app version against the MinVersion list. Both lists are
 * split on "; ", and an empty list accepts any value.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.RemoteControl
{
    public static class RmUtility
    {
        private const string SplitString = "; ";

        public static bool CanApply(this PatchInfo patch, TerminalDetail terminal)
        {
            // Any exception, including one raised by a null MaxVersion or MinVersion, is logged
            // and treated as "not applicable".
            try
            {
                var terminalOsVersion = terminal.OsVersion;
                var terminalAppVersion = terminal.AppVersion;
                return CanApply(patch, terminalOsVersion, terminalAppVersion);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"CanApply Exception: {e}");
                return false;
            }
        }

        private static bool CanApply(PatchInfo patch, string terminalOsVersion, string terminalAppVersion)
        {
            var osVersions = patch.MaxVersion.Split(new[] { SplitString }, StringSplitOptions.RemoveEmptyEntries);
            // A terminal with a null OS version passes only when the patch lists no OS versions.
            var osBool = osVersions.Length == 0 || terminalOsVersion != null && osVersions.Contains(terminalOsVersion);
            if (!osBool)
            {
                return false;
            }

            if (string.IsNullOrEmpty(terminalAppVersion))
            {
                return string.IsNullOrEmpty(patch.MinVersion);
            }

            var terminalAppVersionSplit = terminalAppVersion.Split('|');
            // Keeps the text before the first '|' and then before the first '(', so "1.8.3(abc)|x"
            // becomes "1.8.3", which must equal one list entry exactly.
            var terminalAppVersionClean = terminalAppVersionSplit[0].Split('(')[0];

            var sftpAppVersions = patch.MinVersion.Split(new[] { SplitString }, StringSplitOptions.RemoveEmptyEntries);
            if (sftpAppVersions.Length == 0)
            {
                return true;
            }

            if (sftpAppVersions.Contains(terminalAppVersionClean))
            {
                return true;
            }

            return false;
        }

        public static bool CheckVersion(this PatchInfo patch)
        {
            try
            {
                // Runs the check on the fixed inputs "0" and "0|0" and discards the result; only
                // whether an exception escapes decides the return value.
                CanApply(patch, "0", "0|0");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
