/*
 * Axis-aligned rectangle stored as four edges. Width, height and the corner points are derived
 * from those edges, and equality compares the edges.
 */
using System;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public class AlsarenRect
    {
        public double Left { get; }
        public double Right { get; }
        public double Top { get; }
        public double Bottom { get; }
        /// <summary>
        /// Abs keeps Width and Height non-negative even when the point constructor stores Right
        /// left of Left or Bottom above Top.
        /// </summary>
        public double Width => Math.Abs(Right - Left);
        public double Height => Math.Abs(Bottom - Top);
        /// <summary>
        /// Each corner getter allocates a new AlsarenPoint on every read.
        /// </summary>
        public AlsarenPoint TopLeft => new AlsarenPoint(Left, Top);
        public AlsarenPoint TopRight => new AlsarenPoint(Right, Top);
        public AlsarenPoint BottomLeft => new AlsarenPoint(Left, Bottom);
        public AlsarenPoint BottomRight => new AlsarenPoint(Right, Bottom);

        /// <summary>
        /// Example: (2, 3, 4, 5) gives Left 2, Top 3, Right 6, Bottom 8. A negative size throws
        /// ArgumentException, so with finite inputs Right &gt;= Left and Bottom &gt;= Top.
        /// </summary>
        public AlsarenRect(double x, double y, double width, double height)
        {
            if (width < 0 || height < 0)
            {
                throw new ArgumentException("width and height can not less than 0.");
            }
            Left = x;
            Top = y;
            Right = Left + width;
            Bottom = Top + height;
        }

        /// <summary>
        /// Takes the corners as given with no ordering check; topLeft (5,0) and bottomRight (1,2)
        /// give Left 5, Right 1 and Width 4.
        /// </summary>
        public AlsarenRect(AlsarenPoint topLeft, AlsarenPoint bottomRight)
        {
            Left = topLeft.X;
            Top = topLeft.Y;
            Right = bottomRight.X;
            Bottom = bottomRight.Y;
        }

        public static bool operator ==(AlsarenRect rect1, AlsarenRect rect2)
        {
            if (ReferenceEquals(rect1, rect2))
            {
                return true;
            }
            if (ReferenceEquals(rect1, null) || ReferenceEquals(rect2, null))
            {
                return false;
            }
            // Uses double ==, so a rectangle with a NaN edge equals only itself as the same
            // reference, unlike AlsarenPoint.
            return rect1.Left == rect2.Left &&
                   rect1.Right == rect2.Right &&
                   rect1.Bottom == rect2.Bottom &&
                   rect1.Top == rect2.Top;
        }

        public static bool operator !=(AlsarenRect rect1, AlsarenRect rect2)
        {
            return !(rect1 == rect2);
        }

        /// <summary>
        /// Both arguments must be non-null because their edges are read directly. The Equals(this,
        /// ...) calls below bind to this overload, not object.Equals, because it is the closer
        /// match.
        /// </summary>
        public static bool Equals(AlsarenRect rect1, AlsarenRect rect2)
        {
            return rect1.Left == rect2.Left &&
                   rect1.Right == rect2.Right &&
                   rect1.Bottom == rect2.Bottom &&
                   rect1.Top == rect2.Top;
        }

        public override bool Equals(object o)
        {
            // o is typed as object, so == here is a reference check and does not reach the
            // AlsarenRect operator.
            if (o == null || !(o is AlsarenRect))
            {
                return false;
            }
            AlsarenRect r = (AlsarenRect)o;
            return Equals(this, r);
        }

        public bool Equals(AlsarenRect value)
        {
            return Equals(this, value);
        }

        public override int GetHashCode()
        {
            // XOR ignores which edge each hash came from, so Left 1, Right 2 hashes the same as
            // Left 2, Right 1.
            return Left.GetHashCode() ^ Right.GetHashCode() ^ Top.GetHashCode() ^ Bottom.GetHashCode();
        }

        public override string ToString()
        {
            return $"L:{Left},R:{Right},T:{Top},B:{Bottom}";
        }
    }
}
