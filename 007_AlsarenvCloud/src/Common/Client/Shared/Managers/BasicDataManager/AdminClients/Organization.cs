/*
 * Data holder for an organization: its country, province and city, creating account, diagnosis
 * packages and a maximum work order number.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients
{
    public class Organization : IOrganization
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Id { get; set; }
        public DateTime CreateTime { get; set; }
        public Country Country { get; set; }
        public Province Province { get; set; }
        public City City { get; set; }
        public string CreateAccount { get; set; }
        public IList<DiagnosisPackage> DiagnosisPackages { get; set; }
        public int MaxWorkOrderNumber { get; set; }

    }
}
