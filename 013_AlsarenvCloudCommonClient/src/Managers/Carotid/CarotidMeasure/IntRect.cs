/*
 * Serializable integer rectangle stored as its four edges, with its position and size derived from
 * those edges.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    [Serializable]
    public struct IntRect
    {
        private int _left;
        private int _top;
        private int _right;
        private int _bottom;

        public int Left
        {
            get => _left;
            set => _left = value;
        }

        public int Right
        {
            get => _right;
            set => _right = value;
        }

        public int Top
        {
            get => _top;
            set => _top = value;
        }

        public int Bottom
        {
            get => _bottom;
            set => _bottom = value;
        }

        public int X => _left;
        public int Y => _top;
        public int Width => _right - _left;
        public int Height => _bottom - _top;

        /// <summary>
        /// Stores edges, not size: IntRect(250, 150, 400, 300) has Right 650 and Bottom 450.
        /// Setting Left or Top afterwards changes Width or Height, because Right and Bottom stay
        /// where they are.
        /// </summary>
        public IntRect(int left, int top, int width, int height)
        {
            _left = left;
            _top = top;
            _right = left + width;
            _bottom = top + height;
        }
    }
}
