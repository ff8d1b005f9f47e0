/*
 * Outcomes of an application request, including duplicates, requests taken by others and network
 * warnings.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 申请结果
    /// </summary>
    public enum ApplyResult
    {
        ApplyAlreadyExist,
        Fail,
        Success,
        ApplyAlreadyRequestByOther,
        NetWarn
    }
}
