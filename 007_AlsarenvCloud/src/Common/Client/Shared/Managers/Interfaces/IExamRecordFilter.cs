/*
 * Declares the filter for exam record queries: an assigned-to-me flag and a record state, on top
 * of terminal assignment and result-count limits.
 */
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IExamRecordFilter : IAssignedTerminalsFilter, ILimitCountFilter, IFilter
    {
        bool AssignedToMe { get; set; }

        RecordFilterType ExamRecordState { get; set; }
    }
}
