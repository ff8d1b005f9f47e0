namespace Alsaren.vCloud.Common.Vid2
{
    /// <summary>
    /// Open is 0 and Create is 1, which is the reverse order of CacheFileMode.
    /// </summary>
    public enum OperationMode
    {
        Open,

        Create,
        // Members the client logic (013) uses.
        Clinic,
    }
}
