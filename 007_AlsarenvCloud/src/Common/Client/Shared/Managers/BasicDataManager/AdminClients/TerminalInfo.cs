/*
 * Lightweight terminal view with id, name, description and organization info.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients
{
    public class TerminalInfo : ITerminalInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public IOrganizationInfo Organization { get; set; }
    }
}
