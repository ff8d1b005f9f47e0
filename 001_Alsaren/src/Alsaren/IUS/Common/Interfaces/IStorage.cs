namespace Alsaren.IUS.Common.Interfaces
{
    /// <summary>
    /// Interface for 有Id屬性物件.
    /// </summary>
    public interface IStorage
    {
        /// <summary>
        /// Key under which an object is stored and looked up.
        /// </summary>
        string Id { get; }
    }
}
