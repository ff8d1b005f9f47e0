/*
 * Paged filter contract over organizations and terminals. It exposes the ids and descriptions of
 * the selected options of each kind, raises an event when either option collection changes, and
 * carries a settable start and end time.
 */
#region using

using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Args;

#endregion

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface IAssignedTerminalsFilter : ILimitCountFilter
    {
        event EventHandler<CollectionChangedArgs<Common.Models.OrgainzationOption>> OrganizationOptionsChanged;

        event EventHandler<CollectionChangedArgs<Common.Models.TerminalOption>> TerminalOptionsChanged;

        IEnumerable<string> OrganizationIds { get; }

        IEnumerable<string> OrganizationDescriptions { get; }

        IEnumerable<string> TerminalIds { get; }

        IEnumerable<string> TerminalDescriptions { get; }

        DateTime StartTime { get; set; }

        DateTime EndTime { get; set; }

    }
}
