using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// A setting chosen from a list; Value is the chosen index as text.
    /// </summary>
    [Serializable]
    public class ChoiceParameterInfo : NameItemSettingInfo
    {
        public List<string> Items { get; set; } = new List<string>();
        public string Value { get; set; }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Items", Items);
            info.AddValue("Value", Value);
        }
    }
}
