/*
 * Distinguishes a software version from an operating system version.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum
{
    public enum VersionType
    {
        Software,
        Os
    }
}
