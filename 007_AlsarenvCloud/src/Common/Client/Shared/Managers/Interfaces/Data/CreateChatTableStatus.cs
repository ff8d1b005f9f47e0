/*
 * Result of creating a chat table; Success is 0 here.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public enum CreateChatTableStatus
    {
        Success = 0,
        NotFriends = 1,
        Fail = 2,
        HasInvalidUsers = 3
    }
}
