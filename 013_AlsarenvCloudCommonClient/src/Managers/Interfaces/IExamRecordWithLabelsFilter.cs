/*
 * Exam record filter that also narrows by a list of custom labels.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IExamRecordWithLabelsFilter : IExamRecordFilter
    {
        IReadOnlyList<string> CustomLabels { get; set; }
    }
}
