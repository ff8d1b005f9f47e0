/*
 * Organization queries and edits through AdminClient.OrganizationManager. It can look up the id of
 * the organization named "PersonalFenritor", change an organization's name and description, and
 * supply pages for the base class. Lookup and modify failures are logged and turned into null or
 * OrganizationStatus.Unknown; paging failures reach the caller.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Models;
using Alsaren.IUS.Common.Log;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager
{
    public class OrganizationInfoManager : BasicDataManagerBase<OrganizationModel>, IOrganizationInfoManager
    {
        /// <summary>
        /// Returns the id of the first organization named "PersonalFenritor", or null when none
        /// exists or the lookup throws.
        /// </summary>
        public string GetPersonalFenritorOrganization()
        {
            try
            {
                return AdminClient.OrganizationManager.FindAllOrganizations().FirstOrDefault(c => c.Name == "PersonalFenritor").Id;
            }
            catch(Exception ex)
            {
                Logger.WriteLineError($"Get persional fenritor organization exception: {ex}");
                return null;
            }
        }

        public OrganizationStatus ModifyOrganization(string organizationId, string name, string description)
        {
            try
            {
                // Only the id, name and description come from the caller; the remaining arguments
                // are fixed empty strings and 0.
                return AdminClient.OrganizationManager.ModifyOrganization(organizationId, name, description,
                    string.Empty, string.Empty, string.Empty, 0, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get persional fenritor organization exception: {ex}");
                return OrganizationStatus.Unknown;
            }
        }

        protected override IPagedEntities<IEntity> GetPagedEntities(int pageIndex, int pageSize, string queryString)
        {
            // No catch, so exceptions from FindOrganizations reach the caller.
            var entities = AdminClient.OrganizationManager.FindOrganizations(pageIndex, pageSize, queryString);
            return new PagedEntities<IEntity>(entities.TotalCount, entities.Entities);
        }
    }
}
