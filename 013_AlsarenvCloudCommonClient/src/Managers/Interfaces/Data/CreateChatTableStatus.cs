namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// Result of creating a chat room.
    /// </summary>
    public enum CreateChatTableStatus
    {
        /// <summary>
        /// 创建聊天室成功
        /// </summary>
        Success,
        /// <summary>
        /// 选择用户尚未全部成为联系人
        /// </summary>
        NotFriends,
        /// <summary>
        /// 创建用户组失败
        /// </summary>
        Fail,
        /// <summary>
        /// 选择的用户中已经无有效的账户账户
        /// </summary>
        HasInvalidUsers
    }
}
