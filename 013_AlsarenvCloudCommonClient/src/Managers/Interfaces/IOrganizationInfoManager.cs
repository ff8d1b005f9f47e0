/*
 * Contract for a client manager over OrganizationModel data, adding two organization-specific
 * calls to the generic basic-data base it inherits.
 */
using System;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IOrganizationInfoManager : IBasicDataManagerBase<OrganizationModel>, IClientManager,IDisposable
    {
        string GetPersonalFenritorOrganization();

        /// <summary>
        /// Reports the outcome as an OrganizationStatus value.
        /// </summary>
        OrganizationStatus ModifyOrganization(string organizationId,string name,string description);
    }

}
