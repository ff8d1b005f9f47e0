using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// The license request item of a terminal feature list.
    /// </summary>
    [Serializable]
    public class ApplyLicenseInfo : FeatureItemInfo
    {
        public string ApplyLicenseDescription { get; set; }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ApplyLicenseDescription", ApplyLicenseDescription);
        }
    }
}
