/*
 * Holds a line's start and end touch points together with the region they belong to; all three are
 * set once in the constructor.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Remedical.Measure
{
    public class AutoFillLine
    {
        public AutoFillLine(TouchPoint startPoint, TouchPoint endPoint, RegionRect rect)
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
