/*
 * Describes one class record on LocalDbModelBase: name, description, state, student and
 * distribution counts, creation time and teacher id.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching
{
    public class ClassInfo : LocalDbModelBase
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public ClassState State { get; set; }

        public int StudentCount { get; set; }

        public int DistributionRecordCount { get; set; }

        public DateTime CreateTime { get; set; }

        public string TeacherId { get; set; }
    }
}
