/*
 * Four upgrade target platforms, valued zero to three in declaration order.
 */
namespace Alsaren.vCloud.Protocol.Messages.Upgrade
{
    public enum UpgradePlatform
    {
        PC,

        Android,

        IOS,

        Mac
    }
}
