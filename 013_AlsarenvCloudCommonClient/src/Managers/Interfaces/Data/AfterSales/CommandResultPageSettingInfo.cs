using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// The page that carries the text result of a settings command.
    /// </summary>
    [Serializable]
    public class CommandResultPageSettingInfo : ListPageSettingInfo
    {
        public string Result { get; set; }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Result", Result);
        }
    }
}
