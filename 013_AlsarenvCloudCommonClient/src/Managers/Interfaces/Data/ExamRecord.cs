using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// One exam record. The patient name parts, organization text and terminal text feed the
    /// computed PatientName and WhereFrom properties.
    /// </summary>
    public class ExamRecord : LocalDbModelBase
    {
        /// <summary>
        /// 有颈动脉3D数据标记
        /// </summary>
        [CustomIgnore]
        public bool HasCarotid3D { get; set; }

        /// <summary>
        /// 创建时间，即检查时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 所属机构名称
        /// </summary>
        public string OrgnizationDescription { get; set; }

        /// <summary>
        /// 所属终端名称
        /// </summary>
        public string TerminalDescription { get; set; }

        /// <summary>
        /// 患者Id
        /// </summary>
        public string PatientId { get; set; }

        /// <summary>
        /// 患者名
        /// </summary>
        public string PatientFirstName { get; set; }

        /// <summary>
        /// 患者姓
        /// </summary>
        public string PatientLastName { get; set; }

        /// <summary>
        /// 医生姓名（自定义）
        /// </summary>
        public string CustomDoctor { get; set; }

        /// <summary>
        /// 医院名称（自定义）
        /// </summary>
        public string CustomOrganzation { get; set; }

        /// <summary>
        /// 分享人Id组合
        /// </summary>
        [CustomIgnore]
        public IList<string> SharerIds { get; set; }

        /// <summary>
        /// AI诊断记录
        /// </summary>
        [CustomIgnore]
        public IList<AIDiagnosisRecordInfo> AIDiagnosisRecordInfos { get; set; }
        [CustomIgnore]
        public string PatientName
        {
            get
            {
                // The first name comes first only when the language is "English" and the
                // NameFormat parameter reads "First Family". Every other case puts the last name
                // first, including when the parameter is missing.
                if (TranslateHelper.CurrentLanguage == "English")
                {
                    // Looked up through the system manager on every read of PatientName. The
                    // result is not cached.
                    var param = AppManager.Instance.GetManager<ISystemManager>().GetParameter<EnumStringParameter>("NameFormat");
                    if (param != null && param.Value == "First Family")
                        return (PatientFirstName + " " + PatientLastName).Trim();
                }
                // Trim removes the separator when one part is empty or null. For example, last
                // name "L" with a null first name gives "L", not "L ".
                return (PatientLastName + " " + PatientFirstName).Trim();
            }
        }

        /// <summary>
        /// With an organization, the translated organization is followed by "-", a space, and the
        /// terminal, so "Org" and "T1" give "Org- T1". Without an organization, the result keeps a
        /// leading space: " T1".
        /// </summary>
        [CustomIgnore]
        public string WhereFrom => (string.IsNullOrEmpty(OrgnizationDescription) ? string.Empty : TranslateHelper.Translate(OrgnizationDescription) + "-") + " " + TerminalDescription;
        /// <summary>
        /// 检查软件Id
        /// </summary>
        public string ExamId { get; set; }

        /// <summary>
        /// 影像号
        /// </summary>
        public string AccessionNumber { get; set; }

        /// <summary>
        /// 送检医生ID
        /// </summary>
        public string ExpertId { get; set; }

        /// <summary>
        /// AI诊断状态
        /// </summary>
        public EnumAiDiagnosisStatus AIDiagnosisStatus { get; set; }

        /// <summary>
        /// 报告上传状态
        /// </summary>
        public bool ReportUploaded { get; set; }

        /// <summary>
        /// 合格状态
        /// </summary>
        public QualifiedState QualifiedState { get; set; }

        /// <summary>
        /// 合格状态标识
        /// </summary>
        public QualityType QualityType { get; set; }

        /// <summary>
        /// 数据来源（机构扫描、本地导入、云上传、扫码上传、邮件添加(医学影像引入)）
        /// </summary>
        public ExamDatasource ExamDatasource { get; set; }

        /// <summary>
        /// 自动上传标识 
        /// </summary>
        public bool IsAutomaticForwarding { get; set; }

        /// <summary>
        /// 手机号码
        /// </summary>
        public string Mobile
        {
            get; set;
        }

        /// <summary>
        /// 初步诊断
        /// </summary>
        public string PrelDiagnosis { get; set; }

        /// <summary>
        /// 检查医生
        /// </summary>
        public string ExamDoctor { get; set; }

        /// <summary>
        /// 出生日期
        /// </summary>
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public string Male { get; set; }

        /// <summary>
        /// 年龄
        /// </summary>
        public string Age { get; set; }

        /// <summary>
        /// 报告
        /// </summary>
        [CustomIgnore]
        public bool HasReport { get; set; }

        /// <summary>
        /// 合格图像数量
        /// </summary>
        public int VidQualifiedCount { get; set; }

        /// <summary>
        /// 获取存在的AI诊断状态
        /// </summary>
        /// <returns></returns>
        public EnumAiDiagnosisStatus GetExistAIDiagnosisStatus()
        {
            // Returns the status of the first record, in list order, whose status ranks above
            // None. A null list, or one where every status is None, yields None. This depends on
            // None ordering below the other statuses.
            return this.AIDiagnosisRecordInfos?.FirstOrDefault(c => c.Status > EnumAiDiagnosisStatus.None)?.Status ?? EnumAiDiagnosisStatus.None;
        }

        /// <summary>
        /// 质控状态
        /// </summary>
        public bool QCState { get; set; }

        /// <summary>
        /// 得分
        /// </summary>
        public double QualifiedScore { get; set; }
    }
    /// <summary>
    /// AI诊断记录类
    /// </summary>
    public class AIDiagnosisRecordInfo
    {
        /// <summary>
        /// AI诊断器官
        /// </summary>
        public EnumOrgans Organ { get; set; }

        /// <summary>
        /// AI诊断类型【用于记录成功、还是失败】
        /// </summary>
        public EnumAiDiagnosisStatus Status { get; set; }


        /// <summary>
        /// 诊断失败信息
        /// </summary>
        public string ErrMessage { get; set; }

    }
}
