/*
 * One contour pixel as integer X and Y. DetectedObjectInfoMessage lists these under its Point item
 * tag, which is also this class's tag.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical
{
    /// <summary>
    /// 结节边界轮廓像素点
    /// </summary>
    [MessageClass(RemedicalTagId.Point)]
    public class PointInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// x 坐标
        /// </summary>
        [MessageMember(RemedicalTagId.X)]
        public int X { get; set; }

        /// <summary>
        /// y 坐标
        /// </summary>
        [MessageMember(RemedicalTagId.Y)]
        public int Y { get; set; }

        /// <summary>
        /// Converts a Message into a point through ConvertToMessage.
        /// </summary>
        public static PointInfoMessage Convert(Message message)
        {
            return ConvertToMessage<PointInfoMessage>(message);
        }
    }
}
