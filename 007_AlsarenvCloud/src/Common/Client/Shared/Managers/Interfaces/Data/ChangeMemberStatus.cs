/*
 * Result of changing group members, with explicit values 0 to 3.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public enum ChangeMemberStatus
    {
        GroupNotExist = 0,
        AccountsNotExisting = 1,
        Success = 2,
        Fail = 3,
    }
}
