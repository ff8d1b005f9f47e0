using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// A text setting of a terminal; the DICOM storage keys are the ones whose text is an address or a port.
    /// </summary>
    [Serializable]
    public class StringParameterInfo : NameItemSettingInfo
    {
        public const string DICOMStorageSCPAddress = "DICOMStorageSCPAddress";
        public const string DICOMStorageSCPPort = "DICOMStorageSCPPort";
        public string Value { get; set; }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Value", Value);
        }
    }
}
