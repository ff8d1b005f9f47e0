/*
 * Contract for saving, reading, deleting and checking a stored user name, password and session id
 * as one set.
 */
namespace vCloud.Utils.Dependencies
{
    public interface ICredentialsService
    {
        string UserName { get; }
        string Password { get; }

        string SessionID { get; }
        void SaveCredentials(string userName, string password, string SID);
        void DeleteCredentials();
        bool DoCredentialsExist();
    }

}
