/*
 * Names client operating systems; iOS and Ios are aliases that hold IOS's value.
 */
namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public enum OSType
    {
        Android,
        PC,
        IOS,
        Mac,
        // Names Mobile's views use.
        iOS = IOS,
        Ios = IOS,
        IPad,
    }
}
