namespace Alsaren.IUS.Common.Interfaces
{
    /// <summary>
    /// A stored object kept as a row of the local database, keyed by its Id.
    /// </summary>
    public interface ILocalDbStorage : IStorage
    {
    }

    /// <summary>
    /// A local database row that belongs to a VID (ultrasound image) file.
    /// </summary>
    public interface ILocalDbVIdStorage : ILocalDbStorage
    {
    }
}
