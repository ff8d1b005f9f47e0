/*
 * Local database model of one remote consultation. It brings together patient details, the primary
 * doctor and the expert, both hospitals, scheduling and state, terminal info, media tokens, report
 * previews and follow-up data. Two read-only properties derive display text: a birthday string and
 * the terminal's model. VideoTokenInfo and GraphicInfoClientInfo are the item types of the media
 * token lists.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation
{
    public class ConsultationRecord : LocalDbModelBase
    {
        #region Patient Information 患者信息

        /// <summary>
        /// 患者姓名
        /// </summary>
        public string PatientName { get; set; }

        /// <summary>
        /// 患者性别
        /// </summary>
        public GenderType PatientGenderType { get; set; }

        /// <summary>
        /// 患者年龄
        /// </summary>
        public string PatientAge { get; set; }

        /// <summary>
        /// 患者ID
        /// </summary>
        public string PatientID { get; set; }

        /// <summary>
        /// 患者出生日期
        /// </summary>
        public DateTime PatientBirthday { get; set; }

        /// <summary>
        /// An unset DateTime has year 1, so an empty birthday shows the translated "NotFilled"
        /// text; otherwise the date is shown as yyyy/MM/dd, where "/" becomes the current culture's
        /// date separator.
        /// </summary>
        public string PatientBirthdayDescription { get => PatientBirthday.Year == 1 ? TranslateHelper.Translate("NotFilled") : PatientBirthday.ToString("yyyy/MM/dd"); }

        /// <summary>
        /// 探机型号
        /// </summary>
        public string DeviceModel { get; set; }

        /// <summary>
        /// 检查医生
        /// </summary>
        public string ScanDoctor { get; set; }

        /// <summary>
        /// 患者联系方式：手机号
        /// </summary>
        public string PatientContactInfo { get; set; }

        /// <summary>
        /// 患者既往史：上传诊断报条件
        /// </summary>
        public string PatientPastHistory { get; set; }

        /// <summary>
        /// 患者诊断：上传诊断报条件
        /// </summary>
        public string PatientDiagnosis { get; set; }
        #endregion

        #region Doctor Information 医生信息

        /// <summary>
        /// 基层医生信息
        /// </summary>
        public DoctorInfo DoctorInfo { get; set; }

        /// <summary>
        /// 上级专家信息
        /// </summary>
        public DoctorInfo ExpertInfo { get; set; }
        #endregion

        #region Consultation Information 会诊信息
        /// <summary>
        /// 基层医院信息
        /// </summary>
        public OrganizationInfo PrimaryHosptial { get; set; }

        /// <summary>
        /// 上级医院信息
        /// </summary>
        public OrganizationInfo CentralHospital { get; set; }

        /// <summary>
        /// 会诊预约时间
        /// </summary>
        public DateTime AppointmentTime { get; set; }

        /// <summary>
        /// 会诊创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 检查部位
        /// </summary>
        public string CheckPoint { get; set; }

        /// <summary>
        /// 会诊状态
        /// </summary>
        public ConsultationState State { get; set; }

        /// <summary>
        /// 会诊排队计数从1开始
        /// </summary>
        public string QueuingNumber { get; set; }

        /// <summary>
        /// 终端信息
        /// </summary>
        public TerminalInfo TerminalInfo { get; set; }

        /// <summary>
        /// Taken from TerminalInfo rather than DeviceModel, and null when there is no terminal
        /// info.
        /// </summary>
        public string DeviceModelDescription { get => TerminalInfo?.Model; }
        #endregion

        /// <summary>
        /// Kept as text, separate from QueuingNumber.
        /// </summary>
        public string ConsultationNumber { get; set; }

        /// <summary>
        /// 权限类型
        /// </summary>
        public QualityType QualityType { get; set; }
        
        /// <summary>
        /// None of these collections is created by the constructor, so each is null until it is
        /// assigned.
        /// </summary>
        public IList<string> ImageTokens { get; set; }
        
        public IList<VideoTokenInfo> VideoTokens { get; set; }
        
        public IList<GraphicInfoClientInfo> GraphicInfos { get; set; }
        
        public IList<ReportPreviewPdfMessage> ReportPreviewPdfs { get; set; }

        /// <summary>
        /// 需要复诊
        /// </summary>
        public FollowUpVisitStatus FollowUpVisitStatus { get; set; }

        /// <summary>
        /// 是否需要回访
        /// </summary>
        public bool IsNeedFollowUpVisit { get; set; }

        /// <summary>
        /// 服务评价等级
        /// <para>1(1分), 2(2分), 3(3分), 4(4分), 5(5分) - 评价分数等级</para>
        /// </summary>
        public EvaluateGrade EvaluateGrade { get; set; }

        /// <summary>
        /// Leaves every member at its default: strings and lists null, and dates at
        /// DateTime.MinValue, which the birthday display treats as not filled.
        /// </summary>
        public ConsultationRecord()
        {
        }
    }
    
    /// <summary>
    /// Pairs a video's token with the token of its preview.
    /// </summary>
    public class VideoTokenInfo
    {
        public string VideoToken { get; set; }
        
        public string PreviewToken { get; set; }
    }
    
    /// <summary>
    /// One graphic attached to a consultation: a raw integer type, its token and preview token, and
    /// the ID and name of the user who added it.
    /// </summary>
    public class GraphicInfoClientInfo
    {
        public int GraphicType { get; set; }
        
        public string GraphicToken { get; set; }
        
        public string PreviewGraphicToken { get; set; }
        
        public string UserId { get; set; }
        
        public string UserName { get; set; }
    }
}
