namespace Alsaren.vCloud.Protocol.Messages.Upgrade
{
    /// <summary>
    /// Client is 0 and is the default upgrade target.
    /// </summary>
    public enum UpgradeType
    {
        Client,

        Agent,

        Station,
        // Values the newer client code names.
        Complete,
    }
}
