/*
 * Event data carrying the terminals and organizations assigned to a user; both lists are stored by
 * reference, so later changes to them show through.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class AssignUserTerminalsByAdminArgs:EventArgs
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
