/*
 * Defines the tagged messages for AI diagnosis results. One nesting has three levels:
 * AIDiagResultPerImgInfoMessage holds a list of AIDiagResultPerOrganInfoMessage, and each of those
 * holds a list of DetectedObjectInfoMessage. Each list finds its elements by an element tag equal
 * to the nested class's tag. Apart from that, ExamDataAiResultInfoMessage pairs an exam data id
 * and a status with a list of AIDiagResultInfoMessage. Each of those carries an index and the
 * per-image result as one string, not as the typed per-image tree. Every class has a static
 * Convert built on DictionaryMessage.ConvertToMessage.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using System.Collections.Generic;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.AIDiagnosis
{

    /// <summary>
    /// ai诊断检测结果信息
    /// 最内部
    /// </summary>
    [MessageClass(RemedicalTagId.DetectedObject)]
    public class DetectedObjectInfoMessage : DictionaryMessage
    {
        #region 索引
        /// <summary>
        /// Position of this detection within its organ's list.
        /// </summary>
        [MessageMember(RemedicalTagId.Index)]
        public int Index { get; set; }
        #endregion
        #region 异常类型
        /// <summary>
        /// AbnormalType, AbnormalSubjectType and AbnormalLevelType are three independent enum
        /// fields, each under its own tag.
        /// </summary>
        [MessageMember(RemedicalTagId.AbnormalType)]
        public EnumAbnormalStateType AbnormalType { get; set; }
        #endregion
        #region 置信分
        /// <summary>
        /// ConfidenceScore is a separate field from Confidence further down; each has its own tag
        /// and they are decoded independently.
        /// </summary>
        [MessageMember(RemedicalTagId.ConfidenceScore)]
        public float ConfidenceScore { get; set; }
        #endregion
        #region 异常面积
        /// <summary>
        /// AbnormalArea is a float; no unit or range is set here.
        /// </summary>
        [MessageMember(RemedicalTagId.AbnormalArea)]
        public float AbnormalArea { get; set; }
        #endregion

        #region 异常主体语义
        [MessageMember(RemedicalTagId.AbnormalSubjectType)]
        public EnumAbnormalSubjectType AbnormalSubjectType { get; set; }
        #endregion

        #region 异常级别语义
        [MessageMember(RemedicalTagId.AbnormalLevelType)]
        public EnumAbnormalLevelType AbnormalLevelType { get; set; }
        #endregion

        // The label, box, outline and descriptions that DetectedObjectInfo reads, as the older copy of this message
        // (Messages/Client/Remedical/DetectedObjectInfoMessage.cs, same class tag, not compiled) declares them.
        [MessageMember(RemedicalTagId.Label)]
        public int Label { get; set; }

        /// <summary>
        /// Confidence is read from RemedicalTagId.Confidence and is not derived from
        /// ConfidenceScore.
        /// </summary>
        [MessageMember(RemedicalTagId.Confidence)]
        public float Confidence { get; set; }

        /// <summary>
        /// The box comes from the field tagged Rectangle as a nested RectangleInfoMessage, so the
        /// property name and the tag name differ.
        /// </summary>
        [MessageMember(RemedicalTagId.Rectangle)]
        public RectangleInfoMessage BoundingBox { get; set; }

        /// <summary>
        /// Contour is a mutable List built from elements tagged Point inside the Points field.
        /// Several other lists in these files are typed IReadOnlyList instead.
        /// </summary>
        [MessageListMember(RemedicalTagId.Points, RemedicalTagId.Point)]
        public List<PointInfoMessage> Contour { get; set; }

        /// <summary>
        /// Descriptions decode from AIDescription elements inside the AIDescriptions field.
        /// </summary>
        [MessageListMember(RemedicalTagId.AIDescriptions, RemedicalTagId.AIDescription)]
        public List<DescriptionInfoMessage> Descriptions { get; set; }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message">消息体</param>
        /// <returns>具体消息</returns>
        public static DetectedObjectInfoMessage Convert(Message message)
        {
            // Decodes the scalar fields and the nested box, contour and description lists in one
            // call.
            return DictionaryMessage.ConvertToMessage<DetectedObjectInfoMessage>(message);
        }
    }
    /// <summary>
    /// 每个脏器的检测结果
    /// 中间部分
    /// </summary>
    [MessageClass(RemedicalTagId.AIDiagResultPerOrgan)]
    public class AIDiagResultPerOrganInfoMessage : DictionaryMessage
    {
        #region 脏器位置
        /// <summary>
        /// The organ this group of detections belongs to, as an EnumOrgans value.
        /// </summary>
        [MessageMember(RemedicalTagId.Organ)]
        public EnumOrgans Organ { get; set; }
        #endregion

        #region 每个脏器的目标检测列表 目标检测结果
        /// <summary>
        /// The element tag DetectedObject matches DetectedObjectInfoMessage's class tag, which is
        /// how each list entry is decoded as a detection.
        /// </summary>
        [MessageListMember(RemedicalTagId.DetectedObjects, RemedicalTagId.DetectedObject)]
        public List<DetectedObjectInfoMessage> DetectedObjects { get; set; }
        #endregion
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message">消息体</param>
        /// <returns>具体消息</returns>
        public static AIDiagResultPerOrganInfoMessage Convert(Message message)
        {
            // Decodes the organ and its detection list; each detection is in turn decoded with its
            // own nested fields.
            return DictionaryMessage.ConvertToMessage<AIDiagResultPerOrganInfoMessage>(message);
        }
    }
    /// <summary>
    /// 每个图像的检测结果
    /// 最外层
    /// </summary>
    [MessageClass(RemedicalTagId.AIDiagResultPerImg)]
    public class AIDiagResultPerImgInfoMessage : DictionaryMessage
    {
        #region 置信分
        /// <summary>
        /// The score is read from the field tagged PriorityScore.
        /// </summary>
        [MessageMember(RemedicalTagId.PriorityScore)]
        public float PriorityScore { get; set; }
        #endregion

        #region 器官检测结果列表
        /// <summary>
        /// Entries are AIDiagResultPerOrgan elements, one per organ, each with its own detection
        /// list.
        /// </summary>
        [MessageListMember(RemedicalTagId.AIDiagResultPerOrgans, RemedicalTagId.AIDiagResultPerOrgan)]
        public List<AIDiagResultPerOrganInfoMessage> DiagResultsForEachOrgan { get; set; }
        #endregion
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message">消息体</param>
        /// <returns>具体消息</returns>
        public static AIDiagResultPerImgInfoMessage Convert(Message message)
        {
            // Decodes the score and the whole per-organ tree of this image.
            return DictionaryMessage.ConvertToMessage<AIDiagResultPerImgInfoMessage>(message);
        }
    }
    /// <summary>
    /// 一次诊断结果
    /// </summary>
    [MessageClass(RemedicalTagId.AIDiagResult)]
    public class AIDiagResultInfoMessage : DictionaryMessage
    {
        #region 序号
        /// <summary>
        /// Index uses the same RemedicalTagId.Index member tag as DetectedObjectInfoMessage.Index;
        /// tags are read per class.
        /// </summary>
        [MessageMember(RemedicalTagId.Index)]
        public int Index { get; set; }
        #endregion
        #region 图像ai分析结果
        /// <summary>
        /// The tag is ImageJsonResult while the property is named ImageStrResult; the value stays
        /// one string and is not turned into the typed per-image classes above.
        /// </summary>
        [MessageMember(RemedicalTagId.ImageJsonResult)]
        public string ImageStrResult { get; set; }
        #endregion

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message">消息体</param>
        /// <returns>具体消息</returns>
        public static AIDiagResultInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AIDiagResultInfoMessage>(message);
        }
    }
    /// <summary>
    /// ai诊断检查数据结果信息
    /// </summary>
    [MessageClass(RemedicalTagId.ExamDataAiResult)]
    public class ExamDataAiResultInfoMessage : DictionaryMessage
    {
        #region 检查数据ID
        /// <summary>
        /// ExamDataId is the key that ties this group of results to one set of exam data.
        /// </summary>
        [MessageMember(RemedicalTagId.ExamDataId)]
        public string ExamDataId { get; set; }
        #endregion
        #region AI诊断结果
        /// <summary>
        /// Each element is decoded as an AIDiagResultInfoMessage through the AIDiagResult element
        /// tag.
        /// </summary>
        [MessageListMember(RemedicalTagId.AIDiagResults, RemedicalTagId.AIDiagResult)]
        public IReadOnlyList<AIDiagResultInfoMessage> AIDiagResults { get; set; }
        #endregion

        #region ai诊断状态
        /// <summary>
        /// ai诊断状态
        /// </summary>
        [MessageMember(RemedicalTagId.AIDiagnosisStatus)]
        public EnumAiDiagnosisStatus AIDiagnosisStatus { get; set; }
        #endregion
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message">消息体</param>
        /// <returns>具体消息</returns>
        public static ExamDataAiResultInfoMessage Convert(Message message)
        {
            // Decodes the id, the status and the nested list of per-image results.
            return DictionaryMessage.ConvertToMessage<ExamDataAiResultInfoMessage>(message);
        }
    }
}
