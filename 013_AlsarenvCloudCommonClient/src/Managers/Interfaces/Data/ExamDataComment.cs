using System;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// Comment and score for one exam image, linked to it through ExamDataId. The inherited Id is
    /// the CustomPrimaryKey. DefaultContent and DefaultScore are kept separately from Content and
    /// Score.
    /// </summary>
    public class ExamDataComment : LocalDbModelBase
    {
        /// <summary>
        /// 最后一次修改时间
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 图像内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 得分
        /// </summary>
        public double Score { get; set; }

        /// <summary>
        /// 创建人ID
        /// </summary>
        public string CreatorId { get; set; }

        /// <summary>
        /// 图像ID
        /// </summary>
        public string ExamDataId { get; set; }

        /// <summary>
        /// 默认注释
        /// </summary>
        public string DefaultContent { get; set; }


        /// <summary>
        /// 默认评分
        /// </summary>
        public double DefaultScore { get; set; }
    }
}
