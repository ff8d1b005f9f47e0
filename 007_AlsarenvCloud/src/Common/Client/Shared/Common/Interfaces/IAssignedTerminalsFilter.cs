/*
 * Paged search filter over assigned terminals, narrowed by organization and terminal selections
 * and a start and end time. Its two events tell listeners when the selectable organization or
 * terminal options change.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Shared.Common.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface IAssignedTerminalsFilter : ILimitCountFilter
    {
        event EventHandler<CollectionChangedArgs<OrgainzationOption>> OrganizationOptionsChanged;

        event EventHandler<CollectionChangedArgs<TerminalOption>> TerminalOptionsChanged;

        IEnumerable<string> OrganizationIds { get; }

        IEnumerable<string> OrganizationDescriptions { get; }

        IEnumerable<string> TerminalIds { get; }

        IEnumerable<string> TerminalDescriptions { get; }

        DateTime StartTime { get; set; }

        DateTime EndTime { get; set; }
    }
}
