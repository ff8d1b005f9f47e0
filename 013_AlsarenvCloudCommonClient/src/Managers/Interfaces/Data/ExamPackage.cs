/*
 * Holds an exam package as a local database record that belongs to a work order and organization
 * and keeps its own list of exam items. Items returns that list typed as IEnumerable, and
 * AddExamItem is the way the class itself fills it.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ExamPackage : LocalDbModelBase
    {
        List<ExamItem> _examItems;

        public string WorkOrderId { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }

        public string OrganizationId { get; set; }

        public IEnumerable<ExamItem> Items { get => _examItems; }

        public ExamPackage() : base()
        {
            _examItems = new List<ExamItem>();
        }

        public void AddExamItem(ExamItem examItem)
        {
            // The item takes the package's Id at the time of the call, so Id must be set before
            // items are added; a later Id change does not reach items already added.
            examItem.PackageId = this.Id;
            _examItems.Add(examItem);
        }
    }
}
