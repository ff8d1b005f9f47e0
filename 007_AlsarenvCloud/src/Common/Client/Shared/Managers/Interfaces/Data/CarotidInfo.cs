/*
 * Carotid scan settings as a data contract. Type and direction are serialized; the 3D token info
 * is ignored, so it is null after deserialization.
 */
using System.Runtime.Serialization;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    [DataContract]
    public class CarotidInfo
    {
        [DataMember]
        public CarotidScanType CarotidScanType { get; set; }

        [DataMember]
        public CarotidScanDirection CarotidScanDirection
        {
            get;
            set;
        }

        //三维长度数据解析出来的图片url
        [IgnoreDataMember]
        public Carotid3DTokensInfo Carotid3DTokens
        {
            get;
            set;
        }
    }
}
