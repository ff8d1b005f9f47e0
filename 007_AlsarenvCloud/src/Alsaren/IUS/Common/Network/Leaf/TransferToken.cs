/*
 * Identifies one message exchange by a string Id with value equality, which lets replies and
 * cached messages be matched to their token.
 */
using System;

namespace Alsaren.IUS.Common.Network.Leaf
{
    /// <summary>
    /// Message转移令牌
    /// </summary>
    public class TransferToken : IEquatable<TransferToken>
    {
        /// <summary>
        /// Leaf 值
        /// </summary>
        public string Id { get; }
        /// <summary>
        /// The constructor is internal, so tokens are created only inside this assembly.
        /// </summary>
        internal TransferToken(string id)
        {
            Id = id;
        }
        public bool Equals(TransferToken other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return string.Equals(Id, other.Id);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((TransferToken)obj);
        }

        public override int GetHashCode()
        {
            // Unlike Equals, which handles a null Id, hashing needs a non-null Id.
            return Id.GetHashCode();
        }

        public static bool operator ==(TransferToken left, TransferToken right)
        {
            // Static object.Equals handles null on either side before calling the override, so two
            // null tokens compare equal.
            return Equals(left, right);
        }

        public static bool operator !=(TransferToken left, TransferToken right)
        {
            return !Equals(left, right);
        }
    }
}
