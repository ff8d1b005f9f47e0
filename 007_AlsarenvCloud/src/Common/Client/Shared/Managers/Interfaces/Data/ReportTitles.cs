using Alsaren.IUS.Common.Interfaces;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    /// <summary>
    /// 报告的标题
    /// </summary>
    public class ReportTitles : IFileStorage
    {
        /// <summary>
        /// 医院Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 各个医院的报告标题
        /// </summary>
        public List<ReportTitle> Titles { get; set; }
    }
     /// <summary>
     /// A report title used by one organization; a list of these is stored per hospital.
     /// </summary>
     public class ReportTitle
    {
        /// <summary>
        /// 医院名称
        /// </summary>
        public string OrganizationName { get; set; }
        /// <summary>
        /// 报告标题
        /// </summary>
        public string Title { get; set; }

    }
}
