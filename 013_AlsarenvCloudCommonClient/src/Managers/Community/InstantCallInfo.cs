using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    /// <summary>
    /// Details of an emergency consultation and the ordered experts it goes to; CurrentSort marks
    /// the position of the current expert in that order.
    /// </summary>
    public class InstantCallInfo
    {
        /// <summary>
        /// 急会诊Id
        /// </summary>
        public string ConsultationId { get; set; }

        /// <summary>
        /// 申请急会诊医生设备Code
        /// </summary>
        public string EquCode { get; set; }

        /// <summary>
        /// 申请急会诊医生
        /// </summary>
        public string ApplyDoctor { get; set; }

        /// <summary>
        /// 当前专家排序
        /// </summary>
        public int CurrentSort { get; set; }

        /// <summary>
        /// 专家集合
        /// </summary>
        public List<Managers.vCloudClient.SortExpert> SortExperts { get; set; }
    }
}
