namespace Alsaren.vCloud.Push.Configuration
{
    /// <summary>
    /// State of the live push set through SetPushStatus. No caller names a value yet, so only the
    /// default (0) is used.
    /// </summary>
    public enum LivePushStatus
    {
    }
}
