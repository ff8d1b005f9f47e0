using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    /// <summary>
    ///  医院该类型表示医院相关的信息
    /// </summary>
    public class HospitalInfo
    {
        /// <summary>
        ///  获取医院的标识号
        /// </summary>
        public string Id { get; }
        /// <summary>
        /// 获取医院的名字 
        /// </summary>
        public string Name { get; }

        /// <summary>
        ///  该医院 上层医院列表
        /// </summary>
        public IEnumerable<HospitalInfo> SuperiorHospitals { get; }

        /// <summary>
        ///  该医院 下层医院列表
        /// </summary>
        public IEnumerable<HospitalInfo> LowerHospitals { get; }

        /// <summary>
        ///  构造函数
        /// </summary>
        /// <param name="id">医院的id号</param>
        /// <param name="name">医院的名称</param>
        public HospitalInfo(string id, string name)
        {
            // This constructor starts with empty lists, so the hospital lists are never null here.
            Id = id;
            Name = name;
            SuperiorHospitals = new List<HospitalInfo>();
            LowerHospitals = new List<HospitalInfo>();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">医院id号</param>
        /// <param name="name">医院的名称</param>
        /// <param name="superiorHospitals">医院的上层医院</param>
        /// <param name="lowerHospitals">医院的下层医院</param>
        public HospitalInfo(string id, string name, IEnumerable<HospitalInfo> superiorHospitals, IEnumerable<HospitalInfo> lowerHospitals)
        {
            // This constructor keeps the sequences as passed; null is allowed and then reaches
            // callers.
            Id = id;
            Name = name;
            SuperiorHospitals = superiorHospitals;
            LowerHospitals = lowerHospitals;
        }
    }
}
