/*
 * Separates a software version from an operating system version.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum
{
    /// <summary>
    /// 版本类型
    /// </summary>
    public enum VersionType
    {
        Software,
        Os
    }
}
