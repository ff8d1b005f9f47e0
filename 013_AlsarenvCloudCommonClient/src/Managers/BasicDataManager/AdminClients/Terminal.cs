/*
 * Plain data holder for a terminal device: identifier, creation time, serial number, model, owning
 * organization, live-support flag, name, password and description, built by TerminalManager from
 * server replies.
 */
using System;
namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    public class Terminal : ITerminal
    {
        

        public string Id { get; set; }

        public DateTime CreateTime { get; set; }

        public string SerialNumber { get; set; }

        public string Model { get; set; }

        public IOrganization Organization { get; set; }

        public bool SupportLive { get; set; }

        public string Name { get; set; }

        public string Password { get; set; }

        public string Description { get; set; }
    }
}
