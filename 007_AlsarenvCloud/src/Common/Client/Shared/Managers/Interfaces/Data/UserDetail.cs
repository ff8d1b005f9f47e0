namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    /// <summary>
    /// A user address paired with a flag telling whether that user was deleted.
    /// </summary>
    public class UserDetail
    {
        public bool IsDeleted { get; }
        public LocalUserAddress LocalUserAddress { get; }

        public UserDetail(bool isDeleted, LocalUserAddress localUserAddress)
        {
            IsDeleted = isDeleted;

            LocalUserAddress = localUserAddress;
        }

    }
}
