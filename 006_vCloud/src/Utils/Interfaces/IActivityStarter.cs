/*
 * Contract for launching an external app by package, scheme and store link, an activity by bridge
 * link, or a Zoom client with data.
 */
namespace vCloud.Utils.Interfaces
{
    public interface IActivityStarter
    {
        void StartExternalApp(string packageName, string scheme, string playStoreUrl);
        void StartActivity(string packageName, string bridgeUrl);
        void StartZoomClient(string packageName, string data);
    }
}
