/*
 * Which kind of device changed: audio, camera, terminal or screen.
 */
namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public enum DeviceChangedType
    {
        Audio,

        Camera,

        Terminal,

        Screen
    }
}
