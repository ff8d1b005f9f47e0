/*
 * Value-like identifier for a data transfer, compared by its string content, not by reference. The
 * parameterless constructor generates a new id through IdHelper, while the other wraps an existing
 * string. Equality, hashing and both operators all rely on that string, so two instances built
 * from equal text are interchangeable as dictionary keys.
 */
using System;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    public class TransferId : IEquatable<TransferId>
    {
        private readonly string _data;

        public TransferId()
        {
            _data = IdHelper.Generate<string>();
        }

        public TransferId(string data)
        {
            _data = data;
        }

        public bool Equals(TransferId other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return string.Equals(_data, other._data);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The exact type must match, so a derived instance never equals a base TransferId even
            // with the same text.
            if (obj.GetType() != GetType())
                return false;

            return Equals((TransferId)obj);
        }

        public override int GetHashCode()
        {
            // A null string hashes to 0, matching Equals, where two null strings compare equal.
            return _data?.GetHashCode() ?? 0;
        }

        public static bool operator ==(TransferId left, TransferId right)
        {
            // Routes through static object.Equals, which handles null on either side before
            // calling the overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(TransferId left, TransferId right)
        {
            return !Equals(left, right);
        }

        public override string ToString()
        {
            return _data;
        }
    }
}
