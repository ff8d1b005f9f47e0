// Stands in for Syncfusion.Licensing (SyncfusionLicenseProvider). The stand-in controls have no licence check, and
// no key is taken as valid: RegisterLicense keeps nothing.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
        }
    }
}
