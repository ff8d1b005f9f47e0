/*
 * Keeps a movable cross marker inside a RegionRect, storing its position as a TouchPoint in
 * region-relative scaled units and converting it to screen coordinates on demand. Move turns
 * screen coordinates back into that scaled form, so RealTouchX and RealTouchY reproduce the
 * touched point as long as the draw manager's scale stays the same.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical.Measure
{
    public class CrossGuider : IShape
    {
        #region Const

        public static readonly float CenterCrossOffset;

        #endregion

        #region Field

        private IDrawManager _drawManager;

        #endregion

        #region Static Constructors
        
        /// <summary>
        /// Runs once, before the type is first used, and needs the platform manager to be
        /// registered already. Android converts 5 dip to pixels, while other platforms use a fixed
        /// 13.
        /// </summary>
        static CrossGuider()
        {
            var platformConfigurationManager = AppManager.Instance.GetManager<IPlatformManager>();
            CenterCrossOffset = platformConfigurationManager.OSType == OSType.Android ? DisplayHelper.DipToPixels(5f) : 13f;
        }

        #endregion

        #region ExplicitConstructors

        /// <summary>
        /// Places the marker at the region centre (0.5, 0.5), shifted back by the draw manager's
        /// pan offsets when either offset exceeds the tiny tolerance.
        /// </summary>
        public CrossGuider(RegionRect regionRect)
        {
            _drawManager = AppManager.Instance.GetManager<IDrawManager>();
            RegionRect = regionRect;

            if (System.Math.Abs(_drawManager.OffsetY) > 0.0000001 || System.Math.Abs(_drawManager.OffsetX) > 0.0000001)
            {
                var xOffset = _drawManager.OffsetX;
                var yOffset = _drawManager.OffsetY;
                ScaleTouchPoint = new TouchPoint(0.5f - xOffset, 0.5f - yOffset);
            }
            else
            {
                  ScaleTouchPoint = new TouchPoint(0.5f, 0.5f);
            }
            

            IsActive = true;
        }

        /// <summary>
        /// Takes the scaled position directly and leaves _drawManager unset, so the scale helpers
        /// fetch it on first use.
        /// </summary>
        public CrossGuider(RegionRect rect, float scaleX, float scaleY)
        {
            RegionRect = rect;
            ScaleTouchPoint = new TouchPoint(scaleX, scaleY);
            IsActive = true;
        }

        #endregion

        #region Properties

        public TouchPoint ScaleTouchPoint { get; }
        public RegionRect RegionRect { get; }
        public bool IsActive { get; set; }
        public float RealTouchX { get { return ScaleTouchPoint.GetRealX(RegionRect); } }
        public float RealTouchY { get { return ScaleTouchPoint.GetRealY(RegionRect); } }
        #endregion

        #region `Internal` methods

       
        public void Move(float x, float y)
        {
            ScaleTouchPoint.X = GetScaleX(x);
            ScaleTouchPoint.Y = GetScaleY(y);
        }
        #endregion

        #region Helper methods

        private float GetScaleX(float x)
        {
            if (_drawManager == null)
            {
                _drawManager= AppManager.Instance.GetManager<IDrawManager>();
            }

            // Example: Left 100, Width 400, Scale 1 and x 300 give (300-100)/400 = 0.5, and
            // GetRealX maps 0.5 back to 300.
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

        #endregion
    }
}
