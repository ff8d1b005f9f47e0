/*
 * Holds one border's style, color and thickness and compares borders by value. The style and color
 * setters raise their change events only when the new value differs, and the constructor and
 * Update both assign through those setters. Thickness is a plain property and raises no event.
 * Equality and the hash code both use all three fields, so equal borders hash alike.
 */
namespace Alsaren.vCloud.Report.Shared.Models
{
    using Interfaces;
    using Newtonsoft.Json;
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference = true, Namespace = "")]
    [JsonObject]
    public class RTBorder : IEquatable<RTBorder>
    {
        private RTBorderStyle _borderStyle;

        private RTColor _color;

        public event EventHandler BorderStyleChanged;

        public event EventHandler BorderColorChanged;

        [DataMember]
        public RTBorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                // Assigning the current style again is a no-op, so handlers only hear real
                // changes.
                if (_borderStyle != value)
                {
                    _borderStyle = value;

                    this.BorderStyleChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        [DataMember]
        public RTColor Color
        {
            get { return _color; }
            set
            {
                if (!_color.Equals(value))
                {
                    _color = value;

                    this.BorderColorChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Unlike style and color, changing thickness raises no event.
        /// </summary>
        [DataMember]
        public float Thickness { get; set; }

        /// <summary>
        /// Defaults go through the setters, but no handler can be attached yet during construction,
        /// so no event fires here.
        /// </summary>
        public RTBorder()
        {
            this.BorderStyle = RTBorderStyle.Solid;
            this.Color = RTColor.Black;
            this.Thickness = 1f;
        }

        /// <summary>
        /// Copies the values, so both borders stay independent, and raises events only for the
        /// style or color that actually differ; a null argument throws NullReferenceException.
        /// </summary>
        public void Update(RTBorder border)
        {
            this.BorderStyle = border.BorderStyle;
            this.Color = border.Color;
            this.Thickness = border.Thickness;
        }

        public bool Equals(RTBorder other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Thickness uses float.Equals, which treats NaN as equal to NaN, unlike ==.
            return BorderStyle == other.BorderStyle
                   && Color.Equals(other.Color)
                   && Thickness.Equals(other.Thickness);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The exact type check means an instance of a derived type never equals a plain
            // RTBorder.
            if (obj.GetType() != GetType())
                return false;

            return Equals((RTBorder)obj);
        }

        public override int GetHashCode()
        {
            // Each step multiplies by 397 and XORs the next field; unchecked lets the products
            // wrap on overflow instead of throwing.
            unchecked
            {
                int hashCode = (int)BorderStyle;
                hashCode = (hashCode * 397) ^ Color.GetHashCode();
                hashCode = (hashCode * 397) ^ Thickness.GetHashCode();
                return hashCode;
            }
        }
    }
}
