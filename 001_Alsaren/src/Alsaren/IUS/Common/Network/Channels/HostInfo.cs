/*
 * Describes a network endpoint whose identity is its Address and Port. The Description only
 * decorates ToString and plays no part in equality or hashing.
 */
using System;

namespace Alsaren.IUS.Common.Network.Channels
{
    public class HostInfo : IEquatable<HostInfo>
    {
        public HostInfo(string address, int port, string description = "")
        {
            Address = address;
            Port = port;
            Description = description;
        }

        public string Address { get; }
        public string Description { get; set; }
        public int Port { get; }

        public override string ToString()
        {
            var description = string.IsNullOrEmpty(Description) ? string.Empty : "(" + Description + ")";
            return string.Format("{0}:{1}{2}", Address, Port, description);
        }

        public bool Equals(HostInfo other)
        {
            if (other is null) return false;

            if (ReferenceEquals(this, other)) return true;

            return string.Equals(Address, other.Address) && Port == other.Port;
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;

            if (ReferenceEquals(this, obj)) return true;

            // Requires the exact same runtime type, so through this overload a derived instance
            // never equals a plain HostInfo.
            if (obj.GetType() != GetType()) return false;

            return Equals((HostInfo) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplies the address hash by 397 before the XOR with Port. Unchecked lets the
                // product wrap instead of throwing, and a null Address hashes as 0.
                return ((Address != null ? Address.GetHashCode() : 0) * 397) ^ Port;
            }
        }


        public static bool operator ==(HostInfo left, HostInfo right)
        {
            // object.Equals handles null on either side before calling the virtual Equals.
            return Equals(left, right);
        }

        public static bool operator !=(HostInfo left, HostInfo right)
        {
            return !Equals(left, right);
        }
    }
}
