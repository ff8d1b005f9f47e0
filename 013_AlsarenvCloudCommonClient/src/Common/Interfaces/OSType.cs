namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// Platform kinds reported by IPlatformManager.OSType.
    /// </summary>
    public enum OSType
    {
        Android,
        PC,
        IOS,
        Mac,
        // Members the client logic (013) uses.
        IPad,
        Ios,
        iOS,
    }
}
