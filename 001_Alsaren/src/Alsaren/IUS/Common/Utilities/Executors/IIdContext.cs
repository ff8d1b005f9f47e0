/*
 * Context that exposes a string identifier.
 */
namespace Alsaren.IUS.Common.Utilities.Executors
{
    public interface IIdContext
    {
        string Id { get; }
    }
}
