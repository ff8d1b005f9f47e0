/*
 * A plain settable data holder implementing IFeature; UserManager fills only its Id and Name when
 * it lists a user's applications.
 */
using System;
using Alsaren.vCloud.Protocol.Messages.Admin;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients
{
    public class Feature : IFeature
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsDefault { get; set; }
        public string Id { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
