namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    /// <summary>
    /// Ids of the single-record local stores (AccountStorage): the login profile is kept in
    /// the file "LoginProfile.prof", which is also AccountProfileConfig's Id.
    /// </summary>
    internal static class StorageIDs
    {
        public const string LoginProfile = "LoginProfile.prof";
    }
}
