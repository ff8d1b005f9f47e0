/*
 * Describes one exam question as a LocalDbModelBase record, with its images and answer items;
 * Images and Items carry CustomIgnore, which sets them apart from the scalar fields.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// A subject (question) of an exam with its images and answer items.
    /// </summary>
    public class SubjectInfo : LocalDbModelBase
    {
        public string ExamId { get; set; }
        public int Index { get; set; }
        public string Subject { get; set; }
        public double Score { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// Both lists stay null until assigned, since neither has an initializer.
        /// </summary>
        [CustomIgnore]
        public IList<SubjectImageInfo> Images { get; set; }
        [CustomIgnore]
        public IList<SubjectItemInfo> Items { get; set; }
    }
}
