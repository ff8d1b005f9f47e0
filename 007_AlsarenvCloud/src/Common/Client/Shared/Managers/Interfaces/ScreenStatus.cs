/*
 * Screen orientation: landscape or portrait.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public enum ScreenStatus
    {
        Landscape,
        Portrait
    }
}
