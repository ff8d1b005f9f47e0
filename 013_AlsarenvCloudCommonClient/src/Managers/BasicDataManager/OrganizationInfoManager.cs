/*
 * Forwards organization lookups, edits and paging to AdminClient.OrganizationManager.
 */
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager
{
    public class OrganizationInfoManager : BasicDataManagerBase<OrganizationModel>, IOrganizationInfoManager
    {
        /// <summary>
        /// Returns the id of the organization named exactly PersonalFenritor. If none exists,
        /// reading Id on the null match throws, and the catch logs the error and returns null.
        /// </summary>
        public string GetPersonalFenritorOrganization()
        {
            try
            {
                return AdminClient.OrganizationManager.FindAllOrganizations().FirstOrDefault(c => c.Name == "PersonalFenritor").Id;
            }
            catch (System.Exception e)
            {
                Logger.WriteLineError($"Get persional fenritor organization exception: {e}");
                return null;
            }
        }

        public OrganizationStatus ModifyOrganization(string organizationId, string name, string description)
        {
            try
            {
                // Only the id, name and description are supplied; the remaining arguments are sent
                // as empty strings and 0.
                return AdminClient.OrganizationManager.ModifyOrganization(organizationId, name, description, string.Empty, string.Empty, string.Empty, 0, string.Empty, string.Empty);
            }
            catch (System.Exception e)
            {
                Logger.WriteLineError($"Get persional fenritor organization exception: {e}");
                return OrganizationStatus.Unknown;
            }
        }

        /// <summary>
        /// Unlike the other methods here, this one does not catch failures, so they reach the
        /// caller.
        /// </summary>
        protected override IPagedEntities<IEntity> GetPagedEntities(int pageIndex, int pageSize, string queryString)
        {
            var pagedEntities = AdminClient.OrganizationManager.FindOrganizations(pageIndex, pageSize, queryString);
            return new PagedEntities<IEntity>(pagedEntities.TotalCount, pagedEntities.Entities);
        }
    }
}
