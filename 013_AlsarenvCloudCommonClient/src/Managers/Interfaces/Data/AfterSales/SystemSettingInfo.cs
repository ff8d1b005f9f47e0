using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// Holds the current list page and group selection plus the license result for binary
    /// serialization.
    /// </summary>
    [Serializable]
    public class SystemSettingInfo:ISerializable
    {
        /// <summary>
        /// 当前显示的ListPage的key
        /// </summary>
        public string SelectedListPageKey { get; set; }
        /// <summary>
        /// 当前显示的group的key
        /// </summary>
        public string SelectedGroupKey { get; set; }

        /// <summary>
        /// 伸缩面板列表
        /// </summary>
        public List<ListPageSettingInfo> ListPages { get; set; }

        /// <summary>
        /// Serialized alongside the page data under the key "ApplyLicenseResult".
        /// </summary>
        public string ApplyLicenseResult { get; set; }

        #region Implementation of ISerializable

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext" />) for this serialization.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These keys must match whatever reads the data back, so renaming a property must not
            // change its key.
            info.AddValue("ListPages", ListPages);
            info.AddValue("SelectedListPageKey", SelectedListPageKey);
            info.AddValue("SelectedGroupKey", SelectedGroupKey);
            info.AddValue("ApplyLicenseResult", ApplyLicenseResult);
        }

        #endregion
    }
}
