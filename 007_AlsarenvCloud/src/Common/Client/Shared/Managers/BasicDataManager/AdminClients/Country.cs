/*
 * Plain data holder for a country: name, description, id and creation time.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients
{
    public class Country : ICountry
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Id { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
