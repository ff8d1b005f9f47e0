/*
 * Whether the all-in-one client runs locally (0) or remotely (1).
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers
{
    public enum AllInOneClientMode
    {
        Local = 0,
        Remote = 1
    }
}
