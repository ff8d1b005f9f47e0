/*
 * Bundles a user's deleted flag with a LocalUserAddress, both set once in the constructor.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class UserDetail
    {
        public bool IsDeleted { get; }

        public LocalUserAddress LocalUserAddress { get; }

        public UserDetail(bool isDeleted, LocalUserAddress localUserAddress)
        {
            this.IsDeleted = isDeleted;
            this.LocalUserAddress = localUserAddress;
        }
    }
}
