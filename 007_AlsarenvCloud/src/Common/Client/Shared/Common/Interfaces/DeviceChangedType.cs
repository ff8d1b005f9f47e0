/*
 * Which class of device changed: audio, camera or terminal.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public enum DeviceChangedType
    {
        Audio,

        Camera,

        Terminal
    }
}
