/*
 * Maps a screen rectangle to physical measurement units. It keeps the on-screen position and size,
 * the physical height and width the rectangle covers, the axis units, and a LayoutViewPort whose
 * bounds are percentages of the rectangle. The per-point methods divide the physical size by the
 * viewport's share of the rectangle, so they need ViewPort to be set.
 */
using Alsaren.vCloud.Common.Vid2.Visuals;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical.Measure
{
    public class RegionRect
    {
        #region Explicit Construcor
        public RegionRect(LayoutViewPort viewPort, double phycalHeight, double phycalWidth, AlsarenUnit xUnit, AlsarenUnit yUnit, float top, float left, float width, float height)
        {
            _phycalHeight = phycalHeight;
            _phycalWidth = phycalWidth;
            ViewPort = viewPort;
            XUnit = xUnit;
            YUnit = yUnit;
            this.Top = top;
            this.Left = left;
            this.Width = width;
            this.Height = height;
        }
        #endregion

        #region Filed
        private readonly double _phycalHeight;
        private readonly double _phycalWidth;
        #endregion

        #region Property
        public LayoutViewPort ViewPort { get; set; }
        public AlsarenUnit XUnit { get; private set; }
        public AlsarenUnit YUnit { get; private set; }
        public float Top { get; private set; }
        public float Left { get; private set; }
        public float Width { get; private set; }
        public float Height { get; private set; }
        #endregion

        #region Method

        public double XPhysicalPerPoint()
        {
            // Example: Width 400 with viewport bounds 0 and 50 gives 200 points, and a physical
            // width of 10 then yields 0.05 per point.
            var deltaX = Width * (ViewPort.Right - ViewPort.Left) / 100;
            return _phycalWidth / deltaX;
        }

        public double YPhysicalPerPoint()
        {
            var deltaY = Height * (ViewPort.Bottom - ViewPort.Top) / 100;
            return _phycalHeight / deltaY;
        }

        /// <summary>
        /// Copies only position and size; the physical extents, units and viewport stay as they
        /// were.
        /// </summary>
        public void ChangeValue(RegionRect rect)
        {
            Top = rect.Top;
            Left = rect.Left;
            Width = rect.Width;
            Height = rect.Height;
        }
        #endregion
    }
}
