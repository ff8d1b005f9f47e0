/*
 * Work order query filter that inherits terminal and count limits and adds state and source lists
 * plus settable patient and source text.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IWorkOrderFilter : IAssignedTerminalsFilter, ILimitCountFilter
    {
        /// <summary>
        /// These lists are get-only, so callers change their contents rather than replace them.
        /// </summary>
        IList<WorkOrderState> WorkOrderStates { get; }
        IList<WorkOrderSource> WorkOrderSources { get; }
        string PatientName { get; set; }
        string PatientIdentityCardId { get; set; }
        string SourceName { get; set; }
    }
}
