namespace DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data
{
    /// <summary>
    /// Interface for 有Id屬性物件.
    /// </summary>
    public interface IVidStorage
    {
        /// <summary>
        /// Key used by the local data manager to store, get and delete objects.
        /// </summary>
        string Id { get; }
    }
}
