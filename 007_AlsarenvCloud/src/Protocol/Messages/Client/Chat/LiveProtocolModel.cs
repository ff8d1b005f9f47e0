namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    /// <summary>
    /// RTMP is 0 and is the default protocol.
    /// </summary>
    public enum LiveProtocolModel
    {
        RTMP,

        RTC,
        // Values the newer client code names.
        Plugin,
    }
}
