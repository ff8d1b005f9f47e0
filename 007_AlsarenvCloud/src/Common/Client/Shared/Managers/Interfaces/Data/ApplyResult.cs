/*
 * Outcomes of an apply request, including two conflict cases and a network warning.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public enum ApplyResult
    {
        ApplyAlreadyExist,

        Fail,

        Success,

        ApplyAlreadyRequestByOther,

        NetWarn
    }
}
