/*
 * Extends the exam record filter with a list of custom label names, exposed through
 * IExamRecordWithLabelsFilter.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Models;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Models.Filters;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    class ExamRecordWithLabelsFilter : ExamRecordFilter, IExamRecordWithLabelsFilter
    {
        /// <summary>
        /// 自定义标签筛选
        /// </summary>
        public IReadOnlyList<string> CustomLabels { get; set; }
    }
}
