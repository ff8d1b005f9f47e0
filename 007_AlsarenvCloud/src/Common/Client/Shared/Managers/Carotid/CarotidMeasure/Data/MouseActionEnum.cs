/*
 * Mouse phases: press, move and release, numbered 0 to 2.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data
{
    public enum MouseActionEnum
    {
        MouseDown,
        MouseMove,
        MouseUp
    }
}
