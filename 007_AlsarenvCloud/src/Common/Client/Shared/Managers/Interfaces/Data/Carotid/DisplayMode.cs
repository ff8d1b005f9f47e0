/*
 * Switches a carotid view between free 3D viewing and measuring.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid
{
    public enum DisplayMode
    {
        Free3D,

        Measure
    }
}
