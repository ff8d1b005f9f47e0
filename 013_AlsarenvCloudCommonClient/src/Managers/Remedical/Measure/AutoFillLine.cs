/*
 * Pairs a start and an end TouchPoint with the RegionRect they belong to. Only the constructor
 * sets them, though each TouchPoint keeps settable X and Y.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Remedical.Measure
{
    public class AutoFillLine
    {
        public AutoFillLine(TouchPoint startPoint,TouchPoint endPoint, RegionRect rect)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            Rect = rect;
        }

        public TouchPoint StartPoint { get; private set; }

        public TouchPoint EndPoint { get; private set; }

        public RegionRect Rect { get; }
    }
}
