/*
 * Groups a report's info, its image list and its exam data list, and tells listeners about changes
 * through DataUpdated.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report
{
    public class ReportData
    {
        public event EventHandler DataUpdated;

        public ReportInfo NewReportInfo { get; set; }

        public List<ImageInfo> Images { get; set; }

        public List<ExamData> ExamDatas { get; set; }

        // 是否自动生成的检查报告
        public bool IsNewGeneratedReportInfo { get; set; }

        public ReportData()
        {
            Images = new List<ImageInfo>();
            ExamDatas = new List<ExamData>();
        }

        /// <summary>
        /// Setting properties or editing the lists raises nothing, so callers must call this after
        /// a change; with no subscribers the null check makes it a no-op.
        /// </summary>
        public void RaiseDataUpdated()
        {
            DataUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
