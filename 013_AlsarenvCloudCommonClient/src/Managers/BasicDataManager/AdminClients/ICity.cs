
/*
 * Adds get-only Name and Description to the settable Id and CreateTime from IEntity.
 */
namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// 地区
    /// </summary>
    public interface ICity : IEntity
    {
        string Name { get; }

        string Description { get; }
    }
}
