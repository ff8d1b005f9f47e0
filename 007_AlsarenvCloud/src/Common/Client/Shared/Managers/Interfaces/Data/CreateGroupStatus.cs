/*
 * Result of creating a group; unlike similar enums, Success is 1, not 0.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public enum CreateGroupStatus
    {
        DuplcatedGroupName = 0,
        Success = 1,
        FriendsAccountIsNotExsiting = 2,
        NotMyFriends = 3,
        Fail = 4,
    }
}
