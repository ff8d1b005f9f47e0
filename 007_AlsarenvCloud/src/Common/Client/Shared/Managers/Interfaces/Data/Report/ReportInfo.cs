using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report
{
    /// <summary>
    /// Only members marked DataMember are written by the data contract serializer.
    /// </summary>
    [DataContract]
    public class ReportInfo : IFileStorage
    {
        #region 记录相关属性

        /// <summary>
        /// 记录id
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Share记录ID
        /// </summary>
        [DataMember]
        public string RecordId { get; set; }

        /// <summary>
        /// Share所属的终端名称
        /// </summary>
        [DataMember]
        public string TerminalName { get; set; }

        /// <summary>
        /// 检查ID
        /// </summary>
        [DataMember]
        public string ExamId { get; set; }

        /// <summary>
        /// 受检编号
        /// </summary>
        [DataMember]
        public string AccessionNumber { get; set; }

        /// <summary>
        /// 模板名称
        /// </summary>
        [DataMember]
        public string Template { get; set; }

        /// <summary>
        /// 报告副标题
        /// </summary>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// 年龄
        /// </summary>
        [DataMember]
        public int Age { get; set; }

        /// <summary>
        /// 受检者详细信息
        /// </summary>
        [DataMember]
        public PatientInfo PatientInfo { get; set; }

        #endregion 记录相关属性

        #region 报告相关属性

        /// <summary>
        /// 操作医师
        /// </summary>
        [DataMember]
        public string OperatorPhysician { get; set; }

        /// <summary>
        /// 检查医师
        /// </summary>
        [DataMember]
        public string PerformingPhysician { get; set; }

        /// <summary>
        /// 送检医师
        /// </summary>
        [DataMember]
        public string ReferringPhysician { get; set; }

        /// <summary>
        /// 检查时间
        /// </summary>
        [DataMember]
        public DateTime ExamDate { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        [DataMember]
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [DataMember]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 创建报告医师
        /// </summary>
        [DataMember]
        public string CreateUserId { get; set; }

        /// <summary>
        /// 检查描述
        /// </summary>
        [DataMember]
        public string Descriptions { get; set; }

        /// <summary>
        /// 诊断意见
        /// </summary>
        [DataMember]
        public string Summaries { get; set; }

        /// <summary>
        /// 图片信息
        /// </summary>
        [DataMember]
        public List<ImageInfo> Images { get; set; }

        /// <summary>
        /// 医师签名图片
        /// </summary>
        [DataMember]
        public ImageInfo DigitalSignature { get; set; }

        /// <summary>
        /// ReportType has no DataMember, so it is lost when the report is serialized and read back.
        /// </summary>
        public ReportType ReportType { get; set; }
        #endregion 报告相关属性

        /// <summary>
        /// Images starts empty; DigitalSignature and PatientInfo stay null until set.
        /// </summary>
        public ReportInfo()
        {
            Images = new List<ImageInfo>();
        }
    }
}
