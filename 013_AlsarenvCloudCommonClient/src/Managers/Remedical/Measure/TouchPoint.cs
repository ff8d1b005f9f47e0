/*
 * A point in region-relative scaled units that captures the draw manager's scale when created. The
 * extension methods turn it into screen coordinates for a given RegionRect.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical.Measure
{
    public class TouchPoint
    {
        public TouchPoint(float x, float y)
        {
            var manager = AppManager.Instance.GetManager<IDrawManager>();
            X = x;
            Y = y;
            Scale = manager.Scale;
        }

        public float Scale { get; }

        public float X { get; set; }

        public float Y { get; set; }
    }

    public static class TouchPointExtention
    {
        public static float GetRealX(this TouchPoint scalePoint, RegionRect rect)
        {
            // Example: X 0.25, Width 400, Scale 2 and Left 100 give 0.25*400/2+100 = 150.
            return scalePoint.X * rect.Width / scalePoint.Scale + rect.Left;
        }

        public static float GetRealY(this TouchPoint scalePoint, RegionRect rect)
        {
            return scalePoint.Y * rect.Height / scalePoint.Scale + rect.Top;
        }
    }
}
