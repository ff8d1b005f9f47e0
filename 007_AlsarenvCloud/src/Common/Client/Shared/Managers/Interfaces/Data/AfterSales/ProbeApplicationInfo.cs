/*
 * Describes probes and their applications, together with the names of the active probe and
 * application. Each probe lists its applications twice: as plain names in Applications, and as
 * ApplicationSettingInfo objects in ApplicationInfos. Both classes write their members into a
 * SerializationInfo under the property names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    [Serializable]
    public class ProbeApplicationInfo : ISerializable
    {
        public List<ProbeInfo> Probes { get; set; }
        public string ActiveProbe { get; set; }
        public string ActiveApplication { get; set; }


        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ActiveProbe", ActiveProbe);
            info.AddValue("ActiveApplication", ActiveApplication);
            info.AddValue("Probes", Probes);
        }
    }

    [Serializable]
    public class ProbeInfo : ISerializable
    {
        public string Name { get; set; }

        public List<string> Applications { get; set; }

        public List<ApplicationSettingInfo> ApplicationInfos { get; set; }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", Name);
            info.AddValue("Applications", Applications);
            info.AddValue("ApplicationInfos", ApplicationInfos);
        }
    }
}
