namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// Result of creating a group.
    /// </summary>
    public enum CreateGroupStatus
    {
        /// <summary>
        /// 组名重复
        /// </summary>
        DuplcatedGroupName,
        /// <summary>
        /// 成功
        /// </summary>
        Success,
        /// <summary>
        /// A friend account that no longer exists.
        /// </summary>
        FriendsAccountIsNotExsiting,
        /// <summary>
        /// 用户不是您的好友
        /// </summary>
        NotMyFriends,
        /// <summary>
        /// 创建用户组失败
        /// </summary>
        Fail
    }
}
