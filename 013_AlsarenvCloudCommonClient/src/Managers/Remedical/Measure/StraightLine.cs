/*
 * Measures a straight line from the start cross guider to the end cross guider. Each axis's point
 * difference is converted to physical units before the two are combined. The result is shown as
 * labelled text, and lines of zero length are rejected.
 */
using System;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical.Measure
{
    public class StraightLine : DrawingShape
    {
        #region Constructor
        public StraightLine(int index, RegionRect regionRect)
            : base(index, regionRect)
        {
        }
        #endregion Constructor

        #region Public Properties
        public override string DisplayValue
        {
            get
            {
                double distance = 0;
                // Until an end guider exists, the distance stays 0.
                if (EndCrossGuider != null)
                {
                    // Each axis is scaled separately, so a 30-point X difference at 0.1 per point
                    // contributes 3.0 to SqrtValue.
                    distance = SqrtValue(Math.Abs(EndCrossGuider.RealTouchX - StartCrossGuider.RealTouchX) * RegionRect.XPhysicalPerPoint(), Math.Abs(EndCrossGuider.RealTouchY - StartCrossGuider.RealTouchY) * RegionRect.YPhysicalPerPoint());
                }
                // Formats the distance to three decimals, padded to width 7, using XUnit as the
                // unit.
                return string.Format(string.Format("{0}.{1}:{2,7:f3} {3}", Index, TranslateHelper.Translate("StraightLine"), distance, RegionRect.XUnit));
            }
        }
        #endregion Public Properties

        /// <summary>
        /// Scales the end point's X and Y through their own axis helpers.
        /// </summary>
        protected override TouchPoint GetScaledEndPoint(float x, float y)
        {
            float scaleX = GetScaleX(x);
            float scaleY = GetScaleY(y);
            return new TouchPoint(scaleX, scaleY);
        }

        public override bool IsValidShape()
        {
            // At least one axis must differ, so zero-length lines are rejected.
            if (EndCrossGuider != null && (Math.Abs(EndCrossGuider.RealTouchX - StartCrossGuider.RealTouchX) > 0 || Math.Abs(EndCrossGuider.RealTouchY - StartCrossGuider.RealTouchY) > 0))
            {
                return true;
            }
            return false;
        }
    }
}
