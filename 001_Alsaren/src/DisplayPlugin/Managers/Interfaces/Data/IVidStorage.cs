/*
 * Gives storable models a read-only Id, which IVidLocalDataManager's generic methods require.
 */
namespace DisplayPlugin.Managers.Interfaces.Data
{
    public interface IVidStorage
    {
        string Id { get; }
    }
}
