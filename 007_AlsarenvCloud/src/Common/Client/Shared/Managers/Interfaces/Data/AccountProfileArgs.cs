/*
 * Carries one account profile to handlers; note it does not derive from EventArgs.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class AccountProfileArgs 
    {
        public AccountProfile Profile { get; }

        public AccountProfileArgs(AccountProfile profile)
        {
            this.Profile = profile;
        }
    }
}
