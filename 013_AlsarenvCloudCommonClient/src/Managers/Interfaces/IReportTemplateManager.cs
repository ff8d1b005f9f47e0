/*
 * Declares the manager for report template documents. It exposes a read-only list, a default
 * template and change events, and it takes part in data loading both before and after the main
 * page is shown.
 */
using System;
using System.Collections.Generic;

using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IReportTemplateManager : IClientManager, 
        IDisposable,
        ILoadDataBeforeShowMainPageManager,
        ILoadDataAfterShowMainPageManager
    {
        event EventHandler<CollectionChangedArgs<ReportTemplateDocument>> ReportTemplateCollectionChanged;
        event EventHandler<ReportTemplateDocument> CurrentTemplateChanged;

        /// <summary>默认模板(不允许被移除)</summary>
        ReportTemplateDocument DefaultReportTemplate { get; set; }

        /// <summary>
        /// Read-only to callers; changes go through SaveReportTemplate and DeleteReportTemplate.
        /// </summary>
        IReadOnlyList<ReportTemplateDocument> ReportTemplates { get; }

        void DeleteReportTemplate(ReportTemplateDocument reportTemplateDocument);

        void SaveReportTemplate(ReportTemplateDocument reportTemplateDocument);

        /// <summary>
        /// Takes both a default folder path and a user-defined folder path.
        /// </summary>
        void SetUserDefinedFolder(string defaultFolder, string userDefinedFolder);
        void Refresh();
    }
}
