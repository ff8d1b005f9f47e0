/*
 * Exam record filter that adds an assigned-to-me flag and a record state on top of the terminal,
 * count-limit and base filters.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IExamRecordFilter : IAssignedTerminalsFilter, ILimitCountFilter, IFilter
    {
        bool AssignedToMe { get; set; }

        /// <summary>
        /// Committed,
        /// Pending,
        /// Finished,
        /// All
        /// </summary>
        RecordFilterType ExamRecordState { get; set; }
    }
}
