/*
 * Internal string constants for local storage: configuration and profile file names, the keys
 * IsAllInOneVersion, IsInspectionVersion and VersionInfo, and the Client and Settings names.
 * Changing a value changes the name wherever that constant is used.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    internal class StorageConst
    {
        public const string ReportProfilesName = "ReportProfiles.conf";
        public const string LoginProfileName = "LoginProfile.prof";
        public const string UserSettingName = "UserSetting.conf";
        public const string SettingName = "Setting.conf";
        public const string IsAllInOneVersion = "IsAllInOneVersion";
        /// <summary>
        /// 兼容之前的验光版本
        /// </summary>
        public const string IsInspectionVersion = "IsInspectionVersion";

        /// <summary>
        /// 产品版本
        /// </summary>
        public const string VersionInfo = "VersionInfo";

        public const string UserCommonSettingName = "UserCommonSetting.conf";

        public const string Client = "Client";

        public const string SettingsFolder = "Settings";

    }
}
