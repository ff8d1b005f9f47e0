/*
 * Terminal summary: the Id, Name and Description from IEntityInfo, plus an IOrganizationInfo
 * reference.
 */
namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// 终端信息
    /// </summary>
    public interface ITerminalInfo : IEntityInfo
    {
        IOrganizationInfo Organization { get; set; }
    }
}
