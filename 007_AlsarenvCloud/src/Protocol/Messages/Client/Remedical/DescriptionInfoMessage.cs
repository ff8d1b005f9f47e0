/*
 * Carries one description entry of an AI analysis result as a tagged dictionary message: an
 * EnumDescriptionType selector and its string value, which Convert reads back from a generic
 * Message.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical
{
    /// <summary>
    /// AI 分析结果详情
    /// </summary>
    [MessageClass(RemedicalTagId.AIDescription)]
    public class DescriptionInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 描述对象类型
        /// </summary>
        [MessageMember(RemedicalTagId.DescriptionType)]
        public EnumDescriptionType DescriptionType { get; set; }

        /// <summary>
        /// 描述对象值
        /// </summary>
        [MessageMember(RemedicalTagId.DescriptionValue)]
        public string DescriptionValue { get; set; }

        /// <summary>
        /// Delegates to the inherited generic ConvertToMessage, with this class as the target type.
        /// </summary>
        public static DescriptionInfoMessage Convert(Message message)
        {
            return ConvertToMessage<DescriptionInfoMessage>(message);
        }
    }
}
