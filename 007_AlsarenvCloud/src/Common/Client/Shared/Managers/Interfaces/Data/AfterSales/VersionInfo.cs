/*
 * Data-contract record of a version name and its list of versions. Neither constructor sets Id, so
 * it stays null unless deserialization fills it, and the parameterless constructor leaves every
 * member null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
{
    [DataContract]
    public class VersionInfo : IFileStorage
    {
        [DataMember]
        public string VersionName { get; private set; }
        [DataMember]
        public List<string> Versions { get; private set; }

        [DataMember]
        public string Id { get; private set; }

        public VersionInfo(string versionName, List<string> versions)
        {
            VersionName = versionName;
            Versions = versions;
        }

        public VersionInfo()
        {
        }
    }
}
