/*
 * Data holder for a terminal: serial number, model, owning organization, live support flag and
 * credentials.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients
{
    public class Terminal : ITerminal
    {
        public string Id { get; set; }
        public DateTime CreateTime { get; set; }
        public string SerialNumber { get; set; }
        public string Model { get; set; }
        public IOrganization Organization { get; set; }
        public bool SupportLive { get; set; }
        public string Name { get; set;} 
        public string Password { get; set;}
        public string Description { get; set; }
    }
}
