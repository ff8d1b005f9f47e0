/*
 * A rectangle carried as six separate doubles: width and height plus the left, right, top and
 * bottom edges. Each has its own tag, and nothing here derives one value from another or keeps
 * them consistent. For example, Left 10 with Width 40 matches Right 50 only if the sender writes
 * 50 itself.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical
{
    /// <summary>
    /// 矩形区域
    /// </summary>
    [MessageClass(RemedicalTagId.Rectangle)]
    public class RectangleInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 宽度
        /// </summary>
        [MessageMember(RemedicalTagId.RectangleWidth)]
        public double Width { get; set; }

        /// <summary>
        /// 高度
        /// </summary>
        [MessageMember(RemedicalTagId.RectangleHeight)]
        public double Height { get; set; }

        /// <summary>
        /// 左边的位置
        /// </summary>
        [MessageMember(RemedicalTagId.Left)]
        public double Left { get; set; }

        /// <summary>
        /// 右边的位置
        /// </summary>
        [MessageMember(RemedicalTagId.Right)]
        public double Right { get; set; }

        /// <summary>
        /// 顶部的位置
        /// </summary>
        [MessageMember(RemedicalTagId.Top)]
        public double Top { get; set; }

        /// <summary>
        /// 底部的位置
        /// </summary>
        [MessageMember(RemedicalTagId.Bottom)]
        public double Bottom { get; set; }

        /// <summary>
        /// Delegates to ConvertToMessage with this class as the target.
        /// </summary>
        public static RectangleInfoMessage Convert(Message message)
        {
            return ConvertToMessage<RectangleInfoMessage>(message);
        }
    }
}
