/*
 * A movable cross marker inside an image region that keeps its position as a scaled TouchPoint
 * relative to the region rather than in screen pixels. Move turns screen coordinates into scaled
 * values from the region's Left/Top, its size and the draw manager's current Scale, and
 * RealTouchX/RealTouchY get screen values back from that point through the region. The static
 * constructor fixes CenterCrossOffset once, depending on the platform.
 */
using Alsaren.vCloud.Common.Client.Shared.Common;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Remedical.Measure
{
    public class CrossGuider : IShape
    {
        public static readonly float CenterCrossOffset;

        private IDrawManager _drawManager;

        static CrossGuider()
        {
            // Runs once before the type is first used and reads the platform manager from
            // AppManager, so that manager must be available before any CrossGuider is touched.
            IPlatformManager platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            if (platformManager.OSType == OSType.Android)
            {
                CenterCrossOffset = DisplayHelper.DipToPixels(5);
            }
            else
            {
                CenterCrossOffset = 13;
            }
        }

        public CrossGuider(RegionRect regionRect)
        {
            _drawManager = AppManager.Instance.GetManager<IDrawManager>();
            RegionRect = regionRect;
            // A tolerance of 1e-7 treats tiny offsets as zero; otherwise the start position moves
            // off center, e.g. OffsetX 0.1 and OffsetY 0 give (0.4, 0.5).
            if (System.Math.Abs(_drawManager.OffsetY) > 0.0000001 ||
                System.Math.Abs(_drawManager.OffsetX) > 0.0000001)
            {
                float xOffset = _drawManager.OffsetX;
                float yOffset = _drawManager.OffsetY;
                ScaleTouchPoint = new TouchPoint(0.5f - xOffset, 0.5f - yOffset);
            }
            else
            {
                ScaleTouchPoint = new TouchPoint(0.5f, 0.5f);
            }

            IsActive = true;
        }

        /// <summary>
        /// Does not fetch the draw manager; GetScaleX/GetScaleY load it lazily on the first Move.
        /// </summary>
        public CrossGuider(RegionRect rect, float scaleX, float scaleY)
        {
            RegionRect = rect;
            ScaleTouchPoint = new TouchPoint(scaleX, scaleY);
            IsActive = true;
        }

        public TouchPoint ScaleTouchPoint { get; }

        public RegionRect RegionRect { get; }

        public bool IsActive { get; set; }

        public float RealTouchX => ScaleTouchPoint.GetRealX(RegionRect);

        public float RealTouchY => ScaleTouchPoint.GetRealY(RegionRect);

        public void Move(float x, float y)
        {
            ScaleTouchPoint.X = GetScaleX(x);
            ScaleTouchPoint.Y = GetScaleY(y);
        }

        private float GetScaleX(float x)
        {
            if (_drawManager == null)
            {
                _drawManager = AppManager.Instance.GetManager<IDrawManager>();
            }

            // Divides the distance from Left by Width / Scale, e.g. Left 100, Width 400, Scale 2
            // and x 300 give 200 / 200 = 1.0.
            return (x - RegionRect.Left) / (RegionRect.Width / _drawManager.Scale);
        }

        private float GetScaleY(float y)
        {
            if (_drawManager == null)
            {
                _drawManager = AppManager.Instance.GetManager<IDrawManager>();
            }

            return (y - RegionRect.Top) / (RegionRect.Height / _drawManager.Scale);
        }
    }
}
