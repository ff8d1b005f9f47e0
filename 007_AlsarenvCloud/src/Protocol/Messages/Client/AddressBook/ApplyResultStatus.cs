namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    /// <summary>
    /// Accept is 0, so a default result reads as accepted.
    /// </summary>
    enum ApplyResultStatus
    {
        Accept,

        Reject,
        // Values the newer client code names.
        Agree,
    }
}
