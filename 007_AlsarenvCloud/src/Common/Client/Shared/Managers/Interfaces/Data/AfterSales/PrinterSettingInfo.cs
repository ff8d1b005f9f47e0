/*
 * Pairs a list of printers with the result of an action, both serializable through GetObjectData.
 * ExecuteResultInfo stores an action type and its result as plain strings, and PrinterSettingInfo
 * hands its printer list and result object to the formatter unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    [Serializable]
    public class ExecuteResultInfo:ISerializable
    {
        public string ActionType { get; set; }

        public string Result { get; set; }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ActionType", ActionType);
            info.AddValue("Result", Result);
        }
    }

    [Serializable]
    public class PrinterSettingInfo : ISerializable
    {
        public List<PrinterInfo> Printers { get; set; }

        public ExecuteResultInfo ExecuteResult { get; set; }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Printers", Printers);
            info.AddValue("ExecuteResult", ExecuteResult);
        }
    }
}
