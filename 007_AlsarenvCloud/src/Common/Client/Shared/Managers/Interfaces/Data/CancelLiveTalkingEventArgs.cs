using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    /// <summary>
    /// 取消版聊事件
    /// </summary>
    public class CancelLiveTalkingEventArgs : EventArgs
    {
        /// <summary>
        /// 群组Id
        /// </summary>
        public string ChatTableId { get; }
        /// <summary>
        /// 取消人
        /// </summary>
        public string SenderId { get; }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="chatTableId">群组Id</param>
        /// <param name="senderId">取消人</param>
        public CancelLiveTalkingEventArgs(string chatTableId, string senderId)
        {
            // Both ids are stored as passed, with no null check.
            ChatTableId = chatTableId;
            SenderId = senderId;
        }
    }
}
