/*
 * Mouse event kinds MouseDown, MouseMove and MouseUp, numbered 0 to 2.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data
{
    public enum MouseActionEnum
    {
        MouseDown,
        MouseMove,
        MouseUp,
    }
}
