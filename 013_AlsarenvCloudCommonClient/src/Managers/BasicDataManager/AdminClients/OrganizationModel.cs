using System;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// An organization record the administration pages list and edit.
    /// </summary>
    public class OrganizationModel : IOrganizationInfo
    {
        public string Id { get; set; }
        public DateTime CreateTime { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
