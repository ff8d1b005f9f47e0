/*
 * Groups the carotid scan data attached to an exam image: scan type, scan direction, the AI images
 * and the AI measurement result. The 3D token info is marked IgnoreDataMember, so a data-contract
 * serializer leaves it out and it lives only in memory.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// With DataContract, only members marked DataMember are serialized.
    /// </summary>
    [DataContract]
    public class CarotidInfo
    {
        /// <summary>
        /// 扫查类型
        /// </summary>
        [DataMember]
        public CarotidScanType CarotidScanType { get; set; }

        /// <summary>
        /// 扫查方向
        /// </summary>
        [DataMember]
        public CarotidScanDirection CarotidScanDirection { get; set; }

        /// <summary>
        /// 颈动脉智能测量对应的AI图像
        /// </summary>
        [DataMember]
        public List<CarotidAIImage> CarotidAIImages { get; set; }

        /// <summary>
        /// 颈动脉智能测量结果
        /// </summary>
        [DataMember]
        public CarotidAIMeasureResult CarotidAIMeasureResult { get; set; }

        /// <summary>
        /// 颈动脉3D运算token
        /// </summary>
        [IgnoreDataMember]
        public Carotid3DTokensInfo Carotid3DTokens { get; set; }
    }
}
