using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// Marks the data kept in the user data folder (exam images and their AI results), outside the account storage.
    /// </summary>
    public interface IUserStorageData : IStorage
    {
    }
}
