using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// A yes/no setting of a terminal.
    /// </summary>
    [Serializable]
    public class BoolParameterInfo : NameItemSettingInfo
    {
        public bool Value { get; set; }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Value", Value);
        }
    }
}
