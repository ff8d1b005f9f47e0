/*
 * Progress of drawing a shape: start, moving, end and finished.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public enum DrawingShapeState
    {
        Start,
        Moving,
        End,
        Finished
    }
}
