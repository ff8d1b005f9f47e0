namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// An organization of the administration data.
    /// </summary>
    public interface IOrganizationInfo : IEntity
    {
        string Name { get; set; }
        string Description { get; set; }
    }
}
