/*
 * Describes one scoring item by its Id, its Name and an integer Score.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// Score is an int, so this message cannot carry fractional points.
    /// </summary>
    [MessageClass(TeachingTagId.ScoreItemMessage)]
    public class ScoreItemMessage : DictionaryMessage
    {
        /// <summary>
        /// 评分项ID
        /// </summary>
        [MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 名稱
        /// </summary>
        [MessageMember(TeachingTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// 分值
        /// </summary>
        [MessageMember(TeachingTagId.Score)]
        public int Score { get; set; }

        /// <summary>
        /// Typed Convert that hides any inherited one and delegates to ConvertToMessage.
        /// </summary>
        public static new ScoreItemMessage Convert(Message message)
        {
            return ConvertToMessage<ScoreItemMessage>(message);
        }
    }
}
