/*
 * VCloudPackageInfo holds two known package identifiers and a static PackageName, which stays null
 * until assigned.
 */
namespace vCloud.Utils
{
    public class VCloudPackageInfo
    {
        public static string VCLOUD = "com.quaneto.vcloud";
        public static string IXLANIX = "com.dogakoleji.ixlanix";

        static string packageName;
        /// <summary>
        /// PackageName is shared across the app through its static backing field.
        /// </summary>
        public static string PackageName
        {
            get { return packageName; }
            set { packageName = value; }
        }
    }
}
