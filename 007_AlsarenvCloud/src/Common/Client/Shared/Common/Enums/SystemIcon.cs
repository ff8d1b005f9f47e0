/*
 * Built-in icons requested by value, each with its name repeated in a Description attribute.
 */
using System.ComponentModel;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Enums
{
    public enum SystemIcon
    {
        [Description("DefaultUser")]
        DefaultUser
    }
}
