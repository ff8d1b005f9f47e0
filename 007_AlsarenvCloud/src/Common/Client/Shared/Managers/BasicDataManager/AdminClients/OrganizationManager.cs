/*
 * Runs organization administration calls to the server on behalf of one admin account. Each method
 * builds a request message and sends it synchronously through the shared ClientLeaf. It then reads
 * the reply by trying typed Convert calls, and a null conversion means the reply is of some other
 * kind. The listing calls map reply messages into Organization objects and send the admin account
 * id with the request. The modify and remove requests carry only the ids and fields passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Admin;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients
{
    public class OrganizationManager
    {
        /// <summary>
        /// Put into AdminId on the FindOrganizations and FindAllOrganizations requests; the modify
        /// and remove requests don't carry it.
        /// </summary>
        private readonly string _accountId;
        private readonly ClientLeaf _clientLeaf;

        public OrganizationManager(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;
        }

        /// <summary>
        /// Returns DuplcatedName when the server rejects the name and Ok on a zero result code. It
        /// throws InvalidOperationException for any other reply.
        /// </summary>
        public OrganizationStatus ModifyOrganization(string organizationId, string name, string description,
            string countryId, string provinceId, string cityId, int maxWorkOrderNumber, string hospitalList, string deletedHospitalList)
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
            Message response = _clientLeaf.Send(request);

            // The duplicate-name check runs before the result-code check, so a name clash comes
            // back as a status instead of ending in the exception. A duplicate-name reply with a
            // category other than Organization is not treated as a clash here and goes on to the
            // result-code check.
            DuplicatedNameResult duplicatedNameRes = DuplicatedNameResult.Convert(response);
            if (duplicatedNameRes != null && duplicatedNameRes.DuplicatedNameCategory == DuplicatedNameCategory.Organization)
            {
                return OrganizationStatus.DuplcatedName;
            }
            else
            {
                ResultMessage result = ResultMessage.Convert(response);
                // A reply that is neither a recognised duplicate nor a ResultMessage ends in the
                // exception, and so does one with a non-zero code.
                if (result == null || result.ResultCode != 0)
                {
                    throw new InvalidOperationException("ModifyOrganization failed.");
                }

                return OrganizationStatus.Ok;
            }
        }
        
        /// <summary>
        /// Reports failure as false instead of throwing, and returns true only when the reply
        /// converts to a ResultMessage with code 0. All ids go in one request.
        /// </summary>
        public bool RemoveOrganizations(string[] organizationIds)
        {
            var request = new RemoveOrganizationRequest { Ids = organizationIds };

            Message response = _clientLeaf.Send(request);

            ResultMessage result = ResultMessage.Convert(response);
            return result != null && result.ResultCode == 0;
        }

        /// <summary>
        /// Throws when the reply doesn't convert to FindOrganizationsResult; a converted reply with
        /// an empty Organizations list gives an empty page.
        /// </summary>
        public IPagedEntities<IOrganization> FindOrganizations(int pageIndex, int pageSize, string keyword)
        {
            var organizations = new List<Organization>();
            var request = new FindOrganizationsRequest
            {
                AdminId = _accountId,
                PageIndex = pageIndex,
                PageSize = pageSize,
                Keyword = keyword
            };
            Message response = _clientLeaf.Send(request);
            var result = FindOrganizationsResult.Convert(response);
            if (result != null)
            {
                organizations.AddRange(
                    result.Organizations.Select(
                        organization => new Organization
                        {
                            CreateTime = organization.CreateTime,
                            Id = organization.Id,
                            Name = organization.Name,
                            Description = organization.Description,
                            City = (organization.City == null) ? null : new City
                                    {
                                        Id = organization.City.Id,
                                        Description = organization.City.Description,
                                        Name = organization.City.Name
                                    },
                            Province = (organization.Province == null) ? null : new Province
                                        {
                                            Id = organization.Province.Id,
                                            Description = organization.Province.Description,
                                            Name = organization.Province.Name
                                        },
                            Country = (organization.Country == null) ? null : new Country
                                        {
                                            Id = organization.Country.Id,
                                            Description = organization.Country.Description,
                                            Name = organization.Country.Name
                                        },
                            CreateAccount=organization.CreateAdminAccount
                        }));
                // The page total comes from the reply's TotalCount, not from the list length. For
                // example, a reply with TotalCount 45 and 20 organizations gives a page of 20
                // items that reports a total of 45.
                return new PagedEntities<IOrganization>(result.TotalCount, organizations);
            }

            throw new InvalidOperationException("FindOrganizations failed.");
        }

        /// <summary>
        /// An unpaged variant that fills only Id, Name and Description on each organization,
        /// leaving CreateTime, location and CreateAccount at their defaults. It throws when the
        /// reply doesn't convert.
        /// </summary>
        public IEnumerable<IOrganization> FindAllOrganizations()
        {
            var organizations = new List<Organization>();
            var request = new FindAllOrganizationsRequest()
            {
                AdminId = _accountId
            };
            Message response = _clientLeaf.Send(request);
            var result = FindAllOrganizationsResult.Convert(response);
            if(result != null)
            {
                organizations.AddRange(result.OrganizationMessages.Select(organization =>
                {
                    return new Organization
                    {
                        Id = organization.Id,
                        Name = organization.Name,
                        Description = organization.Description
                    };
                }));
                return organizations;
            }

            throw new InvalidOperationException("FindAllOrganizations failed.");
        }
    }
}
