using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// A group of settings on a settings page.
    /// </summary>
    [Serializable]
    public class GroupSettingInfo : NameItemSettingInfo
    {
        public List<NameItemSettingInfo> Items { get; set; } = new List<NameItemSettingInfo>();
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Items", Items);
        }
    }
}
