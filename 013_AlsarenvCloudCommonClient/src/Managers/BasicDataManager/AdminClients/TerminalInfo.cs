/*
 * Lighter terminal record holding only identifier, name, description and its organization's info,
 * with no logic of its own.
 */
namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    public class TerminalInfo : ITerminalInfo
    {
        #region ITerminalInfo 成員

        public string Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public IOrganizationInfo Organization { get; set; }
        #endregion
    }
}
