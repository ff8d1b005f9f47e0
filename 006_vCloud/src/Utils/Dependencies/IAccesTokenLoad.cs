/*
 * Contract for a service that returns an access token as a string.
 */
namespace vCloud.Utils.Dependencies
{
    public interface IAccesTokenLoad
    {
        string GetAccessToken();
    }
}
