using System;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// A locally stored chat message. TableId names its table, and TransferId is kept separate from
    /// the inherited primary-key Id.
    /// </summary>
    public class LocalMessage : LocalDbModelBase
    {

        #region property

        /// <summary>
        /// 消息传输ID
        /// </summary>
        public string TransferId { get; set; }

         /// <summary>
        /// 消息所属表的ID
        /// </summary>
        public string TableId { get; set; }

        /// <summary>
        /// 消息发送者ID
        /// </summary>
        public string SenderId { get; set; }

        /// <summary>
        /// 发送者真实姓名
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 消息更新时间
        /// </summary>
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// Plain backing field. HasRead adds no notification or other logic, so it behaves like an
        /// auto-property.
        /// </summary>
        private bool _hasRead;

        /// <summary>
        /// 消息是否已读
        /// </summary>
        public bool HasRead
        {
            get => this._hasRead;
            set => this._hasRead = value;
        }

        /// <summary>
        /// 语音消息是否已经播放过了
        /// </summary>
        public bool HasPlayed { get; set; }
        
        /// <summary>
        /// 消息返回的状态
        /// </summary>
        public MessageStatus Status { get; set; }

        #endregion

    }

}
