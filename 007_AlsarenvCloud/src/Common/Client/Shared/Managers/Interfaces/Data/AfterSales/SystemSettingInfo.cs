/*
 * Serializable settings snapshot that holds the list pages, the keys of the selected list page and
 * group, and a license application result text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
{
    [Serializable]
    public class SystemSettingInfo : ISerializable
    {
        public string SelectedListPageKey { get; set; }
        public string SelectedGroupKey { get; set; }

        public List<ListPageSettingInfo> ListPages { get; set; }
        public string ApplyLicenseResult { get; set; }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes the four properties under keys that match their names; ListPages goes in as
            // one List<ListPageSettingInfo> entry.
            info.AddValue("ListPages", ListPages);
            info.AddValue("SelectedListPageKey", SelectedListPageKey);
            info.AddValue("SelectedGroupKey", SelectedGroupKey);
            info.AddValue("ApplyLicenseResult", ApplyLicenseResult);
        }

    }
}
