/*
 * Describes an on-screen image region by Top, Left, Width and Height, plus the physical width and
 * height it covers, their units and the configured viewport. XPhysicalPerPoint and
 * YPhysicalPerPoint turn screen distances into physical ones.
 */
using Alsaren.vCloud.Common.Vid2.Visuals;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Remedical.Measure
{
    public class RegionRect
    {
        private readonly double _phycalHeight;
        private readonly double _phycalWidth;

        public RegionRect(LayoutViewPort viewPort, double phycalHeight, double phycalWidth, AlsarenUnit xUnit, AlsarenUnit yUnit,
            float top, float left, float width, float height)
        {
            _phycalHeight = phycalHeight;
            _phycalWidth = phycalWidth;
            ViewPort = viewPort;
            XUnit = xUnit;
            YUnit = yUnit;
            Top = top;
            Left = left;
            Width = width;
            Height = height;
        }

        public LayoutViewPort ViewPort { get; set; }

        public AlsarenUnit XUnit { get; private set; }

        public AlsarenUnit YUnit { get; private set; }

        public float Top { get; private set; }

        public float Left { get; private set; }

        public float Width { get; private set; }

        public float Height { get; private set; }

        /// <summary>
        /// U/Pixel
        /// </summary>
        public double XPhysicalPerPoint()
        {
            // The viewport span scales Width as a percentage: a phycal width of 40, Width 400,
            // Left 0 and Right 50 give 40 / (400 * 50 / 100) = 0.2 per point; a zero span yields
            // infinity rather than an exception.
            return _phycalWidth / ((Width * (ViewPort.Right - ViewPort.Left)) / 100);
        }

        /// <summary>
        /// U/Pixel
        /// </summary>
        public double YPhysicalPerPoint()
        {
            return _phycalHeight / ((Height * (ViewPort.Bottom - ViewPort.Top)) / 100);
        }

        public void ChangeValue(RegionRect rect)
        {
            // Copies only position and size; units, viewport and physical dimensions stay as they
            // were.
            Top = rect.Top;
            Left = rect.Left;
            Width = rect.Width;
            Height = rect.Height;
        }
    }
}
