/*
 * Identifies one request and its reply by a string id. Two tokens are equal when their ids are
 * equal, which Send's reply check and the message cache rely on.
 */
using System;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public class TransferToken : IEquatable<TransferToken>
    {
        public string Id { get; }

        /// <summary>
        /// Internal, so code outside this assembly cannot create tokens directly.
        /// </summary>
        internal TransferToken(string id)
        {
            Id = id;
        }

        public bool Equals(TransferToken other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((TransferToken)obj);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// Goes through object.Equals, so two nulls are equal, null and a token are not, and
        /// otherwise the overridden Equals compares ids.
        /// </summary>
        public static bool operator ==(TransferToken left, TransferToken right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(TransferToken left, TransferToken right)
        {
            return !Equals(left, right);
        }
    }
}
