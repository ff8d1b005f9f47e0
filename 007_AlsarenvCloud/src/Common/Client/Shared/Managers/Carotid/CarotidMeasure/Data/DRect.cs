/*
 * Serializable axis-aligned rectangle of doubles, stored as an origin plus a size, with Left, Top,
 * Right and Bottom derived from them; as a struct it is copied on assignment.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data
{
    [Serializable]
    public struct DRect
    {
        private double _height;

        private double _width;

        private double _x;

        private double _y;

        public double X
        {
            get => _x;
            set => _x = value;
        }

        public double Y
        {
            get => _y;
            set => _y = value;
        }

        public double Width
        {
            get => _width;
            set => _width = value;
        }

        public double Height
        {
            get => _height;
            set => _height = value;
        }

        public double Left => _x;

        public double Top => _y;

        /// <summary>
        /// Right and Bottom are computed on each read, so they follow later changes to X, Y, Width
        /// or Height.
        /// </summary>
        public double Right => _x + _width;

        public double Bottom => _y + _height;

        public DRect(double x, double y, double width, double height)
        {
            _x = x;
            _y = y;
            _width = width;
            _height = height;
        }

        /// <summary>
        /// Normalizes two corner points given in any order, with sizes clamped at zero: (5,8) and
        /// (2,3) give X 2, Y 3, Width 3 and Height 5.
        /// </summary>
        public DRect(MeasureCarotidPoint point1, MeasureCarotidPoint point2)
        {
            _x = Math.Min(point1.X, point2.X);
            _y = Math.Min(point1.Y, point2.Y);
            _width = Math.Max(Math.Max(point1.X, point2.X) - _x, 0);
            _height = Math.Max(Math.Max(point1.Y, point2.Y) - _y, 0);
        }
    }
}
