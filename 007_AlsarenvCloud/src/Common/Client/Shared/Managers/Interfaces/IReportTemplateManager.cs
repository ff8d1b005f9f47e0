/*
 * Declares a client manager that holds report template documents as a read-only list with a
 * settable default. It has events for collection changes and for the current template. Templates
 * are saved and deleted one document at a time, and Refresh takes no arguments.
 */
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Report.Shared.Models;
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IReportTemplateManager : IClientManager, ILoadDataBeforeShowMainPageManager
    {
        event EventHandler<CollectionChangedArgs<ReportTemplateDocument>> ReportTemplateCollectionChanged;

        event EventHandler<ReportTemplateDocument> CurrentTemplateChanged;

        ReportTemplateDocument DefaultReportTemplate { get; set; }

        IReadOnlyList<ReportTemplateDocument> ReportTemplates { get; }

        void DeleteReportTemplate(ReportTemplateDocument reportTemplateDocument);

        void SaveReportTemplate(ReportTemplateDocument reportTemplateDocument);

        void SetUserDefinedFolder(string defaultFolder, string userDefinedFolder);

        void Refresh();
    }
}
