/*
 * Lifecycle of a text shape: created, started, finished.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public enum TextShapeState
    {
        Create,
        Start,
        Finished
    }
}
