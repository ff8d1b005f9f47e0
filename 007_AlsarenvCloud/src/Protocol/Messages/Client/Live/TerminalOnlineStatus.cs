namespace Alsaren.vCloud.Protocol.Messages.Client.Live
{
    /// <summary>
    /// Online is 0, so a default status reads as online.
    /// </summary>
    public enum TerminalOnlineStatus
    {
        Online,

        Offline,
        // Values the newer client code names.
        Invalid,
        Live,
    }
}
