/*
 * Describes an endpoint by address and port, with value equality on just those two, so the
 * free-text Description never affects comparison or hashing.
 */
using System;

namespace Alsaren.IUS.Common.Network.Channels
{
    /// <summary>
    /// 主机信息
    /// </summary>
    public class HostInfo : IEquatable<HostInfo>
    {
        /// <summary>
        /// 主机地址
        /// </summary>
        public string Address { get; }
        /// <summary>
        /// 主机描述,以便利用
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 端口号
        /// </summary>
        public int Port { get; }

        public HostInfo(string address, int port,string description = "")
        {
            Address = address;
            Port = port;
            Description = description;            
        }

        public override string ToString()
        {
            // The description is added in parentheses only when it is non-empty: address srv, port
            // 9000 and description main give srv:9000(main), and an empty description gives
            // srv:9000.
            var description = string.IsNullOrEmpty(Description) ? string.Empty : "(" + Description + ")";
            return $"{Address}:{Port}{description}";
        }

        public bool Equals(HostInfo other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // The address comparison is ordinal and case-sensitive; Description is ignored.
            return string.Equals(Address, other.Address) && Port == other.Port;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact same runtime type, so a derived instance never equals a base one.
            if (obj.GetType() != GetType())
                return false;
            return Equals((HostInfo)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked lets the multiply wrap instead of throwing; a null Address contributes
                // 0, so the hash is then just the port.
                return ((Address?.GetHashCode() ?? 0) * 397) ^ Port;
            }
        }

        public static bool operator ==(HostInfo left, HostInfo right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(HostInfo left, HostInfo right)
        {
            return !Equals(left, right);
        }
    }

}
