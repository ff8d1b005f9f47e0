/*
 * Page dimensions for reports, held as a width and height pair in the units that Cm2Px converts
 * centimetres into. Pages compare by value and are marked for binary, Json.NET and data-contract
 * serialization, and the class adds two presets.
 */
using System;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    [Serializable]
    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class RTPageSize : IEquatable<RTPageSize>
    {
        /// <summary>
        /// Centimetres-to-units factor: A4's width and height below equal 21 and 29.7 times this
        /// value.
        /// </summary>
        public const double Cm2Px = 28.346456692913385;

        [DataMember]
        public double Height { get; private set; }

        [DataMember]
        public double Width { get; private set; }

        /// <summary>
        /// Takes the width first; the order in which the body assigns the two properties has no
        /// effect.
        /// </summary>
        public RTPageSize(double width, double height)
        {
            Height = height;
            Width = width;
        }

        /// <summary>
        /// double.Equals treats NaN as equal to NaN, unlike ==, which keeps this comparison
        /// consistent with GetHashCode.
        /// </summary>
        public bool Equals(RTPageSize other)
        {
            return Height.Equals(other.Height) && Width.Equals(other.Width);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is RTPageSize && Equals((RTPageSize)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (Height.GetHashCode() * 397) ^ Width.GetHashCode();
            }
        }

        public static readonly RTPageSize A4 = new RTPageSize(595.275590551181, 841.8897637795275);

        public static readonly RTPageSize B5 = new RTPageSize(517, 730);
    }
}
