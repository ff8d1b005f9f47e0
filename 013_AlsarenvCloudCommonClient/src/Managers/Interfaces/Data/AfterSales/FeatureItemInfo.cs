using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// A feature of a terminal with its state.
    /// </summary>
    [Serializable]
    public class FeatureItemInfo : NameItemSettingInfo
    {
        public string Details { get; set; }
        public string Status { get; set; }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Details", Details);
            info.AddValue("Status", Status);
        }
    }
}
