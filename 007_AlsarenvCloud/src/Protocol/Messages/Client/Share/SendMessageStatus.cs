namespace Alsaren.vCloud.Protocol.Messages.Client.Share
{
    /// <summary>
    /// Fail is 0, so an unset status reads as failure; TooOften is a separate rate refusal.
    /// </summary>
    public enum SendMessageStatus
    {
        Fail,

        Success,

        TooOften,
        // Values the newer client code names.
        Frequent,
    }
}
