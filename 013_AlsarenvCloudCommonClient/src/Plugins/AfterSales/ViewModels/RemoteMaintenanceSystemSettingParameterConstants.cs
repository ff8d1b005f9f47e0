/*
 * Holds the string keys for remote maintenance system setting parameters, grouped into DICOM
 * feature keys and DICOM storage SCP keys.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class RemoteMaintenanceSystemSettingParameterConstants
    {
        #region DICOM

        /// <summary>
        /// Declared static rather than const, so unlike its const neighbours this value can be
        /// reassigned at run time.
        /// </summary>
        public static string SysSettingFeatures = "sysSettingFeatures";

        public const string DICOM = "DICOM";

        public const string SysSettingFeaturesTabAvaFeatures = "sysSettingFeaturesTabAvaFeatures";

        public const string StartTrialAllOption = "StartTrialAllOption";

        #endregion

        #region Storage

        public const string Storage = "Storage";

        public static string StorageSCPSetting = "StorageSCPSetting";
        public const string StorageSCPTitle = "DICOMStorageSCPTitle";
        public const string StorageSCPAddress = "DICOMStorageSCPAddress";
        public const string StorageSCPPort = "DICOMStorageSCPPort";
        public static string DICOMEnableStorage = "DICOMEnableStorage";

        #endregion
    }
}
