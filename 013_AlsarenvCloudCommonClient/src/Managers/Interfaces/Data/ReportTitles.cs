/*
 * File-storage entry keyed by Id, holding a list of ReportTitle pairs. Each pair maps an
 * organization name to a title.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ReportTitles : IFileStorage
    {
        public string Id { get; set; }

        public List<ReportTitle> Titles { get; set; }
    }

    public class ReportTitle
    {
        public string OrganizationName { get; set; }
        public string Title { get; set; }
    }
}
