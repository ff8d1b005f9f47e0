/*
 * Client operating platforms with fixed values 0 to 2.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public enum ClientPlatform
    {
        Windows = 0,
        Android = 1,
        IOS = 2
    }
}
