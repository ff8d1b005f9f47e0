/*
 * Extension helpers that decide whether a patch fits a terminal. The public CanApply reads the OS
 * and app versions from the terminal and passes them to the private overload, logging any
 * exception and returning false. CheckVersion runs the same overload with dummy versions only to
 * see whether it throws.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.RemoteControl
{
    public static class RmUtility
    {
        private const string SplitString = "; ";

        /// <summary>
        /// 检查补丁是否可以应用于给定的IUS版本范围
        /// </summary>
        /// <returns></returns>
        public static bool CanApply(this PatchInfo patch, TerminalDetail terminal)
        {
            try
            {
                var terminalOsVersion = terminal.OsVersion;
                var terminalAppVersion = terminal.AppVersion;

                return CanApply(patch, terminalOsVersion, terminalAppVersion);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("CanApply Exception: {0}", ex));
                return false;
            }
        }

        private static bool CanApply(PatchInfo patch, string terminalOsVersion, string terminalAppVersion)
        {
            // MaxVersion is a "; "-separated list matched against the terminal's OS version by
            // exact string equality, and an empty list means no OS restriction. For example, "A;
            // B" accepts only OS version A or B, and a null OS version is rejected whenever the
            // list is non-empty.
            var maxVersion = patch.MaxVersion.Split(new[] { SplitString }, StringSplitOptions.RemoveEmptyEntries);
            if (maxVersion.Length > 0 ?
                terminalOsVersion == null || !maxVersion.Contains(terminalOsVersion)
                : false)
            {
                return false;
            }

            // Without an app version, the patch applies only if MinVersion is null or empty.
            if (string.IsNullOrEmpty(terminalAppVersion))
            {
                return string.IsNullOrEmpty(patch.MinVersion);
            }

            // Keeps the text before the first '|' and then before the first '(', so "2.1(x)|y"
            // becomes "2.1". That text must equal an entry of MinVersion exactly; no ordering
            // comparison is made.
            var appVersion = terminalAppVersion.Split('|')[0].Split('(')[0];
            var patchMinVersion = patch.MinVersion.Split(new[] { SplitString }, StringSplitOptions.RemoveEmptyEntries);
            if (patchMinVersion.Length == 0)
            {
                return true;
            }
            if (patchMinVersion.Contains(appVersion))
            {
                return true;
            }

            return false;
        }

        public static bool CheckVersion(this PatchInfo patch)
        {
            try
            {
                // The result is ignored. This returns false only when the call throws, for example
                // when the patch or its MaxVersion is null.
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
