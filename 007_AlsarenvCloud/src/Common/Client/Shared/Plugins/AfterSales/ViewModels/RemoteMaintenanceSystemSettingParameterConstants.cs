/*
 * String keys used for remote maintenance system settings, covering DICOM storage SCP address,
 * port and title, feature tabs and a trial option.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class RemoteMaintenanceSystemSettingParameterConstants
    {
        /// <summary>
        /// Static fields, unlike the const ones, can be reassigned at run time and are not embedded
        /// into calling code at compile time.
        /// </summary>
        public static string SysSettingFeatures = "sysSettingFeatures";
        public const string StorageSCPAddress = "DICOMStorageSCPAddress";
        public const string StorageSCPPort = "DICOMStorageSCPPort";
        public const string Storage = "Storage";
        public const string DICOM = "DICOM";
        public const string SysSettingFeaturesTabAvaFeatures = "sysSettingFeaturesTabAvaFeatures";
        public static string StorageSCPSetting = "StorageSCPSetting";
        public static string DICOMEnableStorage = "DICOMEnableStorage";

        public const string StartTrialAllOption = "StartTrialAllOption";
        public const string StorageSCPTitle = "DICOMStorageSCPTitle";
    }
}
