/*
 * Country entity whose Name and Description are read-only, while the IEntity fields stay settable.
 */
namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// 国家
    /// </summary>
    public interface ICountry : IEntity
    {
        string Name { get; }

        string Description { get; }
    }
}
