/*
 * Describes one object found by AI analysis: an integer label, a float confidence, a bounding
 * rectangle, a contour of points and a list of descriptions. The nested members reuse the other
 * message classes, and their tags line up with them. BoundingBox uses RemedicalTagId.Rectangle,
 * which is the class tag of RectangleInfoMessage. The list item tags Point and AIDescription are
 * the class tags of PointInfoMessage and DescriptionInfoMessage.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical
{
    /// <summary>
    /// AI 分析对象详情信息
    /// </summary>
    [MessageClass(RemedicalTagId.DetectedObject)]
    public class DetectedObjectInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 标签
        /// </summary>
        [MessageMember(RemedicalTagId.Label)]
        public int Label { get; set; }

        /// <summary>
        /// 置信度
        /// </summary>
        [MessageMember(RemedicalTagId.Confidence)]
        public float Confidence { get; set; }

        /// <summary>
        /// 矩形区域
        /// </summary>
        [MessageMember(RemedicalTagId.Rectangle)]
        public RectangleInfoMessage BoundingBox { get; set; }

        /// <summary>
        /// 结节边界轮廓
        /// </summary>
        [MessageListMember(RemedicalTagId.Points, RemedicalTagId.Point)]
        public List<PointInfoMessage> Contour { get; set; }

        /// <summary>
        /// 描述列表
        /// </summary>
        [MessageListMember(RemedicalTagId.AIDescriptions, RemedicalTagId.AIDescription)]
        public List<DescriptionInfoMessage> Descriptions { get; set; }

        /// <summary>
        /// Builds the typed view from a received Message through ConvertToMessage.
        /// </summary>
        public static DetectedObjectInfoMessage Convert(Message message)
        {
            return ConvertToMessage<DetectedObjectInfoMessage>(message);
        }
    }
}
