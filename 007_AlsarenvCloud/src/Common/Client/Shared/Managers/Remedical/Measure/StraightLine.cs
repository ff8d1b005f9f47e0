/*
 * A two-point distance measurement whose shown value is the straight-line length between the
 * guiders, converted to physical units through the region.
 */
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Remedical.Measure
{
    public class StraightLine : DrawingShape
    {
        public StraightLine(int index, RegionRect regionRect)
            : base(index, regionRect)
        {
        }

        public override string DisplayValue
        {
            get
            {
                double distance = 0;
                if (EndCrossGuider != null)
                {
                    // Each axis delta is scaled by its own per-point factor before combining, so
                    // the axes may differ; e.g. deltas of 30 and 40 at 0.2 each give 6 and 8,
                    // hence 10.
                    distance = SqrtValue(
                        System.Math.Abs(EndCrossGuider.RealTouchX - StartCrossGuider.RealTouchX) *
                        RegionRect.XPhysicalPerPoint(),
                        System.Math.Abs(EndCrossGuider.RealTouchY - StartCrossGuider.RealTouchY) *
                        RegionRect.YPhysicalPerPoint());
                }

                // Printed right-aligned in seven characters with three decimals after the
                // two-decimal rounding and followed by the X unit only; without an end guider the
                // distance shows as 0.
                return string.Format(
                    $"{Index}.{TranslateHelper.Translate("StraightLine")}:{distance,7:f3} {RegionRect.XUnit}");
            }
        }

        protected override TouchPoint GetScaledEndPoint(float x, float y)
        {
            // Uses the scale captured when the shape was created.
            float scaleX = GetScaleX(x);
            float scaleY = GetScaleY(y);
            return new TouchPoint(scaleX, scaleY);
        }

        /// <summary>
        /// The shape is invalid when the line has zero length, because at least one delta must be
        /// nonzero.
        /// </summary>
        public override bool IsValidShape()
        {
            if (EndCrossGuider != null)
            {
                if (System.Math.Abs(EndCrossGuider.RealTouchX - StartCrossGuider.RealTouchX) > 0 ||
                    System.Math.Abs(EndCrossGuider.RealTouchY - StartCrossGuider.RealTouchY) > 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
