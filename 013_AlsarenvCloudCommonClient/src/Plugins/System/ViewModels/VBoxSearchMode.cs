/*
 * Search modes: Ping, FixIp, BroadCast or Udp.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    public enum VBoxSearchMode
    {
        Ping,
        FixIp,
        BroadCast,
        Udp,
    }
}
