/*
 * Plain data holder for a province: identifier, creation time, name and description;
 * FindOrganizations fills all but creation time.
 */
using System;
namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    public class Province : IProvince
    {
        /// <summary>
        /// IProvince 成員
        /// </summary>
        public string Id { get; set; }

        public DateTime CreateTime { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
