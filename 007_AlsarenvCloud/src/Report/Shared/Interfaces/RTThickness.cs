/*
 * Four edge lengths (left, top, right, bottom) for report layout, changeable through public
 * setters and compared by value. The Serializable, JsonObject and DataContract attributes let it
 * be serialized, with the four edges as its data members. Three constructors give a per-side
 * start, a uniform start and an all-zero start.
 */
using System;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    [Serializable]
    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class RTThickness : IEquatable<RTThickness>
    {
        public RTThickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        /// <summary>
        /// Copies one length to every side: new RTThickness(5) equals new RTThickness(5, 5, 5, 5).
        /// </summary>
        public RTThickness(double uniformLength)
        {
            Left = uniformLength;
            Top = uniformLength;
            Right = uniformLength;
            Bottom = uniformLength;
        }

        /// <summary>
        /// Leaves all four sides at 0.0, the default for double.
        /// </summary>
        public RTThickness()
        {
        }

        [DataMember]
        public double Left { get; set; }

        [DataMember]
        public double Top { get; set; }

        [DataMember]
        public double Right { get; set; }

        [DataMember]
        public double Bottom { get; set; }

        public bool Equals(RTThickness other)
        {
            return Left.Equals(other.Left) && Top.Equals(other.Top) && Right.Equals(other.Right) &&
                   Bottom.Equals(other.Bottom);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is RTThickness && Equals((RTThickness)obj);
        }

        /// <summary>
        /// Mixes the sides in constructor order with the same multiply-by-397 XOR fold used for
        /// colours. Because the setters are public, changing a side afterwards changes the hash as
        /// well.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Left.GetHashCode();
                hashCode = (hashCode * 397) ^ Top.GetHashCode();
                hashCode = (hashCode * 397) ^ Right.GetHashCode();
                hashCode = (hashCode * 397) ^ Bottom.GetHashCode();
                return hashCode;
            }
        }
    }
}
