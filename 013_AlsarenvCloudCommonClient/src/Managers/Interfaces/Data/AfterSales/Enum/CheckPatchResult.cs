/*
 * Outcomes of checking a patch: success, missing file, failure, or already applied.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum
{
    /// <summary>
    /// 补丁检查结果
    /// </summary>
    public enum CheckPatchResult
    {
        OK,
        FileNotExist,
        Fail,
        HasPatched
    }
}
