/*
 * Event argument that carries a list of terminals and a list of organizations, both stored by
 * reference as given, null included.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class AssignUserTerminalsByAdminArgs : EventArgs
    {
        public List<TerminalInfo> Terminals { get; }

        public List<OrganizationInfo> Organization { get; }

        public AssignUserTerminalsByAdminArgs(List<TerminalInfo> terminals, List<OrganizationInfo> organization)
        {
            Terminals = terminals;
            Organization = organization;
        }
    }
}
