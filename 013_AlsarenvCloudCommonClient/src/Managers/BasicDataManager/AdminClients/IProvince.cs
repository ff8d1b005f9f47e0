/*
 * Province entity: get-only Name and Description on top of IEntity's Id and CreateTime.
 */
namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// 省份
    /// </summary>
    public interface IProvince : IEntity
    {
        string Name { get; }

        string Description { get; }
    }
}
