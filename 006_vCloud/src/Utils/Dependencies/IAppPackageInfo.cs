/*
 * Contract for reporting the app version as text and as a numeric code.
 */
namespace vCloud.Utils.Dependencies
{
    public interface IAppPackageInfo
    {
        string GetAppVersion();
        int GetVersionCode();
    }
}
