using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 视频付费用户列表.
    /// </summary>
    [MessageClass(VideoTagId.PaidUserMessage)]
   public class PaidUserMessage : DictionaryMessage
    {
        /// <summary>
        /// 用户Id.
        /// </summary>
        [MessageMember(VideoTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 用户名.
        /// </summary>
        [MessageMember(VideoTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// 昵称.
        /// </summary>
        [MessageMember(VideoTagId.NickName)]
        public string NickName { get; set; }

        /// <summary>
        /// 姓（lastname）.
        /// </summary>
		[MessageMember(VideoTagId.LastName)]
		public string FullName { get; set; }

        /// <summary>
        /// 联系电话.
        /// </summary>
        [MessageMember(VideoTagId.Phone)]
        public string Phone { get; set; }

        /// <summary>
        /// 付款时间.
        /// </summary>
        [MessageMember(VideoTagId.PaymentTime)]
        public DateTime PaymentTime { get; set; }

        /// <summary>
        /// 名（firstname）.
        /// </summary>
        [MessageMember(VideoTagId.FirstName)]
        string FirstName { get; set; }

        /// <summary>
        /// Convert a Message to EntityMsg
        /// </summary>
        /// <param name="message">Convert Message/DictionaryMessage</param>
        /// <returns>EntityMsg</returns>
        public new static PaidUserMessage Convert(Message message)
        {
            // This maps LastName onto FullName, unlike BrowsedUserMessage, which reads the
            // FullName tag. FirstName has no access modifier, so it is private and callers cannot
            // reach it, even though it carries a tag.
            return ConvertToMessage<PaidUserMessage>(message);
        }
    }
}
