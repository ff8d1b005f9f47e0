/*
 * Outcomes of changing group members: missing group, missing accounts, success or failure.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 修改成员结果
    /// </summary>
    public enum ChangeMemberStatus
    {
        GroupNotExist,
        AccountsNotExisting,
        Success,
        Fail
    }
}
