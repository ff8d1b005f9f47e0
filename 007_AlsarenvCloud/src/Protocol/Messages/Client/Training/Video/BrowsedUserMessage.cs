using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 视频已浏览的用户列表.
    /// </summary>
    [MessageClass(VideoTagId.BrowsedUserMessage)]
    public class BrowsedUserMessage : DictionaryMessage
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
        public String Name { get; set; }

        /// <summary>
        /// 昵称.
        /// </summary>
        [MessageMember(VideoTagId.NickName)]
        public String NickName { get; set; }

        /// <summary>
        /// 全名.
        /// </summary>
        [MessageMember(VideoTagId.FullName)]
        public String FullName { get; set; }

        /// <summary>
        /// 联系电话.
        /// </summary>
        [MessageMember(VideoTagId.Phone)]
        public String Phone { get; set; }

        /// <summary>
        /// 邮箱.
        /// </summary>
        [MessageMember(VideoTagId.Email)]
        public String Email { get; set; }

        /// <summary>
        /// 在线时间分钟数
        /// </summary>
        [MessageMember(VideoTagId.OnlineMinutes)]
        public int OnlineMinutes { get; set; }

        /// <summary>
        /// Convert a Message to EntityMsg
        /// </summary>
        /// <param name="message">Convert Message/DictionaryMessage</param>
        /// <returns>EntityMsg</returns>
        public new static BrowsedUserMessage Convert(Message message)
        {
            // The static Convert hides the base one with "new", so the call picks the version by
            // the declared type it is made on.
            return ConvertToMessage<BrowsedUserMessage>(message);
        }
    }
}
