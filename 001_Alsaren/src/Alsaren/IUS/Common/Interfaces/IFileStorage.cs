namespace Alsaren.IUS.Common.Interfaces
{
    /// <summary>
    /// A stored object kept as a file of its own, named by its Id.
    /// </summary>
    public interface IFileStorage : IStorage
    {
    }
}
