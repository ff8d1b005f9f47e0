/*
 * Local record of a class: name, description, state, student and distribution-record counts,
 * creation time and teacher id, with the Id inherited from LocalDbModelBase.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching
{
    public class ClassInfo : LocalDbModelBase
    {
        #region Public Properties
        public string Name { get; set; }

        public string Description { get; set; }

        public ClassState State { get; set ; }

        public int StudentCount { get; set; }

        public int DistributionRecordCount { get; set; }

        public DateTime CreateTime { get; set; }

        public string TeacherId { get; set; }
        #endregion
    }
}
