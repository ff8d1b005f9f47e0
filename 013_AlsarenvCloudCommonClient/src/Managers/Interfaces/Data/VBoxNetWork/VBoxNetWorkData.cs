/*
 * Saved network settings for VBox: whether a fixed IP is used, the VBoxSearchMode and the IP
 * address, kept as an IFileStorage record through data contract serialization. Id has a private
 * setter that nothing in the class assigns, but its DataMember attribute lets deserialization fill
 * it.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.VBoxNetWork
{
    [System.Runtime.Serialization.DataContract]
    public class VBoxNetWorkData : IFileStorage
    {
        [System.Runtime.Serialization.DataMember]
        public bool IsFixIp { get; set; }

        [System.Runtime.Serialization.DataMember]
        public VBoxSearchMode VBoxSearchMode { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string VBoxIpAddress { get; set; }

        public VBoxNetWorkData()
        {
        }

        [System.Runtime.Serialization.DataMember]
        public string Id { get; private set; }
    }
}
