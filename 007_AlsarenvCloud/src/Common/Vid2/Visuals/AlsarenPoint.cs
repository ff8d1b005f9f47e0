/*
 * Immutable two-dimensional point with value equality on X and Y.
 */
using System;

namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    public class AlsarenPoint
    {
        public double X { get; }
        public double Y { get; }

        public AlsarenPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            return $"X:{X},Y:{Y}";
        }

        protected bool Equals(AlsarenPoint other)
        {
            // double.Equals treats NaN as equal to NaN, so two points with NaN coordinates compare
            // equal.
            return X.Equals(other.X) && Y.Equals(other.Y);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact type match, so a subclass instance never equals a AlsarenPoint
            // with the same coordinates.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((AlsarenPoint)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // X's hash is multiplied by 397 before the XOR, so swapping X and Y usually
                // changes the result. unchecked lets the multiply wrap even in a checked build.
                return (X.GetHashCode() * 397) ^ Y.GetHashCode();
            }
        }

        public static bool operator ==(AlsarenPoint left, AlsarenPoint right)
        {
            // Static object.Equals returns true for two nulls and false when only one is null;
            // otherwise it calls the overridden Equals(object).
            return Equals(left, right);
        }

        public static bool operator !=(AlsarenPoint left, AlsarenPoint right)
        {
            return !Equals(left, right);
        }

    }
}
