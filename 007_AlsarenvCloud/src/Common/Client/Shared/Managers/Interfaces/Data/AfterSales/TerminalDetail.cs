/*
 * Describes one remote terminal and derives display text and version eligibility from its fields.
 * TerminalName prefers Description over Name and appends a translated SonoPost tag, and
 * DisplayName prefers the remark's composed name over TerminalName. Both IsValidFor checks go
 * through CheckVersion, which parses AppVersion and sets MainVersion as a side effect. MainVersion
 * therefore stays null until one of those checks runs with a non-empty AppVersion.
 */
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
{
    public class TerminalDetail
    {
        #region Public Properties

        public string Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Model { get; set; }

        public string AppVersion { get; set; }

        public string OsVersion { get; set; }

        /// <summary>
        /// Online:  在线
        /// Busy:    忙碌中
        /// Offline: 离线
        /// </summary>
        public TerminalStatus Status { get; set; }

        public string OrganizationDescription { get; set; }

        public bool IsConnected { get; set; }

        /// <summary>
        /// Assigned only by CheckVersion; the constructor never sets it.
        /// </summary>
        public string MainVersion { get; private set; }

        public string SerialNumber { get; private set; }

        public bool IsSonopost { get; private set; }

        /// <summary>
        /// 换成直接获取全名。Description可能为空 (M8)
        /// </summary>
        public string TerminalName
        {
            get
            {
                if (!string.IsNullOrEmpty(Description))
                {
                    return Description + (IsSonopost ? "(" + TranslateHelper.Translate("SonoPost") + ")" : "");
                }
                return Name + (IsSonopost ? "(" + TranslateHelper.Translate("SonoPost") + ")" : "");
            }
        }

        /// <summary>
        /// RemarkInfo must be non-null here; if the remark's name is empty, TerminalName is used
        /// instead.
        /// </summary>
        public string DisplayName => !string.IsNullOrEmpty(RemarkInfo.DisplayName) ? RemarkInfo.DisplayName : TerminalName;

        public TerminalRemark RemarkInfo { get; set; }

        public TerminalDetail(string id, string name, string description, TerminalStatus status, string organizationDescription,
            string appVersion, string model, string osVersion, bool isSonopost, TerminalRemark remarkInfo, string serialNumber = null)
        {
            Id = id;
            Name = name;
            Description = description;
            Status = status;
            OrganizationDescription = organizationDescription;
            AppVersion = appVersion;
            Model = model;
            OsVersion = osVersion;
            IsSonopost = isSonopost;
            RemarkInfo = remarkInfo;
            SerialNumber = serialNumber;
        }

        #endregion Public Properties


        public bool IsValidForRemoteMaintain()
        {
            // Requires minor version 8 or above under the three-part rules; four-part versions use
            // the score threshold instead.
            return CheckVersion(8);
        }

        public bool IsValidForScriptEngineRemoteMaintain()
        {
            // Requires minor version 9 or above; four-part versions always fail this check.
            return CheckVersion(9);
        }

        private bool CheckVersion(int miniMinorVersion)
        {
            if (string.IsNullOrEmpty(AppVersion))
            {
                return false;
            }

            var appVersion = AppVersion;
            // Only the text before the first '|' is parsed, so "1.9.2|rev" gives MainVersion
            // "1.9.2".
            MainVersion = appVersion.Split('|')[0];

            // Any version containing "trunk" or "Trunk" passes both checks without being parsed.
            if (MainVersion.Contains("trunk") || MainVersion.Contains("Trunk"))
            {
                return true;
            }

            var versions = MainVersion.Split('.');
            //M10外带build和gitRevison
            if (versions.Length == 4)
            {
                if (miniMinorVersion == 9) return false;
                int.TryParse(versions[0], out var primaryVersion);
                int.TryParse(versions[1], out var minorVersion);
                int.TryParse(versions[2], out var buildVersion);
                // Scores major*100 + minor*10 + build and ignores the fourth part. "1.6.9.x"
                // scores 169 and passes, "1.6.8.x" scores 168 and fails, and a part that cannot be
                // parsed counts as 0.
                if (primaryVersion * 100 + minorVersion * 10 + buildVersion > 168)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (versions.Length != 3)
            {
                return false;
            }

            if (!int.TryParse(versions[0], out var primaryVersion_) || !int.TryParse(versions[1], out var minorVersion_))
            {
                return false;
            }

            // With a minimum of 8, "1.7.5" fails while "1.8.0" and "2.0.1" pass.
            if (primaryVersion_ < 1 || (primaryVersion_ == 1 && minorVersion_ < miniMinorVersion))
            {
                return false;
            }

            if (!int.TryParse(versions[2], out var buildVersion_))
            {
                // A build such as "3(beta)" or "3_x" is cut at the first '(', '_' or space and
                // parsed as 3; if that also fails, the build counts as 0.
                var buildVersionSplit = versions[2].Split(new[] { '(', '_', ' ' })[0];
                int.TryParse(buildVersionSplit, out buildVersion_);
            }
            if (primaryVersion_ == 1 && minorVersion_ == miniMinorVersion && buildVersion_ < 0)
            {
                return false;
            }

            return true;
        }
    }
}
