/*
 * Bundles report info with image and exam-data lists, and lets holders announce changes through an
 * event.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report
{
    public class ReportData
    {
        public Alsaren.vCloud.Report.Shared.Models.ReportInfo NewReportInfo { get; set; }

        public List<ImageInfo> Images { get; set; } = new List<ImageInfo>();

        public List<ExamData> ExamDatas { get; set; } = new List<ExamData>();

        /// <summary>
        /// 是否是新生成的报告模板，用来预览后是否关闭页面用
        /// </summary>
        public bool IsNewGeneratedReportInfo { get; set; }

        public event EventHandler DataUpdated;

        /// <summary>
        /// Callers must invoke this after changing data, because the setters raise nothing; with no
        /// subscribers the call does nothing.
        /// </summary>
        public void RaiseDataUpdated() => DataUpdated?.Invoke(this, EventArgs.Empty);
    }
}
