/*
 * Plain data holder for a country with name, description, identifier and creation time;
 * FindOrganizations fills only identifier, name and description.
 */
using System;
namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    public class Country : ICountry
    {
        

        /// <summary>
        /// ICountry 成員
        /// </summary>
        public string Name { get; set; }

        public string Description { get; set; }

        public string Id { get; set; }

        public DateTime CreateTime { get; set; }
    }
}
