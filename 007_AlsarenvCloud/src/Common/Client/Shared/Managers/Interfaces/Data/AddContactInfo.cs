using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    /// <summary>
    /// 申请成为朋友事件
    /// </summary>
    public class ApplyBeFriendEventArgs : EventArgs
    {
        /// <summary>
        /// 申请消息Id
        /// </summary>
        public string AppllyId { get; }

        /// <summary>
        /// 申请人Id
        /// </summary>
        public string SenderId { get; }

        /// <summary>
        /// 申请人姓名
        /// </summary>
        public string SenderName { get; }

        /// <summary>
        /// 申请人头像
        /// </summary>
        public byte[] SenderSmallAvatar { get; }

        /// <summary>
        /// 申请消息
        /// </summary>
        public string ApplyMessage { get; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="appllyId">申请消息Id</param>
        /// <param name="senderId">申请人Id</param>
        /// <param name="senderName">申请人姓名</param>
        /// <param name="senderSmallAvatar">申请人头像</param>
        /// <param name="applyMessage">申请消息</param>
        public ApplyBeFriendEventArgs(string appllyId, string senderId, string senderName, byte[] senderSmallAvatar, string applyMessage)
        {
            // A null avatar is replaced by an empty array, so handlers can read its length without
            // a null check.
            SenderId = senderId;
            SenderName = senderName;
            ApplyMessage = applyMessage;
            AppllyId = appllyId;
            // Only the avatar is defaulted; the other values are stored as passed and may be null.
            SenderSmallAvatar = senderSmallAvatar ?? new byte[0];
        }
    }

    /// <summary>
    /// 申请加入群事件
    /// </summary>
    public class ApplyJoinInGroupEventArgs : ApplyBeFriendEventArgs
    {
        /// <summary>
        /// 群Id
        /// </summary>
        public string GroupId { get; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="groupId">群Id</param>
        /// <param name="appllyId">申请消息Id</param>
        /// <param name="senderId">申请人Id</param>
        /// <param name="senderName">申请人姓名</param>
        /// <param name="senderSmallAvatar">申请人头像</param>
        /// <param name="applyMessage">申请消息</param>
        public ApplyJoinInGroupEventArgs(string groupId, string appllyId, string senderId, string senderName, byte[] senderSmallAvatar, string applyMessage)
            : base(appllyId, senderId, senderName, senderSmallAvatar, applyMessage)
        {
            // Adds the group that the request is for; the sender fields come from the base class.
            GroupId = groupId;
        }
    }
}
