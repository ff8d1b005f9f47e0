/*
 * Plain data holder for a city: identifier, creation time, name and description, all freely
 * settable without checks.
 */
using System;
namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    public class City : ICity
    {
        #region ICity 成員

        public string Id { get; set; }

        public DateTime CreateTime { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
        #endregion
    }
}
