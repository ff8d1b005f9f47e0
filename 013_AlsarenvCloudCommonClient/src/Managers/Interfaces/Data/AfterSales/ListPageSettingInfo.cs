using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// A page of the terminal settings, made of groups.
    /// </summary>
    [Serializable]
    public class ListPageSettingInfo : NameItemSettingInfo
    {
        public List<GroupSettingInfo> Groups { get; set; } = new List<GroupSettingInfo>();
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Groups", Groups);
        }
    }
}
