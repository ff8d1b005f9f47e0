using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// A command the terminal runs from its settings.
    /// </summary>
    [Serializable]
    public class CommandSettingInfo : NameItemSettingInfo
    {
        public string CommandDescription { get; set; }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("CommandDescription", CommandDescription);
        }
    }
}
