/*
 * Adds two members to the basic data manager for OrganizationModel: a string lookup grouped under
 * SystemOrg, and a modify call. The modify call takes an id, name and description and reports its
 * outcome as an OrganizationStatus value.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Exceptions;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IOrganizationInfoManager : IBasicDataManagerBase<OrganizationModel>,
        IClientManager
    {
#region SystemOrg
        string GetPersonalFenritorOrganization();
#endregion

        OrganizationStatus ModifyOrganization(string organizationId, string name,string description);
    }
}
