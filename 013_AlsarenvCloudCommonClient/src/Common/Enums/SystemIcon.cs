/*
 * Names built-in icon choices; DefaultUser is its only member.
 */
namespace Alsaren.vCloud.Common.Client.Common.Enums
{
    public enum SystemIcon
    {
        DefaultUser,
    }
}
