using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// A settings command with an additional explanation.
    /// </summary>
    [Serializable]
    public class ExtendCommandSettingInfo : CommandSettingInfo
    {
        public string AdditionalDescription { get; set; }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("AdditionalDescription", AdditionalDescription);
        }
    }
}
