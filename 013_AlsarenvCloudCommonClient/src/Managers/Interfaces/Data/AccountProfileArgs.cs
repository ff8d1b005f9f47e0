/*
 * Wraps one AccountProfile; unlike most argument types here, it does not derive from EventArgs.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class AccountProfileArgs
    {
        public AccountProfile Profile { get; }
        public AccountProfileArgs(AccountProfile profile)
        {
            Profile = profile;
        }
    }
}
