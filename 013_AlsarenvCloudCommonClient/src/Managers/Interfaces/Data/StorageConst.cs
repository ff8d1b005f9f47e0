/*
 * Names used for storage: configuration and profile file names ending in .conf or .prof, a
 * settings folder name and plain keys. Because they are const, their values are compiled into
 * every assembly that uses them. Changing one therefore means rebuilding those callers.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class StorageConst
    {
        public const string ReportProfilesName = "ReportProfiles.conf";
        public const string LoginProfileName = "LoginProfile.prof";

        public const string UserSettingName = "UserSetting.conf";
        public const string SettingName = "Setting.conf";
        public const string IsAllInOneVersion = "IsAllInOneVersion";
        public const string IsInspectionVersion = "IsInspectionVersion";
        public const string VersionInfo = "VersionInfo";
        public const string UserCommonSettingName = "UserCommonSetting.conf";
        public const string Client = "Client";
        public const string SettingsFolder = "Settings";
        public const string PrivacySettingFolder = "PrivacySetting.prof";
        public const string PrivacyPolicyAgreement = "PrivacyPolicyAgreement";
        public const string VBoxNetworkData = "VBoxNetworkData.prof";
    }
}
