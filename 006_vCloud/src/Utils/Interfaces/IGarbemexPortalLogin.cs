/*
 * Contract with one check that takes a user name and password and returns a boolean.
 */
namespace vCloud.Utils.Interfaces
{
    public interface IGarbemexPortalLogin
    {
        bool IsGarbemexUser(string userName, string password);
    }
}
