/*
 * Data contract that names a version category and lists its versions, and implements IFileStorage
 * through Id. Members marked DataMember have private setters, so only the two-argument constructor
 * or deserialization can fill them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    [DataContract]
    public class VersionInfo : IFileStorage
    {
        /// <summary>
        /// 版本大类的名称
        /// </summary>
        [DataMember]
        public string VersionName { get; private set; }

        /// <summary>
        /// 版本大类的版本列表
        /// </summary>
        [DataMember]
        public List<string> Versions { get; private set; }

        public VersionInfo(string versionName, List<string> versions)
        {
            VersionName = versionName;
            Versions = versions;
        }

        /// <summary>
        /// Leaves every member null; neither constructor sets Id.
        /// </summary>
        public VersionInfo() { }

        #region Implementation of IFileStorage

        /// <summary>
        /// 文件名（不含路径）
        /// </summary>
        [DataMember]
        public string Id { get; private set; }

        #endregion
    }
}
