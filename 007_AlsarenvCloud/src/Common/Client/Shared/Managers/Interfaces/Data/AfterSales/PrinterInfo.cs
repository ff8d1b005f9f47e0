/*
 * Describes printers for both ISerializable formatting and XML serialization. The base type holds
 * the name, manufacturer, and the current page size and orientation alongside their lists of
 * choices. The network subtype adds an IP address; its GetObjectData override calls the base
 * first, so both sets of values land in one SerializationInfo.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    [Serializable]
    [XmlInclude(typeof(NetworkPrinterInfo))]
    public class PrinterInfo : ISerializable
    {

        public string Name { get; set; }

        public string PageSize { get; set; }

        public string PageOrientation { get; set; }

        public List<string> PageOrientationList { get; set; }

        public List<string> PageSizeList { get; set; }

        public string Manufacturer { get; set; }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", Name);
            info.AddValue("PageSize", PageSize);
            info.AddValue("PageOrientation", PageOrientation);
            info.AddValue("PageOrientationList", PageOrientationList);
            info.AddValue("PageSizeList", PageSizeList);
            info.AddValue("Manufacturer", Manufacturer);
        }
    }

    [Serializable]
    public class NetworkPrinterInfo : PrinterInfo
    {
        public string IPAddress { get; set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("IPAddress", IPAddress);
        }
    }
}
