/*
 * Holds one medical history entry as a local database record with a description and creation and
 * update times.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class MedicalHistory : LocalDbModelBase
    {
        public string Description { get; set; }

        public DateTime CreateTime { get; set; }

        public DateTime UpdateTime { get; set; }
    }
}
