/*
 * Sends organization administration requests through a shared ClientLeaf and turns the replies
 * into Organization objects or status values. Each method builds one request, calls Send once,
 * then tries converting that same reply into the result types it expects, in a fixed order. The
 * account id given at construction is sent as AdminId on both listing requests. Failures surface
 * as a false return, a status value or an InvalidOperationException, depending on the method.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Admin;


namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    public class OrganizationManager
    {
        private readonly string _accountId;
        private readonly ClientLeaf _clientLeaf;

        public OrganizationManager(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;
        }

        /// <summary>
        /// hospitalList and deletedHospitalList are forwarded unchanged as single strings, so
        /// whatever format they use is decided by the receiving side, not here.
        /// </summary>
        public OrganizationStatus ModifyOrganization(string organizationId, string name, string description, 
            string countryId,string provinceId,string cityId, int maxWorkOrderNumber, string hospitalList, string deletedHospitalList)
        {
            var request = new ModifyOrganizationRequest
            {
                Id = organizationId,
                Description = description,
                Name = name,
                CountryId = countryId,
                ProvinceId = provinceId,
                CityId = cityId,
                MaxWorkOrderNumber = maxWorkOrderNumber,
                HospitalList = hospitalList,
                DeletedHospitalList = deletedHospitalList
            };

            var message = _clientLeaf.Send(request);

            // The duplicate check runs before the result-code check so that a name clash returns a
            // status instead of reaching the exception; a duplicate flagged for any category other
            // than Organization is not treated as a clash here and falls through to the
            // result-code test.
            var duplicatedNameResult = DuplicatedNameResult.Convert(message);
            if (duplicatedNameResult != null && duplicatedNameResult.DuplicatedNameCategory == DuplicatedNameCategory.Organization)
                return OrganizationStatus.DuplcatedName;

            var result = ResultMessage.Convert(message);
            // A reply that is not a ResultMessage counts as failure just like a nonzero code, so
            // both a null conversion and, for example, code 1 throw.
            if (result == null || result.ResultCode != 0)
                throw new InvalidOperationException("ModifyOrganization failed.");

            return OrganizationStatus.Ok;
        }

        /// <summary>
        /// All ids go out in one request; the return is true only when a ResultMessage with code 0
        /// comes back, and this method raises no exception of its own for a failed reply.
        /// </summary>
        public bool RemoveOrganizations(string[] organizationIds)
        {
            var request = new RemoveOrganizationRequest
            {
                Ids = organizationIds
            };

            var result = ResultMessage.Convert(_clientLeaf.Send(request));
            return result != null && result.ResultCode == 0;
        }

        /// <summary>
        /// pageIndex, pageSize and keyword reach the server unchanged and the client does no paging
        /// itself; the result pairs the server's TotalCount with just the items of the requested
        /// page.
        /// </summary>
        public IPagedEntities<IOrganization> FindOrganizations(int pageIndex, int pageSize, string keyword)
        {
            var organizations = new List<Organization>();
            var findOrganizationsRequest = new FindOrganizationsRequest
            {
                AdminId = _accountId,
                PageIndex = pageIndex,
                PageSize = pageSize,
                Keyword = keyword
            };
            var findOrganizationsResult = FindOrganizationsResult.Convert(_clientLeaf.Send(findOrganizationsRequest));
            if (findOrganizationsResult != null)
            {
                // Each nested City, Province and Country is copied only when present, so a missing
                // location stays null rather than becoming an empty object; their CreateTime, and
                // the organization's DiagnosisPackages and MaxWorkOrderNumber, are left unset.
                organizations.AddRange(findOrganizationsResult.Organizations.Select(organization => new Organization()
                {
                    CreateTime = organization.CreateTime,
                    Id = organization.Id,
                    Name = organization.Name,
                    Description = organization.Description,
                    City = organization.City == null
                        ? null
                        : new City
                        {
                            Id = organization.City.Id,
                            Description = organization.City.Description,
                            Name = organization.City.Name
                        },
                    Province = organization.Province == null
                        ? null
                        : new Province
                        {
                            Id = organization.Province.Id,
                            Description = organization.Province.Description,
                            Name = organization.Province.Name
                        },
                    Country = organization.Country == null
                        ? null
                        : new Country
                        {
                            Id = organization.Country.Id,
                            Description = organization.Country.Description,
                            Name = organization.Country.Name
                        },
                    CreateAccount = organization.CreateAdminAccount
                }));
                
                return new PagedEntities<IOrganization>(findOrganizationsResult.TotalCount, organizations);
            }

            // Reached when the reply does not convert to FindOrganizationsResult, so an unexpected
            // reply type throws instead of yielding an empty page.
            throw new InvalidOperationException("FindOrganizations failed.");
        }

        /// <summary>
        /// Fetches every organization for the account in one unpaged request and fills only Id,
        /// Name and Description; a reply that is not a FindAllOrganizationsResult throws.
        /// </summary>
        public IEnumerable<IOrganization> FindAllOrganizations()
        {
            var organizations = new List<Organization>();
            var findAllOrganizationsRequest = new FindAllOrganizationsRequest
            {
                AdminId = _accountId,
            };
            var findAllOrganizationsResult = FindAllOrganizationsResult.Convert(_clientLeaf.Send(findAllOrganizationsRequest));
            if (findAllOrganizationsResult != null)
            {
                organizations.AddRange(findAllOrganizationsResult.OrganizationMessages.Select(organization => new Organization()
                {
                    Id = organization.Id,
                    Name = organization.Name,
                    Description = organization.Description,
                }));

                return organizations;
            }

            throw new InvalidOperationException("FindAllOrganizations failed.");
        }
    }
}
